/*
 * Turns a projectile into an explosion when it enters a trigger. It hides the core mesh, disables
 * its collider, removes the rigidbody, and swaps the main particles for a one-shot secondary
 * burst. A Player-tagged collider triggers the explosion after one frame, and isPlayerNearTrigger
 * zones are ignored. Any other collider triggers it after two frames unless it is on layer 2. When
 * sound effects are muted, the AudioSource is removed on wake.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class BulletBomb : MonoBehaviour {
	
	public ParticleSystem particleMain ;	
	public ParticleSystem particleSecondary ;	
	public GameObject coreObject ;
	private AudioSource audioSource ;
	private bool muteSound ;

	
	public void Awake(){
		// MuteSoundFX equal to 1 means muted. A missing key counts as unmuted.
		muteSound = (PlayerPrefs.GetInt("MuteSoundFX", 0) == 1) ? true : false;

		audioSource = gameObject.GetComponent(typeof(AudioSource)) as AudioSource;	
		if(muteSound) Destroy(audioSource) ;
		}
	
	public void Start(){
		// The secondary burst stays off until an explosion enables it and plays it.
		particleSecondary.enableEmission = false;
		}
	
	/// <summary>
	/// Unity runs an IEnumerator OnTriggerEnter as a coroutine, which is what lets each case wait a
	/// frame with yield return null.
	/// </summary>
	public IEnumerator OnTriggerEnter(Collider col){
		switch(col.tag){			
			case "Player":	// Explosion from distance
				yield return null ;		
				coreObject.renderer.enabled = false;
				gameObject.collider.enabled = false ;
				// Removing the rigidbody stops the projectile's physics motion, so the burst plays
				// where it hit.
				Destroy(gameObject.rigidbody);
				particleMain.loop = false;	// Do not loop
				particleMain.gravityModifier = 0;
				particleMain.enableEmission = false ;	// Remove Particles
				particleSecondary.loop = false;	// Do not loop
				particleSecondary.enableEmission = true ;	// Add Particles
				particleSecondary.Play();
				break ;
				
			case "isPlayerNearTrigger":	//	Ignore
				yield break;
															
			default:	// Explosion from contact
				yield return null ;		
				if(col.gameObject.layer != 2){	// Ignore Player-Layer, sometimes the spiders have 2 controller and the collider doesnt recognice dead
					yield return null ;		
					coreObject.renderer.enabled = false;
					gameObject.collider.enabled = false ;
					Destroy(gameObject.rigidbody);
					particleMain.loop = false;
					particleMain.gravityModifier = 0;
					particleMain.enableEmission = false ;
					particleSecondary.loop = false;
					particleSecondary.enableEmission = true ;
					particleSecondary.Play();
					}
				break;
			}
	}
}
