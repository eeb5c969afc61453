/*
 * Once, at Awake, widens this camera's field of view for screens narrower than 1.78 (16:9),
 * scaling it by 1.78 divided by the screen ratio. The result is capped at 52, or at fovMax when
 * useMaxThisRatio is set.
 */
using UnityEngine;

[System.Serializable]
public class RatioFixMainCamera : MonoBehaviour {

	public bool useMaxThisRatio = false;
	public float fovMax; 
	
	
	void Awake () {
		
		float targetRatio = 1.78f;
		
		//Current Screen ratio
		float windowHeight = Screen.height;
		float windowWidth = Screen.width;
		float currentRatio = windowWidth / windowHeight;
		
		float currentFov = camera.fieldOfView;
		
		//ratio calclate
		float ratioRatio = targetRatio / currentRatio;
		
		//Set up the fieldofView
		camera.fieldOfView = !useMaxThisRatio? Mathf.Min(ratioRatio * currentFov, 52) : Mathf.Min(ratioRatio * currentFov, fovMax); 
	}
}
