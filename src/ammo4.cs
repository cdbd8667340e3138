/*
 * When a Player-tagged collider enters, adds 1 to PlayerShooting4.ammo4, plays the pickup clip,
 * and destroys itself now and its parent one second later.
 */
using UnityEngine;

public class ammo4 : MonoBehaviour {

    public AudioSource ammoaudio;
    public AudioClip ammoclip;



    void OnTriggerEnter(Collider other) {

        if (other.gameObject.tag == "Player") {
            PlayerShooting4.ammo4 += 1;
            ammoaudio.PlayOneShot(ammoclip, 1f);
            Destroy(gameObject, 0f);
            Destroy(this.transform.parent.gameObject, 1f);
        }
    }
}
