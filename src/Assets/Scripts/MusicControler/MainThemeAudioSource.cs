/*
 * Persists across scenes and, at Awake, loads and plays the theme clip for the current world,
 * chosen from GameManager's level index.
 */
using UnityEngine;

[System.Serializable]
public class MainThemeAudioSource : MonoBehaviour {
		
	private GameManager gameManager; 
	private AudioSource audioSource; 
	private AudioClip audioClip;

	void Awake (){
		DontDestroyOnLoad(gameObject);
		gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof (GameManager)) as GameManager;
		int currentLevel = gameManager.currentLevelIndex;

		audioSource = gameObject.GetComponent(typeof (AudioSource)) as AudioSource;
		
		// The ranges match the ambiance clips: up to 10, 11–20 and 21–30. Above 30, audioClip
		// keeps its prior value.
		if(currentLevel <= 10)
			audioClip = Resources.Load("Audio/AudioSource/theme_world_1") as AudioClip;
		else if(currentLevel >= 11 && currentLevel <= 20)
			audioClip = Resources.Load("Audio/AudioSource/theme_world_2") as AudioClip;
		else if(currentLevel >= 21 && currentLevel <= 30)
			audioClip = Resources.Load("Audio/AudioSource/theme_world_3") as AudioClip;

		audioSource.clip = audioClip;
		audioSource.Play();
	}
}
