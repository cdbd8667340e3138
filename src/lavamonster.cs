/*
 * Watches an EnemyHealth. Once its health reaches zero, it waits a quarter second, removes Enemy
 * and spawns a crumble effect that is kept for ten seconds.
 */
using UnityEngine;
using System.Collections;

public class lavamonster : MonoBehaviour {

	public GameObject Enemy;
	public EnemyHealth eh;
	public GameObject crumble;
	void Update(){
		if (eh.currentHealth <= 0) {
			StartCoroutine (crumbs ());
			// Disabling the component stops Update, so the coroutine is started only once.
			enabled = false;
		}
	}
	IEnumerator crumbs(){
		yield return new WaitForSeconds (.25f);
		Destroy(Enemy, 0);
		GameObject crumb = Instantiate (crumble, transform.position, Quaternion.Euler(-90,0,0));
		Destroy (crumb, 10);
	}
}
