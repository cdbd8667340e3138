/*
 * Puffs steam at the spot object's position when a bullet enters the toilet's trigger, with one
 * puff at a time for 10 seconds.
 */
using UnityEngine;

public class steamtoilet : MonoBehaviour
{
    public GameObject steamprefab;
    public GameObject spot;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            // An instance is named after its prefab plus "(Clone)", so this finds a live puff.
            Transform instance1 = this.gameObject.transform.Find("steamtoilet(Clone)");
            if (instance1 == null)
            {
                if (steamprefab != null && spot != null)
                {
                    GameObject t = Instantiate(steamprefab, spot.gameObject.transform.position, Quaternion.identity);
                    // Parented without moving, so the puff stays at the spot's world position.
                    t.transform.SetParent(this.gameObject.transform);
                    Destroy(t, 10f);
                }
            }

        }
    }
}
