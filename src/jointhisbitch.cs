/*
 * Plays a clip once when a Bullet-tagged collider enters, then removes itself; if either audio
 * reference is unset, it does nothing.
 */
using UnityEngine;

public class jointhisbitch : MonoBehaviour {
	public AudioClip jointhis;
	public AudioSource playeraudio;

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Bullet" ) {
			if (playeraudio != null && jointhis != null) {
				playeraudio.PlayOneShot (jointhis, 1.0f);
				Destroy(gameObject, 0);
			}
		}
		
	}
}
