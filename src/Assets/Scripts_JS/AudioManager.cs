/*
 * Spawns one instance of each sound-effect prefab for a level and plays them by index unless the
 * saved mute setting is on. When muted, nothing is spawned and every method returns without
 * touching the sources.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AudioManager : MonoBehaviour
{
	public GameObject[] soundFX;
	/// <summary>
	/// Must already hold at least soundFX.Length slots, since Awake assigns into it by the same
	/// index as soundFX.
	/// </summary>
	public AudioSource[] soundFXSource;
	public bool muteSound;

	public virtual void Awake()
	{
		muteSound = PlayerPrefs.GetInt("MuteSoundFX", 0) != 0;
		if (!muteSound)
		{
			for (int j = 0; j < soundFX.Length; j++)
			{
				GameObject soundObject = Instantiate(soundFX[j], Vector3.zero, Quaternion.identity) as GameObject;
				soundObject.name = soundFX[j].name;
				soundFXSource[j] = (AudioSource)soundObject.GetComponent(typeof(AudioSource));
				soundFXSource[j].mute = muteSound;
			}
		}
	}

	public virtual IEnumerator PlaySound(int numOfSound)
	{
		if (!muteSound)
		{
			soundFXSource[numOfSound].PlayOneShot(soundFXSource[numOfSound].clip);
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}

	public virtual void RandomPitchRate(int numOfSound, float minPitch, float maxPitch)
	{
		if (!muteSound)
		{
			soundFXSource[numOfSound].pitch = UnityEngine.Random.Range(minPitch, maxPitch);
		}
	}

	public virtual void IncreasePitchRate(int numOfSound, float rate)
	{
		if (!muteSound)
		{
			// A rate of exactly 1 resets the pitch to 1; any other value is added, so 0.1 applied
			// twice raises 1 to 1.2.
			if (rate != 1f)
			{
				soundFXSource[numOfSound].pitch = soundFXSource[numOfSound].pitch + rate;
			}
			else
			{
				soundFXSource[numOfSound].pitch = rate;
			}
		}
	}

	public virtual void Main()
	{
	}
}
