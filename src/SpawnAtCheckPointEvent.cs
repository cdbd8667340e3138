/*
 * Declares a parameterless UnityEvent type, serializable so it can be configured in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class SpawnAtCheckPointEvent : UnityEvent { }
