/*
 * On a physical collision with anything on one of eight named layers, Default among them, or
 * tagged Enemy or Rift, spawns the explosion prefab at the bullet's position and rotation, removes
 * it two seconds later, and destroys the bullet at once.
 */
using UnityEngine;

public class bulletexplode : MonoBehaviour {

    public GameObject bullet;
    public GameObject bulletexplodeprefab;

    /// <summary>
    /// Collision callbacks need non-trigger colliders and a Rigidbody on at least one of the two
    /// objects.
    /// </summary>
    void OnCollisionEnter(Collision collision) {

        Collider other = collision.collider;

        if (other.gameObject.layer == LayerMask.NameToLayer("Bulletdeath") ||
            other.gameObject.layer == LayerMask.NameToLayer("Bloodplanewall") ||
            other.gameObject.layer == LayerMask.NameToLayer("NoParticleCollides") ||
            other.gameObject.layer == LayerMask.NameToLayer("Bloodplane") ||
            other.gameObject.layer == LayerMask.NameToLayer("Build") ||
            other.gameObject.layer == LayerMask.NameToLayer("Default") ||
            other.gameObject.layer == LayerMask.NameToLayer("Doorwood") ||
            other.gameObject.layer == LayerMask.NameToLayer("Enemy") ||
            other.gameObject.tag == ("Enemy") ||
            other.gameObject.tag == ("Rift")) {
            GameObject bulletexplodeinst = (GameObject)Instantiate(bulletexplodeprefab, bullet.transform.position, bullet.transform.rotation);
            Destroy(bulletexplodeinst, 2f);
            Destroy(bullet, 0f);
        }


    
    }
}
