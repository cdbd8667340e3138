/*
 * Sets enemies alight. Colliders tagged EnemyTrigger or EnemyTriggerBig get fireprefab or firebig,
 * parented at their origin and removed after 15 seconds. The sphere collider sp is destroyed 0.1
 * seconds after Start.
 */
using UnityEngine;

public class fireenemy : MonoBehaviour {


	public GameObject fireprefab;
	public GameObject firebig;
	
	public SphereCollider sp;
	
	void Start()
	{
		
		
		
		Destroy(sp, .1f);
		
	}
	
	
	void OnTriggerEnter (Collider other) {
		
		if (other.gameObject.tag == "EnemyTrigger") {

			// Find checks direct children by name, so a fire already attached blocks a second one
			// until it expires.
			Transform t = other.transform.Find ("Fireenemy(Clone)");

			if (t == null) {


			GameObject particles = Instantiate (fireprefab, other.gameObject.transform.position, Quaternion.identity);
			particles.transform.SetParent(other.gameObject.transform);
			particles.transform.localPosition = Vector3.zero + Vector3.up*0f;
			Destroy (particles, 15f);
			}
			
		}
		
	
	
	
		if (other.gameObject.tag == "EnemyTriggerBig") {
			
			Transform t1 = other.transform.Find ("Fireenemybig(Clone)");
			
			if (t1 == null) {
				
				
				GameObject particles = Instantiate (firebig, other.gameObject.transform.position, Quaternion.identity);
				particles.transform.SetParent(other.gameObject.transform);
				particles.transform.localPosition = Vector3.zero + Vector3.up*0f;
				Destroy (particles, 15f);
			}
			
		}
		
		
		
		
		
		
	}
}
