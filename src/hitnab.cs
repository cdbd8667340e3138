/*
 * Spawns particle effects where projectiles strike this object and removes each effect after 10
 * seconds. Solid collisions choose the prefab by the projectile's name: plain bullets use hp1,
 * while the auto and shotgun variants use hp2. Trigger contacts tagged Bulletrifle also use hp2.
 */
using UnityEngine;

public class hitnab : MonoBehaviour {
	public GameObject hp1;
	public GameObject hp2;
	
	void OnCollisionEnter (Collision collision) {
		Collider other = collision.collider;
		// Instantiate appends (Clone) to the prefab name, so these checks match only spawned
		// copies of prefabs with exactly these names.
		if (other.gameObject.name ==  "bullet(Clone)" ) {
			if (hp1 != null) {
					GameObject hitnabparticle = (GameObject) Instantiate (hp1, other.transform.position,other.transform.rotation);
					Destroy(hitnabparticle, 10);
				}
			}
		
		if (other.gameObject.name ==  "bulletauto(Clone)" ) {
			if (hp2 != null) {
				GameObject hitnabparticle = (GameObject) Instantiate (hp2, other.transform.position,other.transform.rotation);
				Destroy(hitnabparticle, 10);
			}
		}
		
		if (other.gameObject.name ==  "bulletshotgun(Clone)" ) {
			if (hp2 != null) {
				GameObject hitnabparticle = (GameObject) Instantiate (hp2, other.transform.position,other.transform.rotation);
				Destroy(hitnabparticle, 10);
			}
		}
		
		if (other.gameObject.name ==  "bulletshotgunnodoor(Clone)" ) {
			if (hp2 != null) {
				GameObject hitnabparticle = (GameObject) Instantiate (hp2, other.transform.position,other.transform.rotation);	
				Destroy(hitnabparticle, 10);
			}
		}
	}
	
	/// <summary>
	/// Rifle rounds arrive through a trigger rather than a collision, so they are matched here by
	/// tag.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag ==  "Bulletrifle" ) {
			if (hp2 != null) {
				GameObject hitnabparticle = (GameObject) Instantiate (hp2, other.transform.position,other.transform.rotation);	
				Destroy(hitnabparticle, 10);
			}
		}
	}
	
}
