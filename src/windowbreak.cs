/*
 * When a collider tagged Bullet enters, hides the renderer, turns off both box colliders and
 * spawns glassbreak 3 units above this object, destroying it after 15 seconds.
 */
using UnityEngine;

public class windowbreak : MonoBehaviour {
	public GameObject glassbreak;
	public Renderer rend;
	public BoxCollider box1;
	public BoxCollider box2;


	void Start()
	{
		rend= GetComponent <Renderer>();
	}
	
	void OnTriggerEnter (Collider other)
	{
		
		if(other.gameObject.tag == "Bullet")
		{
			rend.enabled = false;
			box1.enabled = false;
			box2.enabled = false;
			GameObject g = (GameObject) Instantiate(glassbreak, transform.position + transform.up * 3.0f, Quaternion.identity);
			Destroy(g, 15);
		}
	}
	
}
