/*
 * When the player enters, the statue fires the Stomp animation and plays the optional clip. It
 * also disables spherestatue and times spheredamage through two coroutines.
 */
using UnityEngine;
using System.Collections;

public class naberiusstatue : MonoBehaviour {

	public Animator anim;

	public SphereCollider spherestatue;
	public SphereCollider spheredamage;

	public AudioSource statueaudio;
	public AudioClip statueclip;

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Player") {
			anim.SetTrigger ("Stomp");
			StartCoroutine (stompoff ());
			StartCoroutine (stompdamage ());

			if (statueaudio != null && statueclip != null) {
				statueaudio.PlayOneShot (statueclip, 1);
			}



		if (spherestatue != null) {
					spherestatue.enabled = false;
				}
		}
	}

	/// <summary>
	/// Both coroutines start together, so spheredamage is on from 0.5 to 1.9 seconds after entry, a
	/// window of 1.4 seconds.
	/// </summary>
	IEnumerator stompoff(){
		yield return new WaitForSeconds (1.9f);
		if (spheredamage != null) {
			spheredamage.enabled = false;
		}			
	}

	IEnumerator stompdamage(){
		yield return new WaitForSeconds (.5f);

		if (spheredamage != null) {
			spheredamage.enabled = true;
		}		

	}
}
