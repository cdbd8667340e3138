/*
 * When a collider tagged Bullet or Bulletnodoor enters, this destroys this object and spawns a
 * replacement lamp plus a glass-break effect. The effect is removed after 30 seconds, while the
 * replacement stays.
 */
using UnityEngine;

public class lamp1 : MonoBehaviour {
	public GameObject lamp1object;
	public GameObject lampcopy;
	public GameObject glassbreak;
	
	void  OnTriggerEnter ( Collider other  ) {
		if (other.gameObject.tag =="Bullet") {
			Destroy(gameObject, 0);
			
			
			// Position and rotation come from lamp1object rather than from this trigger, so the
			// two can sit at different places.
			GameObject lampClone = (GameObject)Instantiate(lampcopy, lamp1object.transform.position, lamp1object.transform.rotation);
			
			GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, lamp1object.transform.position, lamp1object.transform.rotation);	
			Destroy(glassbreakClone, 30);
		}
		if (other.gameObject.tag =="Bulletnodoor") {
			Destroy(gameObject, 0);
			
			
			GameObject lampClone = (GameObject)Instantiate(lampcopy, lamp1object.transform.position, lamp1object.transform.rotation);
			
			GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, lamp1object.transform.position, lamp1object.transform.rotation);	
			Destroy(glassbreakClone, 30);
		}
		
	}
	
}
