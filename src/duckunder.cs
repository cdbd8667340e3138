/*
 * Fires the Door animator trigger when a Door-tagged collider enters, but only while this object's
 * EnemyHealth is above zero.
 */
using UnityEngine;

public class duckunder : MonoBehaviour {

	Animator anim;
	EnemyHealth eh;

	void Awake () {
		anim = GetComponent <Animator> ();
		eh = GetComponent <EnemyHealth> ();
	}
	
	void OnTriggerEnter (Collider other) {

		if (other.gameObject.tag == "Door") {

		if (eh.currentHealth > 0) {
			anim.SetTrigger ("Door");
			
		
		}
	}

		

	}
}
