/*
 * Does the same as the main-menu version, but reads the level index from _TheEndManager. It
 * destroys the carried-over theme when the index is 0 and otherwise restores it to full volume.
 */
using UnityEngine;

[System.Serializable]
public class MainThemeInstantiate_TheEnd : MonoBehaviour {
	
	private AudioClip audioClip;
	private TheEndManager theEndManager;
	
	private GameObject mainThemeClone;

	private float mainThemeVolume = 1f;
	
	void Awake (){
		int muteMusic_int = PlayerPrefs.GetInt("MuteMusic", 0);
		bool muteMusic = muteMusic_int != 1? false : true;
		if(!muteMusic){
			theEndManager = GameObject.Find("_TheEndManager").GetComponent(typeof (TheEndManager)) as TheEndManager;
			GameObject mainThemePrefab = null; 
			mainThemePrefab = Resources.Load("Audio/MainThemeAudioSource") as GameObject; 
			int currentLevel = theEndManager.currentLevelIndex;
			string gameObjectName = mainThemePrefab.name + "(Clone)";
			mainThemeClone = GameObject.Find(gameObjectName); 

			if(currentLevel == 0 && mainThemeClone)
				Destroy(mainThemeClone);

			// The object is looked up again after the possible Destroy, so volume is set only on a
			// copy found now.
			mainThemeClone = GameObject.Find(gameObjectName); 
			
			if(mainThemeClone) 
				mainThemeClone.audio.volume = mainThemeVolume;
		}
	}
}
