/*
 * On start, spawns the deactivatelights prefab here for 9.5 seconds if it is set, turns on the
 * beaconlight of every beaconoff component found, and turns them off again nine seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class beaconlightswait : MonoBehaviour
{

    public GameObject deactivatelights;

    private void Start()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {


        if (deactivatelights != null)
        {
            GameObject deactivatelightss = (GameObject)Instantiate(deactivatelights, this.transform.position, Quaternion.identity);
            Destroy(deactivatelightss, 9.5f);
        }

        // The beacons are captured once, so both loops act on the same set, and beacons created
        // during the wait are not switched off.
        var beacons = FindObjectsOfType<beaconoff>();

        foreach (var beacon in beacons)
        {
            beacon.beaconlight.SetActive(true);
        }
            
            yield return new WaitForSeconds(9f);

        foreach (var beacon in beacons)
        {
            beacon.beaconlight.SetActive(false);
        }
    }
}
