/*
 * Holds a level index for the main menu and has no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class GameManager_MainMenu : MonoBehaviour
{
	
	public int currentLevelIndex;
}
