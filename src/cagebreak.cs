/*
 * When the player enters the trigger, sets the break force of this object's CharacterJoint to zero
 * so the joint breaks under any load, and plays the chain-break and scream clips.
 */
using UnityEngine;

public class cagebreak : MonoBehaviour {

    CharacterJoint cj;
    public AudioSource cageaudio;
    public AudioClip chainbreak;
    public AudioClip scream;

    void Start()
    {
        cj = gameObject.GetComponent<CharacterJoint>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (cj != null)
            {
                cj.breakForce = 0;

            }
            // Nothing plays unless the source and both clips are assigned.
            if (cageaudio != null && chainbreak != null && scream != null)
            {
                cageaudio.PlayOneShot(chainbreak, 1f);
                cageaudio.PlayOneShot(scream, 1f);
            }
        }
    }
}
