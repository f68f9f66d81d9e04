/*
 * Moves the object's world x back and forth between 4.8 and 3.3 while canMov is true. t ping-pongs
 * over 0..1 at 0.1 per second, so each sweep takes about 10 seconds.
 */
using UnityEngine;

public class TargetMov : MonoBehaviour {

    float t = 0f;
    float left = 4.8f;
    float right = 3.3f;
    float speed = 0.1f;
    public bool canMov = true;

    float sign = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (canMov == false)
            return;
        t += Time.deltaTime * speed * sign;
        if(t < 0f) {
            t = 0f;
            sign = 1f;
        }
        else if(t > 1f) {
            t = 1f;
            sign = -1f;
        }
        Vector3 pos = transform.position;
        pos.x = Mathf.Lerp(left, right, t);
        transform.position = pos;
	}
}
