/*
 * Shows the renderer each time the object is enabled, then hides it after TimeDelay seconds.
 */
using UnityEngine;

public class ExplosionsDeactivateRendererByTime : MonoBehaviour
{
  Renderer rend;
  public float TimeDelay = 1f;

  void Awake() {
    rend = GetComponent<Renderer>();

  }

  void DeactivateRenderer() {
    rend.enabled = false;

  }

  void OnEnable() {
    rend.enabled = true;
    Invoke("DeactivateRenderer", TimeDelay);
  }
}
