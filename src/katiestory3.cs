/*
 * When the NPC touches katieendpoint, this sets the animator to Idle, plays a line, disables the
 * sphere collider and schedules two more lines. Every frame, the NPC turns to face endaudio at its
 * own height, which keeps it upright.
 */
using UnityEngine;
using System.Collections;

public class katiestory3 : MonoBehaviour {
	public Animator katieanim;
	public bool katiemove;
	public AudioSource katieaudio;
	public AudioClip katiesavedme;
	public AudioClip whatshappening;
	public AudioClip question;
	public SphereCollider sc;
	public Transform endaudio;
	public GameObject NPC;

	
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.name == "katieendpoint") {
			katieanim.SetTrigger ("Idle");
			if (katieaudio != null && katiesavedme != null) {
				katieaudio.PlayOneShot (katiesavedme, 1.0f);
			}
			if (sc != null) {
				sc.enabled = false;
			}
			if (other.gameObject != null) {
				// Removing the end point stops this trigger from firing again.
				Destroy (other.gameObject, 0);
			}
			StartCoroutine (wh ());
		}
	}
	
	IEnumerator wh () {
		// The second clip plays 13 seconds after arrival, and the third 11 seconds later, at 24
		// seconds.
		yield return new WaitForSeconds (13);
		if (katieaudio != null && whatshappening != null) {
			katieaudio.PlayOneShot (whatshappening, 1.0f);
		}
		
		yield return new WaitForSeconds (11);
		if (katieaudio != null && question != null) {
			katieaudio.PlayOneShot (question, 1.0f);
		}
	}
	void Update () {
		Vector3 lookPos = endaudio.transform.position;
		lookPos.y = NPC.transform.position.y;
		NPC.transform.LookAt (lookPos);
	}
	
}
