/*
 * Deactivates obj one second after Start, through a single delayed coroutine.
 */
using System.Collections;
using UnityEngine;

public class disable1sec : MonoBehaviour {

	public GameObject obj;
	
	void Start() {
		
		StartCoroutine(wait());
	
	}
	IEnumerator wait()
	{
		yield return new WaitForSeconds(1f);
		
		
		
		obj.SetActive(false);
		
		
	}

}
