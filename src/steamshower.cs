/*
 * Puffs steam from the shower when a player, an enemy or a bullet enters its trigger, with one
 * puff alive at a time. All three tags run the same steps, so a change to one branch must be
 * copied to the others.
 */
using UnityEngine;

public class steamshower : MonoBehaviour
{
    public GameObject steamprefab;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // An instance is named after its prefab plus "(Clone)". This finds a live puff, so
            // entries during its 10 seconds add nothing.
            Transform instance1 = this.gameObject.transform.Find("steamshower(Clone)");
            if (instance1 == null)
            {
                GameObject t = Instantiate(steamprefab, other.gameObject.transform.position, Quaternion.identity);
                t.transform.SetParent(this.gameObject.transform);
                // Snapped to the shower's origin, whatever the entering object's position.
                t.transform.localPosition =  Vector3.zero;
                Destroy(t, 10f);
            }
	    
        }
	    
        // Same steps as the player branch, for enemies.
        if (other.gameObject.tag == "Enemy")
        {
            Transform instance1 = this.gameObject.transform.Find("steamshower(Clone)");
            if (instance1 == null)
            {
                GameObject t = Instantiate(steamprefab, other.gameObject.transform.position, Quaternion.identity);
                t.transform.SetParent(this.gameObject.transform);
                t.transform.localPosition =  Vector3.zero;
                Destroy(t, 10f);
            }
	    
        }
        // Same steps again, for bullets.
        if (other.gameObject.tag == "Bullet")
        {
            Transform instance1 = this.gameObject.transform.Find("steamshower(Clone)");
            if (instance1 == null)
            {
                GameObject t = Instantiate(steamprefab, other.gameObject.transform.position, Quaternion.identity);
                t.transform.SetParent(this.gameObject.transform);
                t.transform.localPosition =  Vector3.zero;
                Destroy(t, 10f);
            }
	    
        }


    }
}
