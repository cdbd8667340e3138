/*
 * Checks its EnemyHealth each frame. Below 1 health it spawns pentagramdead, removed after ten
 * seconds, and destroys its own object.
 */
using UnityEngine;

public class pentagram : MonoBehaviour {
	private EnemyHealth eh;
	public GameObject pentagramdead;
	public GameObject raven;

	void Awake(){
		eh = GetComponent<EnemyHealth> ();
	}

	void Update(){
		if (eh != null) {
			if (eh.currentHealth < 1) {
				if (pentagramdead != null) {
					GameObject deadraven = Instantiate (pentagramdead, transform.position, Quaternion.identity);
					Destroy (deadraven, 10);
				}

				Destroy (this.gameObject,0);
			}
		}
	}
}
