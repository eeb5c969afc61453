/*
 * Turns global fog off only while this camera renders, saving the setting first and restoring it
 * afterward.
 */
using UnityEngine;

[System.Serializable]
public class DisableFog : MonoBehaviour {

	private bool revertFogState; 

	void OnPreRender(){
		revertFogState = RenderSettings.fog;
		RenderSettings.fog = false;
	} 

	void OnPostRender(){
		RenderSettings.fog = revertFogState;
	}
}
