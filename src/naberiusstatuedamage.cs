/*
 * Deals 150 damage to the PlayerHealth of any Player-tagged collider entering this trigger.
 */
using UnityEngine;

public class naberiusstatuedamage : MonoBehaviour {

	private PlayerHealth ph;

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Player") {
			ph = other.GetComponent<PlayerHealth>();
			ph.TakeDamage (150);

		}
	}
}
