/*
 * Plays this object's AudioSource while DistanceCheck reports the player nearby and stops it when
 * the player leaves. When sound effects are muted, the AudioSource is destroyed and Update does
 * nothing.
 */
using UnityEngine;

[System.Serializable]
public class Play3DSound : MonoBehaviour {
	
	private AudioSource audioSource;
	private DistanceCheck distanceCheck;
	private bool isNear;
	private bool isPlayingSound;
	private bool muteSound;

	void Awake () {

		// Any nonzero value mutes here, unlike the exact-1 test elsewhere.
		muteSound = PlayerPrefs.GetInt("MuteSoundFX", 0) == 0? false : true;

		distanceCheck = gameObject.GetComponent(typeof(DistanceCheck)) as DistanceCheck;
		audioSource = gameObject.GetComponent(typeof (AudioSource)) as AudioSource;

		if(muteSound)
			Destroy(audioSource);
	}
	
	// Update is called once per frame
	void Update () {
		if(!muteSound){
			isNear = distanceCheck.playerIsNear;

			if(isNear){ 
				// isPlayingSound makes Play fire once on entering range instead of restarting
				// every frame.
				if(!isPlayingSound){
					audioSource.Play();
					isPlayingSound = true;
				}
			}else{
				isPlayingSound = false;
				audioSource.Stop();
			}
		}
	}
}
