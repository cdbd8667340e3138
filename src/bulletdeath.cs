/*
 * Destroys the assigned bullet object when this trigger touches a collider on one of six named
 * layers, or one tagged Enemy or Rift.
 */
using UnityEngine;

public class bulletdeath : MonoBehaviour {

    public GameObject bullet;

    void OnTriggerEnter(Collider other) {

        // LayerMask.NameToLayer returns -1 for an unknown layer name, and no object sits on layer
        // -1, so a missing name never matches. Several matches only repeat the same Destroy
        // request.
        if(other.gameObject.layer == LayerMask.NameToLayer("Bulletdeath")) {
            Destroy(bullet, 0f);
        }
        if (other.gameObject.layer == LayerMask.NameToLayer("Bloodplanewall")) {
            Destroy(bullet, 0f);
        }
        if (other.gameObject.layer == LayerMask.NameToLayer("NoParticleCollides")) {
            Destroy(bullet, 0f);
        }
        if (other.gameObject.layer == LayerMask.NameToLayer("Bloodplane")) {
            Destroy(bullet, 0f);
        }
        if (other.gameObject.layer == LayerMask.NameToLayer("Build")) {
            Destroy(bullet, 0f);
        }
        if (other.gameObject.layer == LayerMask.NameToLayer("Doorwood")) {
            Destroy(bullet, 0f);
        }
        if (other.gameObject.tag == "Enemy") {
            Destroy(bullet, 0f);
        }
        if (other.gameObject.tag == "Rift") {
            Destroy(bullet, 0f);
        }
    }
}
