/*
 * When anything enters this trigger while the player's health is below 1, it waits five seconds.
 * It then reloads the active scene, sets saveload._loadGameOnStart and calls sl.LoadGame(0).
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class s2playerdiereload : MonoBehaviour {
	private GameObject player;
	private PlayerHealth ph;
	public saveload sl;

	void Awake(){
		player = GameObject.FindGameObjectWithTag ("Player");
		ph = player.GetComponent<PlayerHealth> ();
	}

	void OnTriggerEnter(Collider other){
		if (ph != null) {
			if(ph.currentHealth < 1){
				StartCoroutine(reload());
			}
		}
	}

	IEnumerator reload(){
		yield return new WaitForSeconds (5f);
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
		// LoadScene completes on the next frame, so this flag and the LoadGame call still run
		// before the new scene replaces this one.
		saveload._loadGameOnStart = true;
		sl.LoadGame (0);
	}

}
