/*
 * When a Bullet-tagged object enters, the panel hides its renderer and box collider, then spawns a
 * glassbreak effect that lasts 15 seconds.
 */
using UnityEngine;

public class panelglassbreak : MonoBehaviour {
	public GameObject glassbreak;
	public Renderer rend;
	public BoxCollider box;


	void Start(){
		rend = GetComponent<Renderer> ();
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Bullet") {
			rend.enabled = false;
			box.enabled = false;
			// The effect is offset 3.75 up, 3.75 left and 1 back along the panel's own axes, with
			// world rotation.
			GameObject glass = Instantiate(glassbreak,transform.position + transform.up*3.75f + transform.right*-3.75f + transform.forward*-1f, Quaternion.identity) as GameObject;
			Destroy (glass, 15);
		}

	}
}
