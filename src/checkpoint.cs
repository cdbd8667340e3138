/*
 * Captures a snapshot of the entering player's health, this object's position, and its Identifier,
 * then broadcasts it on an event shared by all checkpoints. A checkpoint whose Identifier is 0
 * prepares a default snapshot with 1000 health at wake, before any player reaches it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class CheckPointEvent : UnityEvent<CheckPointInfo> { }

[System.Serializable]
public class CheckPointInfo {
    public int Health;
    public TransformPosition Position;
    public int Identifier;
}

public class checkpoint : MonoBehaviour
{
    /// <summary>
    /// Static, so one subscription hears activations from every checkpoint instance.
    /// </summary>
    public static CheckPointEvent OnCheckPointActivated = new CheckPointEvent();
    public int Identifier;

    [HideInInspector]
    public CheckPointInfo _info;

    private void Awake() {
        if (Identifier == 0)
        {
            var position = transform.position;
            _info = new CheckPointInfo() {
                Health = 1000,
                Position = new TransformPosition(position.x, position.y, position.z),
                Identifier = Identifier
            };
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Any collider whose object carries PlayerHealth counts, whatever its tag, and each entry
        // replaces _info and fires the event again.
        PlayerHealth health = other.gameObject.GetComponent<PlayerHealth>();
        if (health != null) {
            var position = transform.position;
            _info = new CheckPointInfo() {
                Health = health.currentHealth,
                Position = new TransformPosition(position.x, position.y, position.z),
                Identifier = Identifier
            };
            OnCheckPointActivated.Invoke(_info);
        }
    }
}

/// <summary>
/// Holds a position as three plain floats so CheckPointInfo serializes field by field.
/// </summary>
[System.Serializable]
public class TransformPosition
{
    public float X;
    public float Y;
    public float Z;

    public TransformPosition(float x, float y, float z) {
        X = x;
        Y = y;
        Z = z;
    }
}
