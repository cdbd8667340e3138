/*
 * Disables this object's Light component 0.25 seconds after Awake; the GameObject itself stays
 * active.
 */
using System.Collections;
using UnityEngine;

public class disablelightpoint5sec : MonoBehaviour {

	private Light lite;

	void Awake() {
		
		lite = GetComponent<Light>();
		StartCoroutine(litewait());
		
	}
	IEnumerator litewait()
	{
		yield return new WaitForSeconds(.25f);
		
		
		
		lite.enabled = false;
		
		
	}

}
