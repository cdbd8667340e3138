/*
 * Sets up an explosion. On Start it spawns the optional force object and destroys it, along with
 * the sphere collider sp, after 0.1 seconds. Colliders tagged EnemyExplode or EnemyExplodeBig
 * whose parent EnemyHealth is at 1 or below are swapped for gibs or gibsbig. The collider's parent
 * object is destroyed, and the gibs are removed after 10 seconds.
 */
using UnityEngine;

public class explosionbullet : MonoBehaviour {

	public GameObject gibs;
	public GameObject gibsbig;
	public GameObject force;

	public SphereCollider sp;
	EnemyHealth enemyHealth;

	void Start()
	{

		if (force != null) {
			GameObject forceObject = Instantiate (force, transform.position, Quaternion.identity);
			if (forceObject != null) {
				Destroy (forceObject, .1f);
			}
		}

		if(sp != null)
		{
		Destroy(sp, .1f);
		}

	}


	void OnTriggerEnter (Collider other) {

		if (other.gameObject.tag == "EnemyExplode") {

			enemyHealth = other.GetComponentInParent<EnemyHealth> ();

			if (gibs != null) {
			if (enemyHealth != null) {
			if (enemyHealth.currentHealth <= 1) {
			GameObject hitParticles = Instantiate (gibs, other.transform.position, transform.rotation);
			// The tagged collider must have a parent transform; that parent, not the collider
			// itself, is the object removed.
			Destroy(other.transform.parent.gameObject);
			
			Destroy (hitParticles, 10f);
					}
				}
			}



		}

		if (other.gameObject.tag == "EnemyExplodeBig") {

			enemyHealth = other.GetComponentInParent<EnemyHealth> ();

			if (gibsbig != null) {
				if (enemyHealth != null) {
					if (enemyHealth.currentHealth <= 1) {
						GameObject hitParticles = Instantiate (gibsbig, other.transform.position, transform.rotation);
						Destroy(other.transform.parent.gameObject);
			
						Destroy (hitParticles, 10f);
					}
				}
			}



		}








	}
}
