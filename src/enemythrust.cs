using UnityEngine;

public class enemythrust : MonoBehaviour {

	public Rigidbody rb;
	EnemyHealth enemyHealth;

	void Start () {
		rb = GetComponent<Rigidbody> ();
	}

	void FixedUpdate() {

		var fe = GetComponent<Collider> ().gameObject;

		//Access the EnemyHealth script on the fe object:

		EnemyHealth enemyHealth = fe.GetComponent<EnemyHealth> ();

		//If the enemy has no health left (dead):
		if (enemyHealth != null) {

			if (enemyHealth.currentHealth <= 0) {

			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;



			}

		}

	}
}
