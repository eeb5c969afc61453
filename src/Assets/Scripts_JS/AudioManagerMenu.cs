/*
 * Spawns the menu's sound-effect and music objects and toggles their mute states, saving each
 * choice to PlayerPrefs. Unlike the level AudioManager, it spawns every source even when muted and
 * only sets mute on it, so a later toggle can unmute them.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioManagerMenu : MonoBehaviour
{
	public GameObject[] soundFX;
	public GameObject menuMusic;
	public AudioSource[] soundFXSource;
	public AudioSource menuMusicSource;
	public bool muteSound;
	public bool muteMusic;

	public virtual void Awake()
	{
		muteSound = PlayerPrefs.GetInt("MuteSoundFX", 0) != 0;
		muteMusic = PlayerPrefs.GetInt("MuteMusic", 0) != 0;
		for (int i = 0; i < soundFX.Length; i++)
		{
			GameObject soundObject = Instantiate(soundFX[i], Vector3.zero, Quaternion.identity) as GameObject;
			soundObject.name = soundFX[i].name;
			soundFXSource[i] = (AudioSource)soundObject.GetComponent(typeof(AudioSource));
			soundFXSource[i].mute = muteSound;
		}
		GameObject musicObject = Instantiate(menuMusic, Vector3.zero, Quaternion.identity) as GameObject;
		menuMusicSource = (AudioSource)musicObject.GetComponent(typeof(AudioSource));
		menuMusicSource.mute = muteMusic;
	}

	public virtual void MuteSoundFX()
	{
		muteSound = !muteSound;
		for (int i = 0; i < soundFXSource.Length; i++)
		{
			soundFXSource[i].mute = muteSound;
		}
		// Stores 1 when muted and 0 otherwise, matching the != 0 test Awake uses to read it back.
		int value = ((!muteSound) ? 0 : 1);
		PlayerPrefs.SetInt("MuteSoundFX", value);
	}

	public virtual void MuteMusic()
	{
		muteMusic = !muteMusic;
		menuMusicSource.mute = muteMusic;
		int value = ((!muteMusic) ? 0 : 1);
		PlayerPrefs.SetInt("MuteMusic", value);
	}

	public virtual void Main()
	{
	}
}
