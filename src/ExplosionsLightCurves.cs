/*
 * Animates a light's intensity along a curve each time the object is enabled, and stops once
 * GraphTimeMultiplier seconds have passed, leaving the last value on the light.
 */
using UnityEngine;

public class ExplosionsLightCurves : MonoBehaviour
{
  public AnimationCurve LightCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
  public float GraphTimeMultiplier = 1f;
  public float GraphIntensityMultiplier = 1f;

  private bool canUpdate = false;
  private float startTime;
  private Light lightSource;

  private void Awake()
  {
    this.lightSource = GetComponent<Light>();
    this.lightSource.intensity = this.LightCurve.Evaluate(0f);
  }

  private void OnEnable()
  {
    this.startTime = Time.time;
    this.canUpdate = true;
  }

  private void Update()
  {
    float time = Time.time - this.startTime;
    if (this.canUpdate)
    {
      // Curve time is normalized: with GraphTimeMultiplier 2, one second after enabling reads the
      // curve at 0.5.
      float lerpValue = this.LightCurve.Evaluate(time / this.GraphTimeMultiplier) * this.GraphIntensityMultiplier;
      this.lightSource.intensity = lerpValue;
    }
    if (time >= this.GraphTimeMultiplier)
    {
      this.canUpdate = false;
    }
  }
}
