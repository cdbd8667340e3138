/*
 * The rocket explodes on contact. A Player trigger costs 75 damage. Triggers or collisions with
 * the listed environment layers spawn explosion for three seconds and destroy the rocket.
 */
using UnityEngine;

public class rocket : MonoBehaviour {
	public GameObject explosion;
	private PlayerHealth ph;

	void OnTriggerEnter(Collider other){

		if (other.gameObject.tag == "Player") {
			ph = other.gameObject.GetComponent<PlayerHealth>();
			if (ph != null) {
				ph.TakeDamage (75);
			}
			// Destroy is deferred, so this.gameObject still compares non-null for the rest of the
			// current callback.
			if (explosion != null && this.gameObject != null) {

				// The local explosion shadows the field here: this.explosion is the prefab, while
				// explosion is the spawned clone.
				GameObject explosion = Instantiate (this.explosion, transform.position, transform.rotation);
				Destroy (this.gameObject, 0);
				Destroy (explosion, 3);
			}
		}

		// NameToLayer returns -1 for an undefined layer name, so that test never matches.
		if (other.gameObject.layer == LayerMask.NameToLayer("Bulletdeath") || other.gameObject.layer == LayerMask.NameToLayer("Bloodplanewall") || other.gameObject.layer == LayerMask.NameToLayer("Bloodplane") || other.gameObject.layer == LayerMask.NameToLayer("Build") || other.gameObject.layer == LayerMask.NameToLayer("Default") || other.gameObject.layer == LayerMask.NameToLayer("Doorwood"))
		{
			if (explosion != null && this.gameObject != null) {
				GameObject explosion = Instantiate (this.explosion, transform.position, transform.rotation);
				Destroy (this.gameObject, 0);
				Destroy (explosion, 3);
			}
		}
	}

	/// <summary>
	/// Solid collisions test only layers, so player damage comes only through the trigger path
	/// above.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		Collider col = collision.collider;

		if (col.gameObject.layer == LayerMask.NameToLayer("Bulletdeath") || col.gameObject.layer == LayerMask.NameToLayer("Bloodplanewall") || col.gameObject.layer == LayerMask.NameToLayer("Bloodplane") || col.gameObject.layer == LayerMask.NameToLayer("Build") || col.gameObject.layer == LayerMask.NameToLayer("Default") || col.gameObject.layer == LayerMask.NameToLayer("Doorwood"))
		{
			if (explosion != null && this.gameObject != null) {
				GameObject explosion = Instantiate (this.explosion, transform.position, transform.rotation);
				Destroy (this.gameObject, 0);
				Destroy (explosion, 3);
			}
		}
	}
}
