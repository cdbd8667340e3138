/*
 * Every frame, steers the assigned NavMeshAgent toward the end transform's current position.
 */
using UnityEngine;

public class cam : MonoBehaviour {

    public UnityEngine.NavMeshAgent nav;
    public Transform end;

    void Update () {

        nav.SetDestination(end.position);
	}
}
