/*
 * A component that holds only the index of the current level.
 */
using System;
using UnityEngine;

[Serializable]
public class TheEndManager : MonoBehaviour
{
	
	public int currentLevelIndex;
}
