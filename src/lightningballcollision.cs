/*
 * Handles a collision with a surface on one of the listed layers, or with an object tagged Enemy
 * or Rift. It replaces lightningball with a collision effect that is removed after three seconds.
 */
using UnityEngine;

public class lightningballcollision : MonoBehaviour {
	public GameObject lightningball;
	public GameObject lightningballcollisionPS;

	void OnCollisionEnter(Collision collision) {
		Collider col = collision.collider;
		// LayerMask.NameToLayer returns -1 for a layer name that is not defined, so that
		// comparison never matches.
		if (col.gameObject.layer == LayerMask.NameToLayer("Bulletdeath") || col.gameObject.layer == LayerMask.NameToLayer("Bloodplanewall") || col.gameObject.layer == LayerMask.NameToLayer("Bloodplane") || col.gameObject.layer == LayerMask.NameToLayer("Build") || col.gameObject.layer == LayerMask.NameToLayer("Default") || col.gameObject.layer == LayerMask.NameToLayer("Doorwood") || col.gameObject.tag == "Enemy" || col.gameObject.tag == "Rift") {
			GameObject lightningballcollisionPSClone = Instantiate (lightningballcollisionPS, lightningball.transform.position, lightningball.transform.rotation);
			Destroy (lightningball, 0);
			Destroy (lightningballcollisionPSClone, 3);
		}

	}

}
