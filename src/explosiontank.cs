using UnityEngine;

/// <summary>
/// When a Bullet-tagged collider enters and an explosion prefab is assigned, destroys this object
/// and spawns the explosion for 15 seconds.
/// </summary>
public class explosiontank : MonoBehaviour {

	public GameObject explosion;


	void OnTriggerEnter(Collider other) {



		if (explosion != null) {

		if (other.gameObject.tag == "Bullet") {

			Destroy (gameObject);

			GameObject explos = Instantiate (explosion, transform.position, Quaternion.identity);

			Destroy (explos, 15f);


		}
		}



	}
}
