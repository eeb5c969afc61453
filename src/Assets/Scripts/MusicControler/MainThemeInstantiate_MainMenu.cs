/*
 * At Awake, unless music is muted, looks up the persistent main-theme object by clone name. It
 * destroys that object when the menu manager's level index is 0, and otherwise restores it to full
 * volume. It never creates a new copy.
 */
using UnityEngine;

[System.Serializable]
public class MainThemeInstantiate_MainMenu : MonoBehaviour {
	
	private AudioClip audioClip;
	private GameManager_MainMenu mainMenuManager;
	
	private GameObject mainThemeClone;

	private float mainThemeVolume = 1f;
	
	void Awake (){
		int muteMusic_int = PlayerPrefs.GetInt("MuteMusic", 0);
		bool muteMusic = muteMusic_int != 1? false : true;
		if(!muteMusic){
			mainMenuManager = GameObject.Find("_GameManager_MainMenu").GetComponent(typeof (GameManager_MainMenu)) as GameManager_MainMenu;
			GameObject mainThemePrefab = null; 
			mainThemePrefab = Resources.Load("Audio/MainThemeAudioSource") as GameObject; 
			int currentLevel = mainMenuManager.currentLevelIndex;
			string gameObjectName = mainThemePrefab.name + "(Clone)";
			mainThemeClone = GameObject.Find(gameObjectName); 

			if(currentLevel == 0 && mainThemeClone)
				Destroy(mainThemeClone);

			// The object is looked up again after the possible Destroy, and volume is set only if
			// a copy is still found.
			mainThemeClone = GameObject.Find(gameObjectName); 
			
			if(mainThemeClone) 
				mainThemeClone.audio.volume = mainThemeVolume;
		}
	}
}
