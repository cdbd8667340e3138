/*
 * Puffs steam from the sink when a bullet or the player enters its trigger, with one puff alive at
 * a time. The two branches are identical.
 */
using UnityEngine;

public class steamsink : MonoBehaviour
{
    public GameObject steamprefab;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            // An instance is named after its prefab plus "(Clone)", so this finds a live puff.
            Transform instance1 = this.gameObject.transform.Find("steamsink(Clone)");
            if (instance1 == null)
            {
                GameObject t = Instantiate(steamprefab, other.gameObject.transform.position, Quaternion.identity);
                t.transform.SetParent(this.gameObject.transform);
                // Placed 0.025 local units below the sink's origin.
                t.transform.localPosition = Vector3.zero + Vector3.up * -0.025f;
                Destroy(t, 10f);
            }

        }
        // Same steps as the bullet branch, for the player.
        if (other.gameObject.tag == "Player")
        {
            Transform instance1 = this.gameObject.transform.Find("steamsink(Clone)");
            if (instance1 == null)
            {
                GameObject t = Instantiate(steamprefab, other.gameObject.transform.position, Quaternion.identity);
                t.transform.SetParent(this.gameObject.transform);
                t.transform.localPosition = Vector3.zero + Vector3.up * -0.025f;
                Destroy(t, 10f);
            }

        }
    }
}
