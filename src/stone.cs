/*
 * Each frame, checks the stone's health. Once it drops below 1, a broken-stone effect is spawned
 * for 10 seconds and the stone's parent object is destroyed, which takes this object with it.
 */
using UnityEngine;

public class stone : MonoBehaviour
{
    EnemyHealth eh;
    public GameObject stonedead;
    void Awake()
    {
        eh = GetComponent<EnemyHealth>();
    }

    void Update()
    {
        if (eh != null && eh.currentHealth < 1)
        {
            if (stonedead != null)
            {
                GameObject test = Instantiate(stonedead, transform.position, Quaternion.identity);
                Destroy(test, 10f);
            }
            // Needs a parent transform; the whole parent hierarchy is removed, not just this
            // object.
            Destroy(transform.parent.gameObject, 0f);

        }
    }
}
