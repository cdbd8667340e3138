/*
 * Right-click toggles zoomedIn. Each frame, Lerp moves the field of view a fraction Time.deltaTime
 * * smooth toward 25 or 75, easing in rather than snapping.
 */
using UnityEngine;

public class zoom : MonoBehaviour {
	
	bool zoomedIn = false;

	public Camera cam;
	public float zoomed = 25.0f;  
	public float normal = 75.0f;  
	public float smooth = 10.0f;

	private void OnDisable()
	{
	}

	void Update ()
	{
		
		if (Input.GetMouseButtonDown(1))
			zoomedIn = !zoomedIn;
		
		
		
		if (zoomedIn)
			cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, zoomed, Time.deltaTime * smooth);
		
		else
			cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, normal, Time.deltaTime * smooth);   
		
	}
}
