/*
 * Breaks the glass when a bullet enters: hides it, disables its box collider and spawns a break
 * effect.
 */
using UnityEngine;

public class stairsglassbreak : MonoBehaviour
{
    public GameObject glassbreak;

    public Renderer rend;
    public BoxCollider box;

    void Start()
    {
        // Replaces any inspector-assigned renderer with this object's own.
        rend = GetComponent<Renderer>();
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Bullet")
        {
            rend.enabled = false;
            box.enabled = false;
            // The effect spawns 3.75 units up and 5.1 units right of the pivot and is removed
            // after 15 seconds.
            GameObject test = Instantiate(glassbreak, transform.position + transform.up * 3.75f + transform.right * 5.1f, Quaternion.identity);
            Destroy(test, 15f);
        }
    }
}
