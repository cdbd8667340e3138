/*
 * Breaks a door piece when a Bullet- or Legs-tagged collider enters. The piece is destroyed, and
 * door1breakprefab is spawned at its position with parentdoor's rotation. The spawned object is
 * not destroyed by this code.
 */
using UnityEngine;

public class door1break : MonoBehaviour {

	public GameObject parentdoor;

	public GameObject door1breakprefab;

	void OnTriggerEnter (Collider other) {

		if (other.gameObject.tag == "Bullet") {
			Destroy (gameObject, 0f);

			GameObject particles = Instantiate (door1breakprefab, transform.position,
				parentdoor.transform.rotation);

		}

		if (other.gameObject.tag == "Legs") {
			Destroy (gameObject, 0f);

			GameObject particles = Instantiate (door1breakprefab, transform.position,
				parentdoor.transform.rotation);

		}



	}
}
