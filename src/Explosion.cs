/*
 * Spawns an explosion's short-lived effects when it starts. A force object and the attached sphere
 * colliders are removed after 0.1 s, and the main camera is jolted by up to 0.25 units per axis
 * for 0.25 s. While those colliders last, a collider tagged EnemyExplode or EnemyExplodeBig has
 * its parent destroyed and replaced by gibs lasting 10 s, if the matching gibs prefab is assigned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Explosion : MonoBehaviour
{

    public GameObject gibs;
    public GameObject gibsbig;
    public GameObject force;
    public SphereCollider sp;
    public SphereCollider scpenta;

    EnemyHealth enemyHealth;
    GameObject mc;

    void Start ()
    {

        StartCoroutine(shakeoff());
        if (force != null)
        {
            GameObject ExplosionObj = Instantiate(force, transform.position, Quaternion.identity) as GameObject;
            if (ExplosionObj != null)
            {
                Destroy(ExplosionObj, 0.1f);
            }
        }

        if (sp != null)
        {
            Destroy(sp, 0.1f);
        }
        if (scpenta != null)
        {
            Destroy(scpenta, 0.1f);
        }
    }

    IEnumerator shakeoff()
    {
        float randNrX = Random.Range(0.25f, -0.25f);
        float randNrY = Random.Range(0.25f, -0.25f);
        float randNrZ = Random.Range(0.25f, -0.25f);
        mc = GameObject.FindGameObjectWithTag("MainCamera");
        if (mc != null)
        {
            mc.transform.position += new Vector3(randNrX, randNrY, randNrZ);
            yield return new WaitForSeconds(.25f);
            // Ends the shake by setting the camera's local position to (0, 0.9, 0), which undoes
            // the jolt only when that is its resting offset.
            mc.transform.localPosition = new Vector3(0f, 0.9f, 0); ;
        }


    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "EnemyExplode")
        {
            enemyHealth = other.GetComponentInParent<EnemyHealth>();
            if (gibs != null)
            {
                GameObject gibss = Instantiate(gibs, other.transform.position, transform.rotation) as GameObject;
                Destroy(other.transform.parent.gameObject);
                Destroy(gibss, 10.0f);

              
            }

        }
        if (other.gameObject.tag == "EnemyExplodeBig")
        {
            enemyHealth = other.GetComponentInParent<EnemyHealth>();
            if (gibsbig != null)
            {
                GameObject gibbsback = Instantiate(gibsbig, other.transform.position, transform.rotation) as GameObject;
                Destroy(other.transform.parent.gameObject);
                Destroy(gibbsback, 10.0f);
                
            }

        }
    }
}
