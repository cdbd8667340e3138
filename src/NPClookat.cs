/*
 * Each frame turns the NPC to face the tagged player at the NPC's own height, so it turns without
 * tilting.
 */
using UnityEngine;

public class NPClookat : MonoBehaviour
{
	Transform player;
	public GameObject NPC;

	void Awake(){
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	// Update is called once per frame
	void Update ()
	{
		Vector3 targetPosition = player.transform.position;
		targetPosition.y = NPC.transform.position.y;
		NPC.transform.LookAt(targetPosition);
	}
}
