/*
 * Drives the leg animator and the kick. While a movement axis is held it plays Walk. The kick key
 * starts a coroutine that arms two sphere colliders for half a second. With no input the animator
 * is switched off, and a trigger hit on a wooden door plays a door sound.
 */
using UnityEngine;
using System.Collections;

public class legs : MonoBehaviour
	
{
	private Animator anim;

	public SphereCollider SphereCollider1;
	public SphereCollider SphereCollider2;

	private AudioSource AS;
	public AudioClip kick;
	public AudioClip kickdoor;

	/// <summary>
	/// True for the whole kick. It blocks a new kick and the Walk override, and keeps
	/// IsKeyButtonsDown true so the animator is not switched off mid-kick.
	/// </summary>
	private bool kickbool;

	public GameObject player;
	private PlayerHealth ph;

	void Awake () 
	{
		anim = GetComponent <Animator>();

		AS = GetComponent<AudioSource> ();

		kickbool = false;

		player = GameObject.FindGameObjectWithTag ("Player");
		ph = player.GetComponent<PlayerHealth> ();
	}
	
	void Update () 
	{
		if (IsKeyButtonsDown()) 
		{

				if (Input.GetButton ("Vertical") || Input.GetButton ("Horizontal")) {
					if (!kickbool) {
						anim.enabled = true;
						anim.Play ("Walk");
					}
				}

			// A kick needs the key pressed this frame, no kick in progress and the player still
			// alive.
			if (Input.GetKeyDown(InputManager.Kick) && !kickbool && ph.currentHealth > 0)
			{
							StartCoroutine (Kick ());

			}

		} 
		else 
		{
			// Switching the animator off freezes the legs in their current pose instead of
			// returning them to idle.
			anim.enabled = false;
		}

	}

	bool IsKeyButtonsDown()
	{
		return (Input.GetButton ("Vertical") || Input.GetButton ("Horizontal") || Input.GetKeyDown(InputManager.Kick)|| kickbool);
	}

	IEnumerator Kick()
	{
		kickbool = true;

		anim.enabled = true;


		anim.SetTrigger ("Kick");

		AS.PlayOneShot (kick, 0.5f);


		if (SphereCollider1!=null)
		{
			SphereCollider1.enabled = true;
		}

		if (SphereCollider2!=null)
		{
			SphereCollider2.enabled = true;
		}

		// The colliders stay armed for 0.5 seconds, which is the window in which OnTriggerEnter
		// can hit a door.
		yield return new WaitForSeconds(.5f);
				if (SphereCollider1!=null)
		{
			SphereCollider1.enabled = false;
		}

		if (SphereCollider2!=null)
		{
			SphereCollider2.enabled = false;
		}
		kickbool = false;
		StopCoroutine (Kick());

	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Doorwood") 
		{
			AS.PlayOneShot (kickdoor, 1f);
		}

		if (other.gameObject.layer == LayerMask.NameToLayer("Doorwood")) 
		{
			AS.PlayOneShot (kickdoor, 1f);
		}
	}

}
