/*
 * When CharacterIsDeath is called, spawns the ghost effect one unit below this object and the
 * particle effect at its position, both with its rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterDeath : MonoBehaviour
{
	public GameObject ghostEffect;

	public GameObject particleEffect;

	public virtual void Awake()
	{
	}

	public virtual void CharacterIsDeath()
	{
		InstantiateFX();
	}

	public virtual void InstantiateFX()
	{
		UnityEngine.Object.Instantiate(ghostEffect, transform.position - new Vector3(0f, 1f, 0f), transform.rotation);
		UnityEngine.Object.Instantiate(particleEffect, transform.position, transform.rotation);
	}

	public virtual void Main()
	{
	}
}
