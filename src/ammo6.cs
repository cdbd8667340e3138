/*
 * When a Player-tagged collider enters, adds 12 to PlayerShooting6.ammo6, plays the pickup clip,
 * and destroys itself now and its parent one second later.
 */
using UnityEngine;

public class ammo6 : MonoBehaviour {

    public AudioSource ammoaudio;
    public AudioClip ammoclip;



    void OnTriggerEnter(Collider other) {

        if (other.gameObject.tag == "Player") {
            PlayerShooting6.ammo6 += 12;
            ammoaudio.PlayOneShot(ammoclip, 1f);
            Destroy(gameObject, 0f);
            Destroy(this.transform.parent.gameObject, 1f);
        }
    }
}
