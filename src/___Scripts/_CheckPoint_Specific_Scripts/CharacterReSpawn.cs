/*
 * Tracks where and facing which way this character respawns. It listens for death, fall,
 * checkpoint and game over notifications. Two seconds after a death or fall it moves the character
 * to the spawn point, unless the game is over, and posts ResetCharacter with the stored direction.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CharacterReSpawn : MonoBehaviour
{
	private Transform startSpawnPoint;

	private Transform spawnPoint;

	private int spawnRotationDirection;

	private bool gameOver;

	public virtual void Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "CharacterIsDeath");
		NotificationCenter.DefaultCenter().AddObserver(this, "CharacterFallAndDeath");
		NotificationCenter.DefaultCenter().AddObserver(this, "CheckPointReached");
		NotificationCenter.DefaultCenter().AddObserver(this, "GameOver");
		spawnRotationDirection = 1;
	}

	public virtual void Start()
	{
		startSpawnPoint = GameObject.FindGameObjectWithTag("spawnPoint").transform;
		spawnPoint = startSpawnPoint;
		transform.position = startSpawnPoint.position;
	}

	public virtual IEnumerator CharacterIsDeath()
	{
		yield return new WaitForSeconds(2f);
		if (!gameOver)
		{
			Respawn();
		}
	}

	public virtual void CharacterFallAndDeath()
	{
		StartCoroutine(CharacterIsDeath());
	}

	/// <summary>
	/// The data is expected to be an array holding the checkpoint Transform first and the rotation
	/// direction as an int second. Each is coerced when it is not already that type.
	/// </summary>
	public virtual void CheckPointReached(Notification note)
	{
		UnityScript.Lang.Array array = new UnityScript.Lang.Array();
		object data = note.data;
		if (!(data is UnityScript.Lang.Array))
		{
			data = RuntimeServices.Coerce(data, typeof(UnityScript.Lang.Array));
		}
		array = (UnityScript.Lang.Array)data;
		object obj = array[0];
		if (!(obj is Transform))
		{
			obj = RuntimeServices.Coerce(obj, typeof(Transform));
		}
		spawnPoint = (Transform)obj;
		spawnRotationDirection = RuntimeServices.UnboxInt32(array[1]);
	}

	public virtual void Respawn()
	{
		UnityScript.Lang.Array array = new UnityScript.Lang.Array(new object[] { spawnRotationDirection, spawnRotationDirection });
		transform.position = spawnPoint.position;
		NotificationCenter.DefaultCenter().PostNotification(this, "ResetCharacter", array);
	}

	public virtual IEnumerator GameOver()
	{
		// After game over, the spawn resets to the start point with direction 1, and later deaths
		// no longer respawn because of the gameOver check.
		spawnPoint = startSpawnPoint;
		spawnRotationDirection = 1;
		gameOver = true;
		yield return new WaitForSeconds(2f);
	}

	public virtual void Main()
	{
	}
}
