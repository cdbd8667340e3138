/*
 * Plays mushroomclip and spawns a two-second mushroomPS effect at pspoint. This happens when an
 * object tagged Bullet, Bulletrifle or Bulletnodoor collides with it, or when an object tagged
 * Player or Legs enters its trigger. Every branch runs the same steps.
 */
using UnityEngine;

public class mushroom : MonoBehaviour {

	public AudioSource mushroomaudio;
	public AudioClip mushroomclip;

	public GameObject mushroomPS;

	public GameObject pspoint;

	void OnCollisionEnter(Collision collision){
		Collider col = collision.collider;
		if (col.gameObject.tag == "Bullet") {
			mushroomaudio.PlayOneShot (mushroomclip, 1f);

			// Transform.Find with a plain name searches only direct children. Clones spawned here
			// have no parent, so they never trigger this skip themselves; only a child named
			// mushroomPS(Clone) on the hitting object does.
			Transform check = col.gameObject.transform.Find ("mushroomPS(Clone)");
			if (check == null) {
				GameObject mushroomPSclone = Instantiate (mushroomPS, pspoint.transform.position, pspoint.transform.rotation);
				// The sound plays even when the effect is skipped, because PlayOneShot comes
				// before the check.
				Destroy (mushroomPSclone, 2f);
			}
		}

		if (col.gameObject.tag == "Bulletrifle") {
			mushroomaudio.PlayOneShot (mushroomclip, 1f);

			Transform check = col.gameObject.transform.Find ("mushroomPS(Clone)");
			if (check == null) {
				GameObject mushroomPSclone = Instantiate (mushroomPS, pspoint.transform.position, pspoint.transform.rotation);
				Destroy (mushroomPSclone, 2f);
			}
		}

		if (col.gameObject.tag == "Bulletnodoor") {
			mushroomaudio.PlayOneShot (mushroomclip, 1f);

			Transform check = col.gameObject.transform.Find ("mushroomPS(Clone)");
			if (check == null) {
				GameObject mushroomPSclone = Instantiate (mushroomPS, pspoint.transform.position, pspoint.transform.rotation);
				Destroy (mushroomPSclone, 2f);
			}
		}


	}

	/// <summary>
	/// Trigger entries use the same sound-then-check order as collisions, but test the entering
	/// collider's own object.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Player") {
			mushroomaudio.PlayOneShot (mushroomclip, 1f);

			Transform check = other.gameObject.transform.Find ("mushroomPS(Clone)");
			if (check == null) {
				GameObject mushroomPSclone = Instantiate (mushroomPS, pspoint.transform.position, pspoint.transform.rotation);
				Destroy (mushroomPSclone, 2f);
			}
		}

		if (other.gameObject.tag == "Legs") {
			mushroomaudio.PlayOneShot (mushroomclip, 1f);

			Transform check = other.gameObject.transform.Find ("mushroomPS(Clone)");
			if (check == null) {
				GameObject mushroomPSclone = Instantiate (mushroomPS, pspoint.transform.position, pspoint.transform.rotation);
				Destroy (mushroomPSclone, 2f);
			}
		}

	}
}
