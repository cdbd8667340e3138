/*
 * Pops the egg when a Bullet- or Bulletnodoor-tagged collider enters. It spawns eggpop, removed
 * after 10 seconds, and destroys the egg at once.
 */
using UnityEngine;

public class egg : MonoBehaviour {

	public GameObject eggpop;
	public AudioSource eggpopaudio;


	void OnTriggerEnter (Collider other) {

		if (other.gameObject.tag == "Bullet") {

			GameObject particles = Instantiate (eggpop, transform.position, Quaternion.identity);
			eggpopaudio.Play ();
			Destroy (particles, 10f);
			Destroy (gameObject, 0f);

		}
		// Same as the Bullet case but without playing eggpopaudio.
		if (other.gameObject.tag == "Bulletnodoor") {
			GameObject particles = Instantiate (eggpop, transform.position, Quaternion.identity);
			Destroy (particles, 10f);
			Destroy (gameObject, 0f);
			
		}


	}
}
