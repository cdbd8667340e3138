/*
 * When a collider tagged Bullet or Bulletnodoor enters, this destroys this object and spawns a
 * replacement lamp plus a glass-break effect. The effect is removed after 15 seconds, while the
 * replacement stays.
 */
using UnityEngine;

public class lamp2 : MonoBehaviour {

	public GameObject lamp2object;
	public GameObject lampcopy;
	public GameObject glassbreak;
	
	void  OnTriggerEnter ( Collider other  ) {
		if (other.gameObject.tag =="Bullet") {
			Destroy(gameObject, 0);
			
			
			// Both spawns copy lamp2object's position and rotation, not those of this trigger.
			GameObject lampClone = (GameObject)Instantiate(lampcopy, lamp2object.transform.position, lamp2object.transform.rotation);
			
			GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, lamp2object.transform.position, lamp2object.transform.rotation);	
			Destroy(glassbreakClone, 15);
		}
		if (other.gameObject.tag =="Bulletnodoor") {
			Destroy(gameObject, 0);
			
			
			GameObject lampClone = (GameObject)Instantiate(lampcopy, lamp2object.transform.position, lamp2object.transform.rotation);
			
			GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, lamp2object.transform.position, lamp2object.transform.rotation);	
			Destroy(glassbreakClone, 15);
		}	
	}
	
}
