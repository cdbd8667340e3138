/*
 * When a Player-tagged collider enters, fires the Killme animator trigger and plays deadclip once
 * at full volume. Each part is skipped if its component or clip is absent.
 */
using UnityEngine;

public class dead1 : MonoBehaviour {

	Animator anim;
	AudioSource deadaudio;
	public AudioClip deadclip;



	void Awake() {

		anim = GetComponent <Animator> ();
		deadaudio = GetComponent <AudioSource> ();

	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {

			if (anim != null) {
			anim.SetTrigger ("Killme");
			}

			if (deadaudio != null){
			if (deadclip != null) {
                deadaudio.PlayOneShot(deadclip, 1f);
            }
			}

		}
	}
}
