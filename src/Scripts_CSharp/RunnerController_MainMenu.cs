/*
 * Keeps the characterMesh animation playing in the main menu, with the idle clip set to loop. The
 * AudioManager reference is filled only when an _AudioManager object exists.
 */
using UnityEngine;
using System;

[Serializable]
public class RunnerController_MainMenu : MonoBehaviour {

	// MANAGERS
	private Animation characterAnimation;
	private AudioManager audioManager ;	// Reference zum AudioManager

	public RunnerController_MainMenu(){
	}

	public void Awake(){
		if(GameObject.Find("_AudioManager"))	audioManager = GameObject.Find("_AudioManager").GetComponent(typeof(AudioManager)) as AudioManager;

		characterAnimation = GameObject.FindGameObjectWithTag("characterMesh").animation;		
	}
	
	public void Start(){
		characterAnimation["idle"].wrapMode = WrapMode.Loop;
	}
	
	public void Update(){
		// Play with no clip name plays the Animation component's default clip, and it is called
		// every frame.
		characterAnimation.Play();
	}
	
}
