/*
 * In Start, moves this object to the horizontal centre of one screen edge, as seen by the camera
 * tagged guiCam.
 */
using UnityEngine;

public class FitToScreenBorder : MonoBehaviour {

	public AlignPoint alignPoint;
	private Camera guiCam;
	private float safeZPosition = 25.0f;
	
	
	void Start () 
	{
		guiCam = (Camera)GameObject.FindGameObjectWithTag("guiCam").GetComponent( typeof(Camera));
		
		// AlignPoint.down uses the bottom edge (y 0) and every other value uses the top edge; z 25
		// is the distance in front of the camera.
		if( alignPoint == AlignPoint.down)
			transform.position = guiCam.ScreenToWorldPoint(new Vector3( Screen.width/2, 0, safeZPosition));
		else
			transform.position = guiCam.ScreenToWorldPoint(new Vector3( Screen.width/2, Screen.height, safeZPosition));
		
		
		

	}
	

}
