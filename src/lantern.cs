/*
 * When a collider tagged Bullet or Bulletnodoor enters, this destroys this object and spawns the
 * lantern light prefab plus a glass-break effect at its position with no rotation. The effect is
 * removed after 15 seconds.
 */
using UnityEngine;

public class lantern : MonoBehaviour
{
	public GameObject lanternlight;
	public GameObject glassbreak;
	
	void  OnTriggerEnter ( Collider other  ) {
		// If either prefab is unassigned, hits are ignored entirely and the lantern stays.
		if (lanternlight != null && glassbreak != null)
		{
			if (other.gameObject.tag =="Bullet") {
				Destroy(gameObject, 0);
			
			
				// This spawned copy gets no destroy timer, so it outlives the lantern.
				GameObject lanternClone = (GameObject)Instantiate(lanternlight, transform.position, Quaternion.identity);
			
				GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, transform.position, Quaternion.identity);	
				Destroy(glassbreakClone, 15);
			}
			if (other.gameObject.tag =="Bulletnodoor") {
				Destroy(gameObject, 0);
			
				
				GameObject lanternClone = (GameObject)Instantiate(lanternlight, transform.position, Quaternion.identity);
			
				GameObject glassbreakClone = (GameObject)Instantiate(glassbreak, transform.position, Quaternion.identity);	
				Destroy(glassbreakClone, 15);
			}
		}
	}
	
}
