/*
 * Deals 25 damage to an entering Player-tagged collider that has PlayerHealth, but only while its
 * health is above zero.
 */
using UnityEngine;

public class damageplayer : MonoBehaviour {
	
	PlayerHealth PH;
	
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			PH = other.GetComponent<PlayerHealth>();
			
			
			if(PH != null)
			{
				if(PH.currentHealth > 0)
				{
					PH.TakeDamage(25);
				}
			}
		}
		
	}
}
