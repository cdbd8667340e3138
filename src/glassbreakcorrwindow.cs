/*
 * Replaces this window with a glass-break effect when a collider tagged Bullet, Bulletnodoor or
 * Legs enters its trigger.
 */
using UnityEngine;

public class glassbreakcorrwindow : MonoBehaviour {
	
	public GameObject glassbreakwindow;
	
	void  OnTriggerEnter ( Collider other  ){
		if (other.gameObject.tag =="Bullet") {
			GameObject glassbreakClone = (GameObject)Instantiate(glassbreakwindow, transform.position, Quaternion.identity);	
			// The clone has its own 15-second timer, so destroying the window right after does not
			// cut the effect short.
			Destroy(glassbreakClone, 15);
			Destroy(gameObject, 0);
		}
		
		if (other.gameObject.tag =="Bulletnodoor") {
			GameObject glassbreakClone = (GameObject)Instantiate(glassbreakwindow, transform.position, Quaternion.identity);	
			Destroy(glassbreakClone, 15);
			Destroy(gameObject, 0);
		}
		
		if (other.gameObject.tag =="Legs") {
			GameObject glassbreakClone = (GameObject)Instantiate(glassbreakwindow, transform.position, Quaternion.identity);	
			Destroy(glassbreakClone, 15);
			Destroy(gameObject, 0);
		}
	}
	
}
