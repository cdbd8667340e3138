/*
 * On wake, finds the active objects tagged Lamp1, switches them off at start, and switches them
 * back on nine seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class beaconlights : MonoBehaviour {

    public GameObject[] lamp1;
    
    void Awake()
    {
        lamp1 = GameObject.FindGameObjectsWithTag("Lamp1");
    }

    void Start () {

        foreach (GameObject Lamp1 in lamp1)
        {
            if (Lamp1 != null)
                Lamp1.SetActive(false);
            // One Wait is started per array entry, null or not, and each running Wait re-enables
            // every lamp when its nine seconds end.
            StartCoroutine(Wait());
        } 
    }

    IEnumerator Wait()
    {

        yield return new WaitForSeconds(9f);


foreach (GameObject Lamp1 in lamp1)
        {
            if (Lamp1 != null)
                Lamp1.SetActive(true);
        }  
        
         

    }
}
