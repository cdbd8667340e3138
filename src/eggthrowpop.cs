/*
 * Handles a thrown egg's impact. Touching the Player spawns eggpop and the optional eggaudio
 * object, deals 15 damage and destroys eggthrow. Reaching any of the listed environment layers, by
 * trigger or solid collision, destroys eggthrow with no effects.
 */
using UnityEngine;

public class eggthrowpop : MonoBehaviour {

	public GameObject eggpop;
	public GameObject eggaudio;
	public GameObject eggthrow;
	GameObject player;
	PlayerHealth ph;

	void Awake () {
		player = GameObject.FindGameObjectWithTag ("Player");
		ph = player.GetComponent <PlayerHealth> ();
	}


	void OnTriggerEnter (Collider other) {

		if ((other.gameObject.tag == "Player") && eggpop != null && gameObject != null) {

			GameObject particles = Instantiate(eggpop, transform.position, transform.rotation);
			if(eggaudio != null && gameObject != null) {
            GameObject eggaud = Instantiate(eggaudio, transform.position,transform.rotation);
			Destroy(eggaud, 2f);
			}

        // Damage goes to the PlayerHealth cached in Awake, not to the entering collider's own
        // component.
        ph.TakeDamage (15);
		
        Destroy(particles, 3f);
        // eggthrow is a separate reference; destroying it removes the egg only if it is this
        // object or one of its parents.
        Destroy(eggthrow, 0f);

		}


       // LayerMask.NameToLayer returns -1 for a layer name not defined in the project, so such an
       // entry never matches.
       if (other.gameObject.layer == LayerMask.NameToLayer("Bulletdeath")
		|| other.gameObject.layer == LayerMask.NameToLayer("Bloodplanewall")
		|| other.gameObject.layer == LayerMask.NameToLayer("Bloodplane")
	    || other.gameObject.layer == LayerMask.NameToLayer("Build")
		|| other.gameObject.layer == LayerMask.NameToLayer("Hut")
		|| other.gameObject.layer == LayerMask.NameToLayer("Default")
		|| other.gameObject.layer == LayerMask.NameToLayer("Doorwood")) {

            Destroy(eggthrow, 0f);
			
		}




	}

	void OnCollisionEnter(Collision collision)
    {

	Collider other = collision.collider;

	if (other.gameObject.layer == LayerMask.NameToLayer("Bulletdeath")
		|| other.gameObject.layer == LayerMask.NameToLayer("Bloodplanewall")
		|| other.gameObject.layer == LayerMask.NameToLayer("Bloodplane")
	    || other.gameObject.layer == LayerMask.NameToLayer("Hut")
	    || other.gameObject.layer == LayerMask.NameToLayer("Build")
	    || other.gameObject.layer == LayerMask.NameToLayer("Default")
		|| other.gameObject.layer == LayerMask.NameToLayer("Doorwood")) {

            
            Destroy(eggthrow, 0f);
			
		}
	}


}
