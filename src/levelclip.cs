/*
 * Keeps Clip hidden from Awake on, and shows it only while a collider tagged Levelclip is inside
 * this trigger.
 */
using UnityEngine;

public class levelclip : MonoBehaviour {
public GameObject Clip;
	void Awake(){
		if (Clip != null) {
			Clip.gameObject.SetActive (false);
		}
	}

	void OnTriggerEnter(Collider other) {
		if (Clip != null && other.gameObject.tag == "Levelclip") {
			Clip.gameObject.SetActive (true);
		}		
	}
	void OnTriggerExit(Collider other){
		if (Clip != null && other.gameObject.tag == "Levelclip") {
			Clip.gameObject.SetActive (false);
		}		
	}
}
