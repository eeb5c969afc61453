/*
 * Waits two seconds as a coroutine, then loads the MainMenu scene asynchronously.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class LoadingManager : MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(2.0f);
		var async = Application.LoadLevelAsync("MainMenu");
		yield return async;
	}
}
