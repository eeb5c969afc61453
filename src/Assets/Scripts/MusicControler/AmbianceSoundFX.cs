/*
 * At Awake, plays a world ambiance clip on this object's AudioSource, but only when sound effects
 * are not muted and music is. In that case the object persists across scenes. The clip is chosen
 * by GameManager's level index.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AmbianceSoundFX : MonoBehaviour {
	
	void Awake ()
	{
		int muteSound_int = PlayerPrefs.GetInt("MuteSoundFX", 0);
		// Only a stored value of exactly 1 counts as muted.
		bool muteSound = muteSound_int != 1? false : true;
		int muteMusic_int = PlayerPrefs.GetInt("MuteMusic", 0);
		bool muteMusic = muteMusic_int != 1? false : true;

		if(!(muteSound)){
			if(muteMusic){
				DontDestroyOnLoad(gameObject);
				GameManager gameManager = null;
				AudioSource audioSource = null;
				AudioClip audioClip = null;
				gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof (GameManager)) as GameManager;
				int currentLevel = gameManager.currentLevelIndex;
				audioSource = gameObject.GetComponent(typeof (AudioSource)) as AudioSource;
				// Levels up to 10 use world 1, 11–20 world 2 and 21–30 world 3. Levels above 30
				// match no branch, so audioClip stays null.
				if(currentLevel <= 10)
					audioClip = Resources.Load("Audio/AudioSource/ambiance_World_1") as AudioClip;
				else if(currentLevel >= 11 && currentLevel <= 20)
					audioClip = Resources.Load("Audio/AudioSource/ambiance_World_2") as AudioClip;
				else if(currentLevel >= 21 && currentLevel <= 30)
					audioClip = Resources.Load("Audio/AudioSource/ambiance_World_3") as AudioClip;
				audioSource.clip = audioClip;
				audioSource.Play();
			}
		}
	}
}
