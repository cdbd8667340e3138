/*
 * While enabled, runs two repeating timers: an animation trigger fired every 26.667 seconds, and a
 * burst of five drops from poopoint, spaced 0.25 seconds apart. A new burst starts once all five
 * drops have finished their 26.667-second span. The first burst waits three seconds after
 * enabling. Update polls the shared flags to restart each timer, and disabling stops every
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cagepoo : MonoBehaviour {

    public GameObject poo;
    public GameObject poopoint;
    public Animator anim;
    public AudioSource pooaudio;
    public AudioClip pooclip;

    /// <summary>
    /// ispooing is true while a burst is pending or running; Update starts a burst only when it is
    /// false.
    /// </summary>
    private bool ispooing;
    private bool isanim = false;

    private IEnumerator cor1;
    private IEnumerator cor2;
    private IEnumerator cor3;
    private IEnumerator cor4;
    private IEnumerator cor5;
    private IEnumerator corWait;
    private IEnumerator corAnimWait;

    /// <summary>
    /// Each flag marks that its drop coroutine has finished its full span, and all five must be
    /// true before another burst starts.
    /// </summary>
    private bool poo1End = false;
    private bool poo2End = false;
    private bool poo3End = false;
    private bool poo4End = false;
    private bool poo5End = false;


    private void OnEnable()
    {
        isanim = false;
        ispooing = true;
        corWait = poowaitstart();
        StartCoroutine(corWait);
    }

    void OnDisable()
    {
        ispooing = true;
        anim.Stop();
        StopAllCoroutines();
    }

    IEnumerator animwait()
    {
        yield return new WaitForSeconds(26.667f);
        isanim = false;
    }

    IEnumerator poowaitstart()
    {

        yield return new WaitForSeconds(3f);
        ispooing = false;
    }



    /// <summary>
    /// Each drop coroutine waits its offset, spawns one drop that is destroyed after 10 seconds,
    /// then waits out the rest so all five end together; for the second, 0.25 + 26.417 = 26.667.
    /// Only the first plays the sound. If poo or poopoint is missing, the body is skipped, the flag
    /// never turns true, and no later burst starts.
    /// </summary>
    IEnumerator poowait1()
    {
        if (poo != null && poopoint != null)
        {
            // StartCoroutine runs up to the first yield at once, so all five flags are false again
            // within the Update that starts the burst.
            poo1End = false;
            GameObject poodrop1 = (GameObject)Instantiate(poo, poopoint.transform.position, poopoint.transform.rotation);
            Destroy(poodrop1, 10f);
            if (pooaudio != null && pooclip != null)
            {
                pooaudio.PlayOneShot(pooclip, 1f);
            }
            yield return new WaitForSeconds(26.667f);
            poo1End = true;
        }
    }

    IEnumerator poowait2()
    {
        if (poo != null && poopoint != null)
        {
            poo2End = false;
            yield return new WaitForSeconds(0.25f);
             GameObject poodrop2 = (GameObject)Instantiate(poo, poopoint.transform.position, poopoint.transform.rotation);
        Destroy(poodrop2, 10f);
        yield return new WaitForSeconds(26.417f);
        poo2End = true;
        }
    }
    IEnumerator poowait3()
    {
        if (poo != null && poopoint != null)
        {
            poo3End = false;
            yield return new WaitForSeconds(0.5f);
            GameObject poodrop3 = (GameObject)Instantiate(poo, poopoint.transform.position, poopoint.transform.rotation);
            Destroy(poodrop3, 10f);
            yield return new WaitForSeconds(26.167f);
            poo3End = true;
        }
    }

    IEnumerator poowait4()
    {
        if (poo != null && poopoint != null)
        {
            poo4End = false;
            yield return new WaitForSeconds(0.75f);
            GameObject poodrop4 = (GameObject)Instantiate(poo, poopoint.transform.position, poopoint.transform.rotation);
            Destroy(poodrop4, 10f);
            yield return new WaitForSeconds(25.917f);
            poo4End = true;
        }
    }

    IEnumerator poowait5()
    {
        if (poo != null && poopoint != null)
        {
            poo5End = false;
            yield return new WaitForSeconds(1f);
            GameObject poodrop5 = (GameObject)Instantiate(poo, poopoint.transform.position, poopoint.transform.rotation);
            Destroy(poodrop5, 10f);
            yield return new WaitForSeconds(25.667f);
            poo5End = true;
        }
    }

    void Update ()
    {
        // Clearing ispooing here lets the check below start the next burst in the same frame.
        if (poo1End && poo2End && poo3End && poo4End && poo5End)
        {
            ispooing = false;
        }

        // The first trigger fires on the first frame after enabling, three seconds before the
        // first drops.
        if (!isanim)
        {
            isanim = true;
            anim.SetTrigger("Poo");
            corAnimWait = animwait();
            StartCoroutine(corAnimWait);
        }
        if (!ispooing)
        {
            ispooing = true;
            cor1 = poowait1();
            StartCoroutine(cor1);
            cor2 = poowait2();
            StartCoroutine(cor2);
            cor3 = poowait3();
            StartCoroutine(cor3);
            cor4 = poowait4();
            StartCoroutine(cor4);
            cor5 = poowait5();
            StartCoroutine(cor5);
        }
    }
}
