/*
 * Breaks a door piece when a Bullet- or Legs-tagged collider enters. The piece is destroyed, and
 * door2breakprefab is spawned at its position with parentdoor's rotation. The spawned object is
 * not destroyed by this code.
 */
using UnityEngine;

public class door2break : MonoBehaviour {

	public GameObject parentdoor;

	public GameObject door2breakprefab;

	void OnTriggerEnter (Collider other) {

		if (other.gameObject.tag == "Bullet") {
			Destroy (gameObject, 0f);

			GameObject particles = Instantiate (door2breakprefab, transform.position,
				parentdoor.transform.rotation);

		}

		if (other.gameObject.tag == "Legs") {
			Destroy (gameObject, 0f);

			GameObject particles = Instantiate (door2breakprefab, transform.position,
				parentdoor.transform.rotation);

		}



	}
}
