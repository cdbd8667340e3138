/*
 * A pickup that heals the player by 250, capped at starting health, then updates the HUD bar,
 * plays a sound and removes itself.
 */
using UnityEngine;

public class health : MonoBehaviour {

	GameObject player;
	PlayerHealth PH;

	public AudioSource healthaudio;
	public AudioClip healthclip;

	void Awake () {
		player = GameObject.FindGameObjectWithTag("Player");
		PH = player.GetComponent <PlayerHealth>();
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Player") {
			// The pickup is used only while health is below 1000; otherwise it stays in the scene.
			if (PH.currentHealth < 1000) {
				PH.currentHealth += 250; 
				// For example, 900 + 250 = 1150, which is cut back to startingHealth.
				if (PH.currentHealth > PH.startingHealth) {
					PH.currentHealth = PH.startingHealth;
				}
				PH.healthHud.setHP (PH.currentHealth);
				healthaudio.PlayOneShot(healthclip, 1.0f);
				Destroy (gameObject);
			}
		}
	}
}
