/*
 * When a Player-tagged collider enters, adds 10 to PlayerShooting7.ammo7, plays the pickup clip,
 * and destroys itself now and its parent one second later.
 */
using UnityEngine;

public class ammo7 : MonoBehaviour {

    public AudioSource ammoaudio;
    public AudioClip ammoclip;

    void OnTriggerEnter(Collider other) {

        if (other.gameObject.tag == "Player") {
            PlayerShooting7.ammo7 += 10;
            ammoaudio.PlayOneShot(ammoclip, 1f);
            Destroy(gameObject, 0f);
            Destroy(this.transform.parent.gameObject, 1f);
        }
    }
}
