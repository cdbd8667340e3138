/*
 * When a collider tagged Bullet or Legs enters, this destroys this object and spawns a broken-door
 * replacement in its place. It also spawns a glass-break effect two units higher, which is removed
 * after 15 seconds.
 */
using UnityEngine;

public class glassbreakewb : MonoBehaviour {

	public GameObject door1bbreak;
	public GameObject glassbreak;
	
	void  OnTriggerEnter ( Collider other  ) {
		if (other.gameObject.tag =="Bullet") {
			// Destroy with delay 0 takes effect after the current frame, so the transform can
			// still be read for the spawns below.
			Destroy(gameObject, 0);
			
			
			GameObject door1bClone = (GameObject)Instantiate(door1bbreak, transform.position, Quaternion.identity);
			
			GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, transform.position + transform.up * 2f, Quaternion.identity);	
			Destroy(glassbreakClone, 15);
		}
		
		if (other.gameObject.tag =="Legs") {
			Destroy(gameObject, 0);
			
			
			GameObject door1bClone = (GameObject)Instantiate(door1bbreak, transform.position, Quaternion.identity);
			
			GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, transform.position + transform.up * 2f, Quaternion.identity);	
			Destroy(glassbreakClone, 15);
		}
	}
}
