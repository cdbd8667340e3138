/*
 * Caches the Player's PlayerHealth in Awake and deals 1000 damage whenever the player enters this
 * trigger.
 */
using UnityEngine;

public class lightningwallplayerdie : MonoBehaviour {

	private GameObject player;
	private PlayerHealth ph;

	void Awake(){
		player = GameObject.FindGameObjectWithTag ("Player");
		ph = player.GetComponent<PlayerHealth> ();
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Player" && ph != null) {
			ph.TakeDamage (1000);
		}
	}

}
