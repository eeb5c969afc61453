/*
 * Builds the level-select grid of 30 buttons, five per row, with two rows for each of three
 * worlds. Awake finds the six panels and the menu camera by name. Six loops then each reset x to
 * -2.4 and step by 1.2, so levels 1–5 go on the upper row of world 1, levels 6–10 on its lower
 * row, and so on. For each button, InstantiateLevelObject places it relative to the camera's
 * height, names it, picks a click sound by unlock state, passes the level number to its
 * LevelManager and parents it to the panel.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class InstantiateLevelObj : MonoBehaviour
{
	
	public GameObject levelObj;
	
	
	
	private Transform world_1_First5_Panel;
	private Transform world_1_Second5_Panel;
	
	private Transform world_2_First5_Panel;
	private Transform world_2_Second5_Panel;
	
	
	private Transform world_3_First5_Panel;
	private Transform world_3_Second5_Panel;
	
	private LevelManager levelManager;
	
	private Transform mainMenuCamera;
	
	private float yOffsetFirstLine;
	private float yOffsetSecondLine;
	private float xOffset;
	private float zOffset;
	
	public InstantiateLevelObj()
	{
		// The upper row sits 0.628 above the camera's y. The lower row is passed as -0.838, so it
		// sits below the camera.
		yOffsetFirstLine = 0.628f;
		yOffsetSecondLine = 0.838f;
		// Five steps of 1.2 from -2.4 give x positions -2.4, -1.2, 0, 1.2 and 2.4, centred on
		// zero.
		xOffset = 1.2f;
		zOffset = - 72.0f;
	}
	
	public virtual void Awake()
	{
		world_1_First5_Panel = GameObject.Find("World_1_First5").transform;
		world_1_Second5_Panel = GameObject.Find("World_1_Second5").transform;
		
		
		world_2_First5_Panel = GameObject.Find("World_2_First5").transform;
		world_2_Second5_Panel = GameObject.Find("World_2_Second5").transform;
		
		
		world_3_First5_Panel = GameObject.Find("World_3_First5").transform;
		world_3_Second5_Panel = GameObject.Find("World_3_Second5").transform;
		
		mainMenuCamera = GameObject.Find("MainMenuCamera").transform;
		
		int lastLevelNumber = 30;
		float tempXOffset = (-2.4f);
		for(int i = 1; i < 6; i++)
		{
			if(i == 1)
			{
				tempXOffset = (-2.4f);
			}
			
			InstantiateLevelObject(tempXOffset,yOffsetFirstLine,i,world_1_First5_Panel);
			tempXOffset = tempXOffset + xOffset;
		}
		
		for(int i = 6; i < 11; i++)
		{
			if(i == 6)
			{
				tempXOffset = (-2.4f);
			}
			
			InstantiateLevelObject(tempXOffset,(-yOffsetSecondLine),
				i,world_1_Second5_Panel);
			
			tempXOffset = tempXOffset + xOffset;
		}
		
		
		for(int i = 11; i < 16; i++)
		{
			if(i == 11)
			{
				tempXOffset = (-2.4f);
			}
			
			InstantiateLevelObject(tempXOffset,yOffsetFirstLine,i,world_2_First5_Panel);
			tempXOffset = tempXOffset + xOffset;
		}
		
		for(int i = 16; i < 21; i++)
		{
			if(i == 16)
			{
				tempXOffset = (-2.4f);
			}
			
			InstantiateLevelObject(tempXOffset,(-yOffsetSecondLine),
				i,world_2_Second5_Panel);
			
			tempXOffset = tempXOffset + xOffset;
		}
		
		
		for(int i = 21; i < 26; i++)
		{
			if(i == 21)
			{
				tempXOffset = (-2.4f);
			}
			
			InstantiateLevelObject(tempXOffset,yOffsetFirstLine,i,world_3_First5_Panel);
			tempXOffset = tempXOffset + xOffset;
		}
		
		// The upper bound lastLevelNumber + 1 makes this last row run from 26 to 30 inclusive.
		for(int i = 26; i < lastLevelNumber + 1; i++)
		{
			if(i == 26)
			{
				tempXOffset = (-2.4f);
			}
			
			InstantiateLevelObject(tempXOffset,(-yOffsetSecondLine),
				i,world_3_Second5_Panel);
			
			tempXOffset = tempXOffset + xOffset;
		}
	}
	
	public virtual void InstantiateLevelObject(float xOffset, float yOffset, int levelNumber, Transform panelToParent)
	{
		// Builds the unlock key for the level, such as "Level_7Unlock"; a missing key reads as 0,
		// which means locked.
		string levelName = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level_",levelNumber),"Unlock");
		int isUnlocked = PlayerPrefs.GetInt(levelName,0);		
		// Only y follows the camera; x and z are absolute world values.
		float TempYOffset = mainMenuCamera.position.y + yOffset;
		
		GameObject thisLevelButton = Instantiate(levelObj,new Vector3(xOffset,TempYOffset,zOffset ),Quaternion.identity) as GameObject;

		thisLevelButton.name = RuntimeServices.op_Addition("Level_",levelNumber.ToString());	
		
		string buttonAudioName = null;
		// Level 1 always gets the normal click sound, even though it has no unlock key. Every
		// other level needs a nonzero key.
		if(isUnlocked == 0 && levelNumber != 1)
			buttonAudioName = "ButtonClickError";
		else 
			buttonAudioName = "ButtonClickNormal";

		// The scene must contain an object with this exact name that holds an AudioSource.
		thisLevelButton.GetComponent<UIButton>().soundOnClick = GameObject.Find(buttonAudioName).GetComponent<AudioSource>();
		
		
		levelManager = (LevelManager)thisLevelButton.GetComponent(typeof(LevelManager));
		
		levelManager.levelNum = levelNumber;
		
		// Parenting comes after positioning, and Unity keeps the world position when the parent is
		// set this way.
		thisLevelButton.transform.parent = panelToParent;

	}
}
