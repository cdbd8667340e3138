/*
 * When an enemy with more than 100 health enters the trigger, this plays a warning clip and turns
 * off the capsule collider for 300 seconds before enabling it again.
 */
using UnityEngine;
using System.Collections;

public class katiewatchout : MonoBehaviour {

	public AudioSource playertriggeraudio;
	public AudioClip watchout;
	public CapsuleCollider cc;
	GameObject enemy;
	EnemyHealth EH;
	
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Enemy") {
			// Enemies without an EnemyHealth component are ignored.
			EH = other.GetComponent <EnemyHealth> ();
			if (EH != null && EH.currentHealth > 100) {
				if (playertriggeraudio != null && watchout != null) {
					playertriggeraudio.PlayOneShot (watchout, 1.0f);
				}
				
				if (cc != null)
					cc.enabled = false;
				StartCoroutine (playing());
			}
		}
	}
	
	IEnumerator playing () {
		yield return new WaitForSeconds (300);
		if (cc != null) {
			cc.enabled = true;
		}
	}
}
