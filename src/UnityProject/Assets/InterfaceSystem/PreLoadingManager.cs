/*
 * Loads the "Intro" scene as soon as Start runs.
 */
using Boo.Lang.Runtime;
using System;
using UnityScript.Lang;

[System.Serializable]
public class PreLoadingManager : UnityEngine.MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start ()
	{
		UnityEngine.Application.LoadLevel("Intro");
		yield break;
	}
	
	public virtual void Main ()
	{
		
	}
}
