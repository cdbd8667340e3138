/*
 * Plays the flush clip when the Player enters the trigger, then ignores further entries for 5
 * seconds until flush clears isflushing.
 */
using UnityEngine;
using System.Collections;


public class toilet : MonoBehaviour {
	public AudioClip toiletflush;
	public AudioSource toiletAudio;
	private bool isflushing;
	
	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "Player" && isflushing == false){

			toiletAudio.PlayOneShot(toiletflush, 0.8f);
			isflushing = true;

			StartCoroutine(flush());	
			
		}
		
	}
	
	
	private IEnumerator flush()
	{
		yield return new WaitForSeconds(5f);
		isflushing =false;
		
	}
}
