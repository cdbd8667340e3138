/*
 * When a Bullet-tagged object or an object named bulletriflefireS3(Clone) hits this object, it
 * spawns lavaexplosion in its place. It then destroys both itself and the projectile, and removes
 * the explosion after five seconds.
 */
using UnityEngine;

public class lavapocket : MonoBehaviour {
	public GameObject lavaexplosion;
	void OnCollisionEnter(Collision collision){
		Collider col = collision.collider;
		if (col.gameObject.tag == "Bullet" && lavaexplosion != null) {
			GameObject explosion3 = Instantiate (lavaexplosion, transform.position, transform.rotation);
			Destroy (this.gameObject, 0);
			Destroy (col.gameObject, 0);
			Destroy (explosion3, 5);
		}
		if (col.gameObject.name == "bulletriflefireS3(Clone)" && lavaexplosion != null) {
			GameObject explosion3 = Instantiate (lavaexplosion, transform.position, transform.rotation);
			Destroy (this.gameObject, 0);
			Destroy (col.gameObject, 0);
			Destroy (explosion3, 5);
		}
	}
}
