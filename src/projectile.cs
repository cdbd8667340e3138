/*
 * Explodes waitTime seconds after Start, 1.5 by default. It spawns explosion and fire at its
 * position, kept for 15 and 20 seconds, and destroys itself. Entering a Fan-tagged trigger plays
 * fanhit.
 */
using UnityEngine;
using System.Collections;

public class projectile : MonoBehaviour {

	public GameObject explosion;
	public AudioSource DynoAudio;
	public AudioClip fanhit;
	public float waitTime = 1.5f;
	public GameObject fire;

	void Start ()
	{
		StartCoroutine (waitanddestroy ());
	}
	void update()
	{
		explode ();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Fan") 
		{
			DynoAudio.PlayOneShot (fanhit, 1f);
		}
	}

	void explode() 
	{
		GameObject explosion2 = Instantiate (explosion, transform.position, Quaternion.identity);
		GameObject fireclone = Instantiate (fire, transform.position, Quaternion.identity);
		Destroy (explosion2, 15);
		// Destroy is deferred to the end of the frame, so the fire clone is still spawned and
		// scheduled after this call.
		Destroy (this.gameObject);
		Destroy (fireclone, 20);
	}
	IEnumerator waitanddestroy()
	{
		yield return new WaitForSeconds (waitTime);
		explode ();
	}
}
