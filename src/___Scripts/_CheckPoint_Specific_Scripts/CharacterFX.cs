/*
 * Controls the runner's dust and trail particles. Start creates both as children of this object,
 * tints the dust by level and starts with the trail off. Update then switches each emission on or
 * off every frame from RunnerController and CharacterController state.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterFX : MonoBehaviour
{
	public GameObject dustParticleObj;

	public GameObject trailParticleObj;

	private RunnerController runnerController;

	private CharacterController characterController;

	private ParticleSystem dustParticleFX;

	private ParticleSystem trailParticleFX;

	private GameManager gameManager;

	public virtual void Start()
	{
		runnerController = (RunnerController)gameObject.GetComponent(typeof(RunnerController));
		characterController = (CharacterController)gameObject.GetComponent(typeof(CharacterController));
		gameManager = (GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager));
		// The dust is placed half the controller height below the object's centre, raised by 0.2,
		// so it sits just above the bottom of the capsule.
		Vector3 dustOffset = new Vector3(0f, characterController.height / 2f - 0.2f, 0f);
		GameObject dustObject = UnityEngine.Object.Instantiate(dustParticleObj, transform.position - dustOffset, Quaternion.identity) as GameObject;
		dustObject.transform.parent = transform;
		dustParticleFX = (ParticleSystem)dustObject.GetComponent(typeof(ParticleSystem));
		int currentLevelIndex = gameManager.currentLevelIndex;
		// Levels up to 10 and from 21 get dust with 0.3 alpha, while levels 11 to 20 get 0.8. For
		// example, index 15 gives the denser dust.
		if (currentLevelIndex < 11)
		{
			dustParticleFX.startColor = new Color(1f, 1f, 1f, 0.3f);
		}
		else if (currentLevelIndex > 10 && currentLevelIndex < 21)
		{
			dustParticleFX.startColor = new Color(1f, 1f, 1f, 0.8f);
		}
		else if (currentLevelIndex > 20)
		{
			dustParticleFX.startColor = new Color(1f, 1f, 1f, 0.3f);
		}
		GameObject trailObject = UnityEngine.Object.Instantiate(trailParticleObj, transform.position, Quaternion.identity) as GameObject;
		trailObject.transform.parent = transform;
		trailParticleFX = (ParticleSystem)trailObject.transform.GetComponent(typeof(ParticleSystem));
		trailParticleFX.enableEmission = false;
	}

	public virtual void Update()
	{
		if (runnerController.characterMode == ModeState.DEFAULT)
		{
			// && binds tighter than ||. Dust therefore plays when moveVector.x is above 0.5 while
			// grounded and off the horizontal rope, or at any time on the wall. Both cases apply
			// only in DEFAULT mode.
			if (!(runnerController.moveVector.x <= 0.5f) && characterController.isGrounded && !runnerController.onTheHorizontalRope || runnerController.onTheWall)
			{
				dustParticleFX.enableEmission = true;
				if (!dustParticleFX.isPlaying)
				{
					dustParticleFX.Play();
				}
			}
			else
			{
				dustParticleFX.enableEmission = false;
			}
		}
		else
		{
			dustParticleFX.enableEmission = false;
		}
		// The trail shows only during isStillPlatformJumping and while the controller's speed is
		// above 30.
		if (runnerController.isStillPlatformJumping && !(characterController.velocity.magnitude <= 30))
		{
			trailParticleFX.enableEmission = true;
		}
		else
		{
			trailParticleFX.enableEmission = false;
		}
	}

	public virtual void Main()
	{
	}
}
