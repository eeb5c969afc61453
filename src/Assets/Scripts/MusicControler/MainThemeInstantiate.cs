/*
 * Ensures one persistent main-theme object fits the current level and sets it to full volume,
 * unless music is muted. The existing copy is found by its clone name. It is replaced at the first
 * level of worlds 2 and 3, created if missing on other non-zero levels and destroyed on level 0.
 * EndOfLevel and GameOver later lower its volume after short delays.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainThemeInstantiate : MonoBehaviour {
	
	private AudioClip audioClip;
	private GameManager gameManager;
	
	private GameObject mainThemeClone;

	private float mainThemeVolume = 1f;

	void Awake (){

		NotificationCenter.DefaultCenter().AddObserver(this, "EndOfLevel");
		NotificationCenter.DefaultCenter().AddObserver(this, "GameOver");

		int muteMusic_int = PlayerPrefs.GetInt("MuteMusic", 0);
		bool muteMusic = muteMusic_int != 1? false : true;

		if(!muteMusic){
			gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof (GameManager)) as GameManager;
			GameObject mainThemePrefab = null; 
			mainThemePrefab = Resources.Load("Audio/MainThemeAudioSource") as GameObject; 
			int currentLevel = gameManager.currentLevelIndex;
			// Instantiate names copies prefab name + "(Clone)", so this finds one created in an
			// earlier scene.
			string gameObjectName = mainThemePrefab.name + "(Clone)";
			mainThemeClone = GameObject.Find(gameObjectName); 

			// On levels 11 and 21 an existing copy is replaced with a new one.
			if(currentLevel == 11 || currentLevel == 21){
				if(mainThemeClone){ 
					Destroy(mainThemeClone);
					mainThemeClone = Instantiate(mainThemePrefab, Vector3.zero, Quaternion.identity) as GameObject;
				}
			}
			if(!mainThemeClone && currentLevel != 0){
				// The new instance is not stored here; the lookup at 646 picks it up.
				Instantiate (mainThemePrefab, Vector3.zero, Quaternion.identity);
			}

			if(currentLevel == 0 && mainThemeClone)
				Destroy(mainThemeClone);

			if(!mainThemeClone)
				mainThemeClone = GameObject.Find(gameObjectName); 
			
			// Resets to full volume, because EndOfLevel or GameOver may have lowered it before
			// this scene loaded.
			if(mainThemeClone) 
				mainThemeClone.audio.volume = mainThemeVolume;
		}
	}
	
	IEnumerator EndOfLevel ()
	{
		// Waits 1 s, then drops the theme to 0.05.
		yield return new WaitForSeconds(1);

		if(mainThemeClone)
			mainThemeClone.audio.volume = 0.05f;
	}
	
	IEnumerator GameOver ()
	{
		// Waits 0.1 s, then drops the theme to 0.2.
		yield return new WaitForSeconds(0.1f);

		if(mainThemeClone)
			mainThemeClone.audio.volume = 0.2f;
		
	}
}
