/*
 * While an object tagged PlayerTrigger is inside this trigger, the Clip object is shown and
 * ForcedRB is released to physics. In Awake and on exit, Clip is hidden and ForcedRB is kinematic
 * again.
 */
using UnityEngine;

public class clip : MonoBehaviour {

	public GameObject Clip;
	public Rigidbody ForcedRB;

	void Awake() {

		if (ForcedRB != null) {

    ForcedRB.isKinematic = true;
}
		if (Clip != null) {

		Clip.gameObject.SetActive(false);

		}
	}


	void OnTriggerEnter(Collider other) {

		if (other.gameObject.tag == "PlayerTrigger") {

			if (Clip != null) {
			Clip.gameObject.SetActive (true);
			}

			if (ForcedRB != null) {
			ForcedRB.isKinematic = false;
			}

		}

	}
	void OnTriggerExit(Collider other) {

		if (other.gameObject.tag == "PlayerTrigger") {

			if (ForcedRB != null) {
			ForcedRB.isKinematic = true;
			}

			if (Clip != null) {
				Clip.gameObject.SetActive (false);
			}

		}

	}



}
