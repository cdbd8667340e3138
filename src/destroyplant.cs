/*
 * Destroys this object 0.1 seconds after a MeshExplode-tagged collider enters its trigger.
 */
using UnityEngine;

public class destroyplant : MonoBehaviour {

	void OnTriggerEnter (Collider other) {

		if (other.gameObject.tag == "MeshExplode") {

			Destroy (gameObject, 0.1f);
		}



	}
}
