/*
 * Plays an expanding shockwave: one coroutine activates the wave objects one after another, while
 * another keeps a damage trigger live for one second. A player who enters the trigger takes 100
 * damage once and is displaced.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class shockwave : MonoBehaviour
{
    public GameObject wave1;
    public GameObject wave2;
    public GameObject wave3;
    public GameObject wave4;
    public GameObject wave5;

    PlayerHealth ph;

    public SphereCollider damagesphere;
    GameObject player;

    void Start()
    {
        // The two coroutines run side by side. The waves appear at 0.1, 0.3, 0.6 and 1.0 seconds,
        // because the delays add up, and the damage window also closes at 1.0.
        StartCoroutine(wave());
        StartCoroutine(damage());
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && other.gameObject != null)
        {
            player = other.gameObject;
            ph = player.gameObject.GetComponent<PlayerHealth>();
            ph.TakeDamage(100);
            // Turning the sphere off makes one entry the only hit.
            if (damagesphere != null)
            {
                damagesphere.enabled = false;
            }
            // The x offset is always 0, since both bounds are zero. The y offset is drawn between
            // 40 and 0, and z between 12.5 and 0.
            float randomx = Random.Range(0f, -0f);
            float randomy = Random.Range(40f, -0f);
            float randomz = Random.Range(12.5f, 0);
            if (player != null)
            {
                player.gameObject.transform.position += new Vector3(randomx, randomy, randomz);
            }
        }
    }

    IEnumerator damage()
    {
        if (damagesphere != null)
        {
            damagesphere.enabled = true;
        }
        yield return new WaitForSeconds(1f);
        if (damagesphere != null)
        {
            damagesphere.enabled = false;
        }
    }

    IEnumerator wave()
    {
        yield return new WaitForSeconds(0.1f);
        if (wave2 != null)
        {
            wave2.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);
        if (wave3 != null)
        {
            wave3.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        if (wave4 != null)
        {
            wave4.SetActive(true);
        }
        yield return new WaitForSeconds(0.4f);
        if (wave5 != null)
        {
            wave5.SetActive(true);
        }

    }
}
