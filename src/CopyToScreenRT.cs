/*
 * Under deferred lighting, copies each camera image into the render target that was active at
 * OnPreRender, if the formats match, and always passes the image on to dest.
 */
using UnityEngine;
[ExecuteInEditMode]
public class CopyToScreenRT : MonoBehaviour {
RenderTexture activeRT;
void OnPreRender () {
	if(GetComponent<Camera>().actualRenderingPath == RenderingPath.DeferredLighting){
		activeRT = RenderTexture.active;
		}
	else {
		activeRT = null;
		}
	}
void OnRenderImage (RenderTexture src, RenderTexture dest) {
	if(GetComponent<Camera>().actualRenderingPath == RenderingPath.DeferredLighting && activeRT){
		if(src.format == activeRT.format){
			Graphics.Blit(src, activeRT);
			}
		else {
			Debug.LogWarning("Cant resolve texture, because of different formats!");
			}
		}
	Graphics.Blit(src, dest);
	}
}
