/*
 * A MonoBehaviour whose Start and Update have empty bodies.
 */
using UnityEngine;

public class MultiRemindTime : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
