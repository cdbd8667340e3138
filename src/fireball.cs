/*
 * A projectile that removes itself after 3 seconds or on reaching a Player-tagged collider. On
 * that hit it spawns fireballexplode for 3 seconds and deals 100 damage if PlayerHealth is
 * present.
 */
using UnityEngine;

public class fireball : MonoBehaviour {

	public GameObject fireballexplode;
	PlayerHealth ph;

	void Start () {

		Destroy (gameObject, 3f);

	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
			if (fireballexplode != null) {

				GameObject part = Instantiate (fireballexplode, transform.position, transform.rotation);
				Destroy (part, 3f);

			
			
			}

			ph = other.gameObject.GetComponent<PlayerHealth> ();

			if (ph != null) {
				ph.TakeDamage (100);
			}


			Destroy (gameObject, 0f);
		}



	}

}
