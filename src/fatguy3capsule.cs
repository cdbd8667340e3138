using System.Collections;
using UnityEngine;

/// <summary>
/// Once EnemyHealth drops below 1, enables Cap for five seconds and then disables it. The capon
/// flag, never reset, makes this happen only once.
/// </summary>
public class fatguy3capsule : MonoBehaviour {

	EnemyHealth enemyHealth;
	public CapsuleCollider Cap;
	bool capon;

	void Awake () {
		enemyHealth = GetComponent<EnemyHealth>();
	}
	
	
	void Update() {

		//If the enemy has less than 1 health (dead):

		if (enemyHealth.currentHealth < 1) {
			if (capon == false) {
				capon = true;
				Cap.enabled = true;
				StartCoroutine(wait());


			}
		}


	}

	IEnumerator wait()
	{

		yield return new WaitForSeconds (5f);
		
		Cap.enabled = false;



	}


}
