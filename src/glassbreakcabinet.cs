/*
 * When a collider tagged Bullet, Bulletnodoor or Legs enters the trigger, this hides the glass
 * door, disables the box collider and spawns a glass-break effect that is removed after 15
 * seconds.
 */
using UnityEngine;

public class glassbreakcabinet : MonoBehaviour {

	public GameObject glassbreak;
	public GameObject wing;
	public GameObject glassdoor;
	public Collider box;
	
	void  OnTriggerEnter ( Collider other  ) {
		if (other.gameObject.tag =="Bullet") {
			glassdoor.gameObject.SetActive (false);
			box.enabled = false;
			// The effect appears one unit along this object's own up axis from its position, with
			// no rotation.
			GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, transform.position + transform.up * 1f, Quaternion.identity);	
			Destroy(glassbreakClone, 15);
		}
		if (other.gameObject.tag =="Bulletnodoor") {
			glassdoor.gameObject.SetActive (false);
			box.enabled = false;
			GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, transform.position + transform.up * 1f, Quaternion.identity);	
			Destroy(glassbreakClone, 15);
		}
		if (other.gameObject.tag =="Legs") {
			glassdoor.gameObject.SetActive (false);
			box.enabled = false;
			GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, transform.position + transform.up * 1f, Quaternion.identity);	
			Destroy(glassbreakClone, 15);
		}
	}
}
