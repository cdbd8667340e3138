/*
 * Puffs steam from the bathroom object when a bullet enters its trigger, with at most one puff at
 * a time.
 */
using UnityEngine;

public class steambathroom : MonoBehaviour
{
    public GameObject steamprefab;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            // An instance is named after its prefab plus "(Clone)", so this finds a puff that is
            // still alive.
            Transform instance1 = this.gameObject.transform.Find("steambathroom(Clone)");
            if (instance1 == null)
            {
                GameObject t = Instantiate(steamprefab, other.gameObject.transform.position, Quaternion.Euler(90, 0, 0));
                t.transform.SetParent(this.gameObject.transform);
                // Snapped to the object's origin, not to where the bullet hit.
                t.transform.localPosition = Vector3.zero;
                Destroy(t, 10f);
            }

        }
    }
}
