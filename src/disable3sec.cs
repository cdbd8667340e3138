/*
 * Deactivates the lite object three seconds after Start, once, and never re-enables it.
 */
using System.Collections;
using UnityEngine;

public class disable3sec : MonoBehaviour {

	public GameObject lite;
	
	void Start() {
		
		StartCoroutine(turnofflight());
		
	}
	IEnumerator turnofflight()
	{
		yield return new WaitForSeconds(3f);
		
		
		
		lite.SetActive(false);
		
		
	}

}
