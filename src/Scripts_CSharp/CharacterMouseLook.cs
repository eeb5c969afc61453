/*
 * Turns this object to face targetTransform every frame, after the Update calls.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterMouseLook : MonoBehaviour
{
	public Transform targetTransform;

	public void LateUpdate ()
	{	
		gameObject.transform.LookAt(targetTransform);
	}
	
}
