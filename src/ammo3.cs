/*
 * When a Player-tagged collider enters, adds 6 to PlayerShooting3.ammo3, plays the pickup clip,
 * and destroys itself now and its parent one second later.
 */
using UnityEngine;

public class ammo3 : MonoBehaviour {

    public AudioSource ammoaudio;
    public AudioClip ammoclip;



    void OnTriggerEnter(Collider other) {
 
        if (other.gameObject.tag == "Player") {
            PlayerShooting3.ammo3 += 6;
            ammoaudio.PlayOneShot(ammoclip, 1f);
            Destroy(gameObject, 0f);
            Destroy(this.transform.parent.gameObject, 1f);
        }
    }
}
