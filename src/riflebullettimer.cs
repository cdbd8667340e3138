/*
 * Turns SC off 0.1 seconds after Start, so it collides only briefly.
 */
using UnityEngine;
using System.Collections;

public class riflebullettimer : MonoBehaviour {
	public SphereCollider SC;

	void Start () {
		StartCoroutine(SCwait());

	}

	IEnumerator SCwait(){
		yield return new WaitForSeconds (.1f);
		SC.enabled = false;
	}

}
