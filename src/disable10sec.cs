/*
 * Deactivates obj ten seconds after this component's Awake, through a coroutine started there.
 */
using System.Collections;
using UnityEngine;

public class disable10sec : MonoBehaviour {

	public GameObject obj;
	
	void Awake() {
		
		StartCoroutine(wait());
		
	}
	IEnumerator wait()
	{
		yield return new WaitForSeconds(10f);
		
		
		
		obj.SetActive(false);
		
		
	}

}
