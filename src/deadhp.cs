/*
 * Reacts to projectiles entering this trigger, matched by the exact name of their clone. Each hit
 * spawns a particle effect at the projectile's pose, removed after 10 seconds, and plays cageclip.
 * Sword and plain bullets use hp1; auto, shotgun, lightning-ball and the two explosion clones use
 * hp2. screambool throttles the sound: after one scream, further hits stay silent until screamwait
 * clears it two seconds later.
 */
using System.Collections;
using UnityEngine;

public class deadhp : MonoBehaviour {

	public GameObject hp1;
	public GameObject hp2;
	public AudioSource deadaudio;

	public AudioClip cageclip;

	bool screambool;

	void Awake() {

		screambool = false;


	}

	/// <summary>
	/// Each accepted hit starts exactly one of these, since the guard blocks further starts until
	/// this resets the flag.
	/// </summary>
	IEnumerator screamwait()
	{
		yield return new WaitForSeconds(2f);
		screambool = false;
	}

	void OnTriggerEnter (Collider other) {

		// Names are compared exactly, so an instance without the "(Clone)" suffix Unity adds on
		// Instantiate, or one renamed, produces nothing.
		if ((other.gameObject).name == "bulletsword(Clone)") {

			if(hp1 != null)
			{
			GameObject hitParticles = Instantiate (hp1, other.transform.position , other.transform.rotation);
			Destroy (hitParticles, 10f);
			}

			// Without deadaudio the cooldown never starts, but particles still spawn on every hit
			// whatever the flag says.
			if(deadaudio != null && screambool == false)
			{
				// The flag is set even when cageclip is null, so a missing clip still starts the
				// two-second cooldown.
				screambool = true;
				if (cageclip != null) {
                    deadaudio.PlayOneShot(cageclip, 1f);
                }
				StartCoroutine(screamwait());
			}

		}

		if ((other.gameObject).name == "bullet(Clone)") {

			if(hp1 != null)
			{
			GameObject hitParticles = Instantiate (hp1, other.transform.position , other.transform.rotation);
			Destroy (hitParticles, 10f);
			}

			if(deadaudio != null && screambool == false)
			{
				screambool = true;
				if (cageclip != null) {
                    deadaudio.PlayOneShot(cageclip, 1f);
                }
				StartCoroutine(screamwait());
			}
		}

		// From here the branches spawn hp2 instead of hp1 and otherwise match the ones above.
		if ((other.gameObject).name == "bulletauto(Clone)")
		{

			if(hp2 != null)
			{
			GameObject hitParticles = Instantiate (hp2, other.transform.position , other.transform.rotation);
			Destroy (hitParticles, 10f);
			}

			if(deadaudio != null && screambool == false)
			{
				screambool = true;
				if (cageclip != null) {
                    deadaudio.PlayOneShot(cageclip, 1f);
                }
				StartCoroutine(screamwait());
			}

		
		}

		if ((other.gameObject).name == "bulletshotgun(Clone)")
		{

			if(hp2 != null)
			{
			GameObject hitParticles = Instantiate (hp2, other.transform.position , other.transform.rotation);
			Destroy (hitParticles, 10f);
			}

			if(deadaudio != null && screambool == false)
			{
				screambool = true;
				if (cageclip != null) {
                    deadaudio.PlayOneShot(cageclip, 1f);
                }
				StartCoroutine(screamwait());
			}

		
		}

		if ((other.gameObject).name == "LightningBall(Clone)")
		{

			if(hp2 != null)
			{
			GameObject hitParticles = Instantiate (hp2, other.transform.position , other.transform.rotation);
			Destroy (hitParticles, 10f);
			}

			if(deadaudio != null && screambool == false)
			{
				screambool = true;
				if (cageclip != null) {
                    deadaudio.PlayOneShot(cageclip, 1f);
                }
				StartCoroutine(screamwait());
			}

		
		}

		if ((other.gameObject).name == "ExplosionbulletfireS3(Clone)")
		{

			if(hp2 != null)
			{
			GameObject hitParticles = Instantiate (hp2, other.transform.position , other.transform.rotation);
			Destroy (hitParticles, 10f);
			}

			if(deadaudio != null && screambool == false)
			{
				screambool = true;
				if (cageclip != null) {
                    deadaudio.PlayOneShot(cageclip, 1f);
                }
				StartCoroutine(screamwait());
			}

		
		}

		if ((other.gameObject).name == "ExplosionS3(Clone)")
		{

			if(hp2 != null)
			{
			GameObject hitParticles = Instantiate (hp2, other.transform.position , other.transform.rotation);
			Destroy (hitParticles, 10f);
			}

			if(deadaudio != null && screambool == false)
			{
				screambool = true;
				if (cageclip != null) {
                    deadaudio.PlayOneShot(cageclip, 1f);
                }
				StartCoroutine(screamwait());
			}

		
		}



	}
}
