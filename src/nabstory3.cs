/*
 * Two throw coroutines each launch one fireballbig clone from a throw point. Each sets its public
 * isthrowing flag at the start and clears it after a wait. Only nabattack1 fires the Attack
 * trigger.
 */
using UnityEngine;
using System.Collections;

public class nabstory3 : MonoBehaviour {

	public bool isthrowing1;
	public bool isthrowing2;

	public GameObject nabthrowpos1;
	public GameObject nabthrowpos2;

	public Rigidbody fireballbig;

	public float ProjectileSpeed = 25f;

	private Animator anim;

	void Awake(){
		anim = GetComponent<Animator> ();
	}

	public IEnumerator nabattack1()
	{
		isthrowing1 = true;
		anim.SetTrigger ("Attack");
		// If either reference is null, nothing is thrown and isthrowing1 is never reset.
		if(fireballbig != null && nabthrowpos1 != null)
		{

			Rigidbody fireball1 = Instantiate(fireballbig,nabthrowpos1.transform.position,nabthrowpos1.transform.rotation) as Rigidbody;
			// TransformDirection turns (5, 0, ProjectileSpeed) into world space, so by default the
			// fireball flies 25 units/s forward and 5 units/s to this object's right.
			fireball1.velocity = transform.TransformDirection(new Vector3(5,0,ProjectileSpeed));


			yield return new WaitForSeconds(1f);
			isthrowing1 = false;
		}
	}
	
	public IEnumerator nabattack2()
	{
		isthrowing2 = true;
		if(fireballbig != null && nabthrowpos2 != null)
		{
			
			Rigidbody fireball2 = Instantiate(fireballbig,nabthrowpos2.transform.position,nabthrowpos2.transform.rotation) as Rigidbody;
			// This mirrors attack 1 with a leftward offset of -5, and its flag lasts 1.5 seconds
			// instead of 1.
			fireball2.velocity = transform.TransformDirection(new Vector3(-5,0,ProjectileSpeed));
			
			
			yield return new WaitForSeconds(1.5f);
			isthrowing2 = false;
		}
	}
}
