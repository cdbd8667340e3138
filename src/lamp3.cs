/*
 * When a collider tagged Bullet or Bulletnodoor enters, this destroys this object and spawns a
 * replacement lamp and a glass-break effect at its position with no rotation. The effect is
 * removed after 15 seconds.
 */
using UnityEngine;

public class lamp3 : MonoBehaviour {
	
	public GameObject lampcopy;
	public GameObject glassbreak;
	
	void  OnTriggerEnter ( Collider other  ) {
		// If either prefab is unassigned, hits are ignored entirely and the object stays.
		if (lampcopy != null && glassbreak != null) {
			if (other.gameObject.tag =="Bullet") {
				Destroy(gameObject, 0);
				
				
				GameObject lampClone = (GameObject)Instantiate(lampcopy, transform.position, Quaternion.identity);
				
				GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, transform.position, Quaternion.identity);	
				Destroy(glassbreakClone, 15);
			}
			if (other.gameObject.tag =="Bulletnodoor") {
				Destroy(gameObject, 0);
				
				
				GameObject lampClone = (GameObject)Instantiate(lampcopy, transform.position, Quaternion.identity);
				
				GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, transform.position, Quaternion.identity);	
				Destroy(glassbreakClone, 15);
			}
		}
	}
	
}
