using UnityEngine;

/// <summary>
/// On any trigger entry while EnemyHealth is below 1 and eyedeath is assigned, spawns eyedeath for
/// 10 seconds. It also disables both sphere colliders, destroys fire and Eyeballs at once, and
/// destroys this object after 3 seconds.
/// </summary>
public class eye : MonoBehaviour {

	Transform player;
	public GameObject Eyeballs;
	EnemyHealth EH;

	public SphereCollider SC1;
	public SphereCollider SC2;

	public GameObject eyedeath;


	public GameObject fire;

	void Awake () {
		EH = GetComponent <EnemyHealth> ();
		
		
		
	}

	void OnTriggerEnter(Collider other) {

		if (EH != null) {
			if (EH.currentHealth < 1) {

			if (eyedeath != null) {

				GameObject spawn = Instantiate (eyedeath, transform.position, transform.rotation);

				SC1.enabled = false;
				SC2.enabled = false;

				Destroy (fire, 0);
				Destroy (Eyeballs, 0);

				Destroy (spawn, 10f);
				Destroy (gameObject, 3f);

				}

			}

		}

	}

}
