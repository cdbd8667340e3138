/*
 * Calls Death on the player's PlayerHealth, cached once in Awake, when the player enters this
 * trigger. Destroys any CageBreak-tagged object that enters.
 */
using UnityEngine;

public class colliderdeath : MonoBehaviour {

	GameObject player;
	PlayerHealth ph;

	void Awake () {
		player = GameObject.FindGameObjectWithTag ("Player");
		ph = player.GetComponent <PlayerHealth> ();
	}


	void OnTriggerEnter (Collider other) {

		if (other.gameObject.tag == "Player") {

			ph.Death ();

		}
		if (other.gameObject.tag == "CageBreak") {

			Destroy (other.gameObject, 0f);
		}

	}

}
