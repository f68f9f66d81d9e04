/*
 * When A is pressed, logs the render queue of the shared material on this object's particle system
 * renderer.
 */
using UnityEngine;

public class Test : MonoBehaviour {


	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.A)) {
            ParticleSystem ps = gameObject.GetComponent<ParticleSystem>();
            Renderer r = ps.renderer;

            Debug.Log("--------------------------- renderer.sharedMaterial.renderQueue  = " + r.sharedMaterial.renderQueue);
        }

	

	}
}
