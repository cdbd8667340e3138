/*
 * Plays the assigned click clip once through the audio source whenever this UI element is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonClicks : MonoBehaviour, IPointerClickHandler
{
  public AudioSource clickSource;
  public AudioClip clickSound;

  public void OnPointerClick(PointerEventData eventData)
  {
    if (clickSource != null)
    {
      clickSource.PlayOneShot(clickSound);
    }
  }
}
