/*
 * Puffs steam from the pipe when a bullet enters, one puff at a time for 6 seconds.
 */
using UnityEngine;

public class steampipe : MonoBehaviour
{
    public GameObject steamprefab;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            // An instance is named after its prefab plus "(Clone)", so this finds a live puff.
            Transform instance1 = this.gameObject.transform.Find("steampipe(Clone)");
            if (instance1 == null)
            {
                GameObject t = Instantiate(steamprefab, other.gameObject.transform.position, Quaternion.identity);
                t.transform.SetParent(this.gameObject.transform);
                // Sits 0.1 local units below the pipe's origin rather than at the hit point.
                t.transform.localPosition = Vector3.zero + Vector3.up * -0.1f;
                Destroy(t, 6f);

            }

        }
    }
}
