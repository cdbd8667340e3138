/*
 * Caches its Rigidbody in Start. Each physics step, it fetches EnemyHealth from its collider's
 * GameObject and tests whether health has reached zero.
 */
using UnityEngine;

public class enemyvictim : MonoBehaviour {

	public Rigidbody rb;
	EnemyHealth enemyHealth;

	void Start () {
		rb = GetComponent<Rigidbody> ();
	}

	void FixedUpdate() {

		var fe = GetComponent<Collider> ().gameObject;

		//Access the EnemyHealth script on the fe object:

		EnemyHealth enemyHealth = fe.GetComponent<EnemyHealth> ();

		if (enemyHealth != null) {

			if (enemyHealth.currentHealth <= 0) {



				}

			}

		}

	}
