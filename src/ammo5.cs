/*
 * When a Player-tagged collider enters, adds 24 to PlayerShooting5.ammo5, plays the pickup clip,
 * and destroys itself now and its parent one second later.
 */
using UnityEngine;

public class ammo5 : MonoBehaviour {

    public AudioSource ammoaudio;
    public AudioClip ammoclip;

    void OnTriggerEnter(Collider other) {
 
        if (other.gameObject.tag == "Player") {
            PlayerShooting5.ammo5 += 24;
            ammoaudio.PlayOneShot(ammoclip, 1f);
            Destroy(gameObject, 0f);
            Destroy(this.transform.parent.gameObject, 1f);
        }
    }
}
