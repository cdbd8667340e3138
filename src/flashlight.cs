/*
 * Toggles a light on this object after a short delay whenever the flashlight key is pressed,
 * playing a sound with each toggle.
 */
using UnityEngine;
using System.Collections;

public class flashlight : MonoBehaviour {
	Light myLight;
	AudioSource audioSource;

	void Awake () {
		myLight = (Light)GetComponent ("Light");
		audioSource = (AudioSource)GetComponent ("AudioSource");
	}
	void Update () {
		if (Input.GetKeyDown (InputManager.Flashlight))
			StartCoroutine (FL());
	}
	
	IEnumerator FL() {
		// Each key press starts its own coroutine, so two quick presses toggle the light twice.
		yield return new WaitForSeconds (0.3f);
		myLight.enabled = !myLight.enabled;
		audioSource.Play ();
	}
}
