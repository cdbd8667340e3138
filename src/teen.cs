/*
 * Makes this object chase the object tagged Player with a NavMeshAgent, switching its Animator
 * between Idle and Move triggers by distance, and fire at Enemy or Rift colliders that stay inside
 * its trigger. Update measures the distance each frame and changeState sends a trigger only when
 * the state changes. A shot sets isAttacking and spawns a flash and a projectile. Waitshoot then
 * spends one of six bullets and either clears isAttacking after 0.25 s or hands off to Pauseshoot
 * for a 2 s reload.
 */
using UnityEngine;
using System.Collections;
public class teen : MonoBehaviour
{

	public Transform character;

	private enum AnimaState {Idle = 0, Moving = 1}; 
	/// <summary>
	/// Starts as Idle, the enum's 0 value, so a first request for Idle sends no trigger.
	/// </summary>
	private AnimaState currentState;

	public AudioSource shootAudio;
	private Transform player;               
	private PlayerHealth ph;                
	private EnemyHealth eh;                 
	public AudioSource walkaudio;

	/// <summary>
	/// Awake overwrites this with the NavMeshAgent on this same object, replacing any inspector
	/// value.
	/// </summary>
	public NavMeshAgent nav;                
	private Animator anim;                 
	public GameObject Gunlight;     
	/// <summary>
	/// Distance is in world units; at exactly 3 neither branch in Update runs, so the current state
	/// is kept.
	/// </summary>
	private float threshold =3f;
	private float distance;

	public ParticleSystem ps1;
	public ParticleSystem ps2;
	public AudioClip Shoot;

	public Rigidbody projectile;
	private bool isAttacking;
	private float speed =50;
	
	void Awake ()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
		ph = player.GetComponent <PlayerHealth>();
		nav = GetComponent <NavMeshAgent>();
		anim = GetComponent <Animator> ();
	}
	
	private void changeState (AnimaState s)
	{
		// Skips repeated requests so each trigger fires once per change rather than every frame.
		if(currentState==s) return;
		switch(s)
		{
		case AnimaState.Idle:
			currentState=AnimaState.Idle;
			anim.SetTrigger("Idle");
			break;
			
		case AnimaState.Moving:
			currentState=AnimaState.Moving;
			anim.SetTrigger("Move");
			break;		
		}
	}
	
	void Update ()
	{
		distance = Vector3.Magnitude(player.position-transform.position);

		
		if (distance > threshold)
		{
			changeState(AnimaState.Moving);
			
		}
		if (distance < threshold)
		{
			changeState(AnimaState.Idle);
		}
		// The destination is set every frame, even inside the threshold; ph only gates on the
		// player having a PlayerHealth.
		if (ph != null && nav != null)
			nav.SetDestination (player.position);
	}


	/// <summary>
	/// Shots left before a reload, shared by Waitshoot and Pauseshoot.
	/// </summary>
	private int girlsBullets =6;
	private IEnumerator Waitshoot()
	{
		girlsBullets -=1;
		yield return new WaitForSeconds(0.25f);
		// After the sixth shot the count reaches 0, so isAttacking stays true for 0.25 s plus the
		// 2 s reload, 2.25 s in all.
		if(girlsBullets<=0){
			yield return StartCoroutine(Pauseshoot());
		}
		else{
			isAttacking=false;}
		
	}

	private IEnumerator Pauseshoot()
	{
		
		yield return new WaitForSeconds(2.0f);
		girlsBullets=6;
		isAttacking=false;
	}

	
	void OnTriggerStay (Collider other)
	{
		eh = other.GetComponent <EnemyHealth> ();
		// isAttacking is set here and cleared only by the coroutines, limiting firing to one shot
		// per 0.25 s.
		if(other.gameObject.tag =="Enemy" && eh != null && eh.currentHealth > 0 && !isAttacking)
		{
			isAttacking = true;
			
			if(anim != null)
				 anim.SetTrigger("Shoot");
			
			if (shootAudio != null && Shoot != null)
				shootAudio.PlayOneShot(Shoot, 1F);
			
			// Stop before Play restarts each particle system from the beginning even if it is
			// still playing.
			ps1.Stop();
			ps1.Play();
			ps2.Stop();
			ps2.Play();
			
			character.LookAt(other.transform);
			
			
			if(Gunlight != null)
			{
				GameObject g = (GameObject) Instantiate(Gunlight, transform.position + transform.forward * .6f + transform.up * -0.05f, Quaternion.identity);
				Destroy(g, 0.1f);
			}
			if(projectile != null)
			{
				Vector3 location = transform.position + (transform.up * 1.0f) + (transform.forward * 0.5f);
				Rigidbody clone = Instantiate(projectile, location, Quaternion.Euler(0,90,0)) as Rigidbody;
				// TransformDirection turns local forward into world space, so the projectile moves
				// at 50 units per second along this object's facing.
				clone.velocity = transform.TransformDirection(new Vector3( 0, 0, speed));
				// At 50 units per second for 2 seconds, a projectile travels at most about 100
				// units before removal.
				Destroy (clone.gameObject, 2);
			}
			StartCoroutine (Waitshoot ());
		}
		
		//rift
		
		if(other.gameObject.tag =="Rift" && eh != null && eh.currentHealth > 0 && !isAttacking)
		{
			// Repeats the Enemy branch for Rift objects and still needs an EnemyHealth with health
			// above 0 on them.
			isAttacking = true;
			
			if(anim != null)
				anim.SetTrigger("Shoot");
			
			if (shootAudio != null && Shoot != null)
				shootAudio.PlayOneShot(Shoot, 1F);
			
			ps1.Stop();
			ps1.Play();
			ps2.Stop();
			ps2.Play();
			

			character.LookAt(other.transform);
			
			if(Gunlight != null)
			{
				GameObject g = (GameObject) Instantiate(Gunlight, transform.position + transform.forward * .6f + transform.up * -0.05f, Quaternion.identity);
				Destroy(g, 0.1f);
			}
			if(projectile != null)
			{
				Vector3 location = transform.position + (transform.up * 1.0f) + (transform.forward * 0.5f);
				Rigidbody clone = Instantiate(projectile, location, Quaternion.Euler(0,90,0)) as Rigidbody;
				clone.velocity = transform.TransformDirection(new Vector3( 0, 0, speed));
				Destroy (clone.gameObject, 2);
			}

			StartCoroutine (Waitshoot ());
		}

	}


}
