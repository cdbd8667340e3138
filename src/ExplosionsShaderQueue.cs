/*
 * Raises this object's material render queue by AddQueue, or a Projector's material after 0.1 s
 * when there is no Renderer; disabling resets the shared material to its shader's queue.
 */
using UnityEngine;

public class ExplosionsShaderQueue : MonoBehaviour
{
  Renderer rend;
  public int AddQueue = 1;

  private void Start()
  {
    this.rend = GetComponent<Renderer>();
    if (this.rend != null)
    {
      this.rend.sharedMaterial.renderQueue += this.AddQueue;
    }
    else
    {
      Invoke("SetProjectorQueue", 0.1f);
    }
  }

  private void SetProjectorQueue()
  {
    GetComponent<Projector>().material.renderQueue += this.AddQueue;
  }

  private void OnDisable()
  {
    if (this.rend != null)
    {
      this.rend.sharedMaterial.renderQueue = -1;
    }
  }
}
