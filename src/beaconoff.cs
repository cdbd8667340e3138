/*
 * Hides its assigned beaconlight object as soon as this component wakes.
 */
using UnityEngine;

public class beaconoff : MonoBehaviour {

    public GameObject beaconlight;

    void Awake()
    {
        
            beaconlight.SetActive(false);
    }
	}
