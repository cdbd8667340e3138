/*
 * Shows the force object when any collider enters the trigger and hides it on any exit.
 */
using UnityEngine;

public class signmove : MonoBehaviour
{
    public GameObject force;

    void OnTriggerEnter(Collider other)
    {
        force.SetActive(true);
    }

    void OnTriggerExit(Collider other)
    {
        force.SetActive(false);
    }
}
