/*
 * When a collider tagged Bullet or Legs enters, this destroys this object and spawns a broken-door
 * replacement at its position. It also spawns a glass-break effect two units above, which is
 * removed after 15 seconds.
 */
using UnityEngine;

public class glassbreakewa : MonoBehaviour {

	public GameObject door1abreak;
	public GameObject glassbreak;
	
	void  OnTriggerEnter ( Collider other  ) {
		if (other.gameObject.tag =="Bullet") {
			Destroy(gameObject, 0);
			
			
			// The door replacement gets no destroy timer, so it stays in the scene.
			GameObject door1aClone = (GameObject)Instantiate(door1abreak, transform.position, Quaternion.identity);
			
			GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, transform.position + transform.up * 2f, Quaternion.identity);	
			Destroy(glassbreakClone, 15);
		}
		
		if (other.gameObject.tag =="Legs") {
			Destroy(gameObject, 0);
			
			
			GameObject door1aClone = (GameObject)Instantiate(door1abreak, transform.position, Quaternion.identity);
			
			GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, transform.position + transform.up * 2f, Quaternion.identity);	
			Destroy(glassbreakClone, 15);
		}
	}
}
