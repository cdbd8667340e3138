using System.Collections;
using UnityEngine;

/// <summary>
/// Deals 50 damage when a Player-tagged collider enters. On Start, it jolts the MainCamera
/// vertically by up to half a unit for 0.025 seconds, then sets its local position to (0, 0.9, 0).
/// </summary>
public class explosiondamageplayer : MonoBehaviour {

	PlayerHealth PH;

	GameObject mc;


	void Start () {

		StartCoroutine(shakeoff());

	}
	
	
	IEnumerator shakeoff()
	{
		
		// Both X and Z ranges collapse to zero, so the shake is purely vertical.
		float randNrX = Random.Range(0f, -0f);
		float randNrY = Random.Range(0.5f, -0.5f);
		float randNrZ = Random.Range(0f, -0f);
		
		
		mc = GameObject.FindGameObjectWithTag("MainCamera");
		if (mc != null) {
        mc.transform.position+=new Vector3(randNrX, randNrY, randNrZ);
		}
		
		yield return new WaitForSeconds(0.025f);
		if (mc != null) {
        mc.transform.localPosition = new Vector3(0, .9f, 0);
		}
		
	}

	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			PH = other.GetComponent<PlayerHealth>();

			PH.TakeDamage(50);
			
		}
		


	}
}
