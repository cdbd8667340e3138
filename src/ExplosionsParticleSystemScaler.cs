/*
 * Runs in edit mode as well as play mode and records particlesScale at Start.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ExplosionsParticleSystemScaler : MonoBehaviour
{

  private float oldScale;
  public float particlesScale = 1f;


  private void Start()
  {
    this.oldScale = particlesScale;
  }

  private void Update()
  {

  }
}
