/*
 * Scales this camera's orthographic size in Awake by the ratio of a 1.78 target aspect to the
 * screen's aspect.
 */
using UnityEngine;

public class GuiCamOrthoScaleFactor : MonoBehaviour {

	
	void Awake () {
		float TargetAspect = 1.78f;
		int h=Screen.height;
		int w=Screen.width;
		float CurrentAspect= (float)w/(float)h;
	
		float camSize= camera.orthographicSize;
		
		// For example, 1024x768 gives an aspect of 1.333 and a factor of about 1.335, so size 5
		// becomes about 6.68.
		float AspectFactor= TargetAspect/CurrentAspect;

		camera.orthographicSize = AspectFactor*camSize;
	
	}

}
