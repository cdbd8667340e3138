/*
 * Each frame, sets the camera's normalized viewport height to width × Screen.width /
 * Screen.height, which makes the viewport square in pixels.
 */
using UnityEngine;

public class scalerect : MonoBehaviour
{
    void Update()
    {
        Camera cam = this.gameObject.GetComponent<Camera>();
        float width = cam.rect.width;
        width *= Screen.width;
        // E.g. width 0.25 on 1920×1080 gives 480 pixels, and 480 / 1080 ≈ 0.444.
        float height = width / Screen.height;
        cam.rect = new Rect(cam.rect.x, cam.rect.y, cam.rect.width, height);
    }
}
