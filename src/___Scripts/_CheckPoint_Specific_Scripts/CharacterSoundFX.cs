/*
 * Plays footstep sound 8 through the AudioManager found on _AudioManager, but only when that
 * object exists and the parent's CharacterController is grounded.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterSoundFX : MonoBehaviour
{
	private AudioManager audioManager;

	private CharacterController characterController;

	public virtual void Awake()
	{
		if (GameObject.Find("_AudioManager"))
		{
			audioManager = (AudioManager)GameObject.Find("_AudioManager").GetComponent(typeof(AudioManager));
		}
	}

	public virtual void Start()
	{
		characterController = (CharacterController)gameObject.transform.parent.GetComponent(typeof(CharacterController));
	}

	public virtual void FootStepSound()
	{
		if (audioManager)
		{
			if (characterController.isGrounded)
			{
				StartCoroutine(audioManager.PlaySound(8));
			}
			// The pitch of sound 8 is randomised between 0.8 and 1.1 on every call, grounded or
			// not.
			audioManager.RandomPitchRate(8, 0.8f, 1.1f);
		}
	}

	public virtual void Main()
	{
	}
}
