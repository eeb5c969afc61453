/*
 * Builds one level-select tile at Start from child anchor points. It picks number and border
 * prefabs by the level's range, reads unlock and star flags from PlayerPrefs, then instantiates
 * the border, an optional lock overlay, the number label and the earned stars as children of this
 * tile. StartLoadingLevel posts LoadNextLevel and loads the scene after a delay when the level is
 * playable, and it saves the menu's mute flags in every case. Level 1 counts as playable without
 * any saved key.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {

	public int levelNum;
	private Transform levelNumberPoint;
	private Transform borderPoint;
	private Transform star_1_Point;
	private Transform star_2_Point;
	private Transform star_3_Point;
	
	/// <summary>
	/// Numbers written onto the lock overlay of levels 10, 20 and 30 while those levels are still
	/// locked.
	/// </summary>
	private int level_10_unlockCount = 25;
	private int level_20_unlockCount = 50;
	private int level_30_unlockCount = 75;

	private GameObject border;
	private GameObject lockedBorder;
	private GameObject star;
	private GameObject levelNumber;
	
	/// <summary>
	/// Set in Start from the Level_NUnlock key; together with levelNum == 1 it decides whether the
	/// tile is highlighted and whether it can load.
	/// </summary>
	public bool hasLevelUnlocked;
	
	private AudioManagerMenu audioManager;
	
	void Start ()
	{
		// These named child objects must exist under this tile for Start to complete.
		levelNumberPoint = gameObject.transform.Find("LevelNumber").transform;
		star_1_Point = gameObject.transform.Find("star_1_Point").transform;
		star_2_Point = gameObject.transform.Find("star_2_Point").transform;
		star_3_Point = gameObject.transform.Find("star_3_Point").transform;
		borderPoint = gameObject.transform.Find("Border").transform;
		audioManager = (AudioManagerMenu)GameObject.Find("_AudioManager_Menu").GetComponent( typeof(AudioManagerMenu) );
		star = Resources.Load("Gui/LevelSelectStarObj") as GameObject;
		
		// Levels 1–9, 11–19 and 21–29 use their world's normal border, while 10, 20 and 30 share
		// the extra-level border and also load its locked variant.
		if( levelNum <= 9 )
		{
			levelNumber = Resources.Load("Gui/LevelNumber_World_1") as GameObject;
			border = Resources.Load("Gui/Border_World_1_Normal") as GameObject;
		}
		
		else if( levelNum == 10 )
		{
			levelNumber = Resources.Load("Gui/LevelNumber_World_1") as GameObject;
			border = Resources.Load("Gui/Border_ExtraLevel") as GameObject;
			lockedBorder = Resources.Load("Gui/Border_ExtraLevel_Locked") as GameObject;
		}
		
		else if( levelNum >=11 && levelNum <= 19 )
		{
			levelNumber = Resources.Load("Gui/LevelNumber_World_2") as GameObject;
			border = Resources.Load("Gui/Border_World_2_Normal") as GameObject;
		}
		
		else if( levelNum == 20 )
		{
			levelNumber = Resources.Load("Gui/LevelNumber_World_2") as GameObject;
			border = Resources.Load("Gui/Border_ExtraLevel") as GameObject;
			lockedBorder = Resources.Load("Gui/Border_ExtraLevel_Locked") as GameObject;
		}
		
		else if( levelNum >=21 && levelNum <= 29 )
		{
			levelNumber = Resources.Load("Gui/LevelNumber_World_3") as GameObject;
			border = Resources.Load("Gui/Border_World_3_Normal") as GameObject;
		}
		
		else if( levelNum == 30 )
		{
			levelNumber = Resources.Load("Gui/LevelNumber_World_3") as GameObject;
			border = Resources.Load("Gui/Border_ExtraLevel") as GameObject;
			lockedBorder = Resources.Load("Gui/Border_ExtraLevel_Locked") as GameObject;
		}
		
		
		
		
		hasLevelUnlocked = CheckLevelSave(levelNum);
		
		bool hasStar1 = CheckStarSave( levelNum,1);
		bool hasStar2 = CheckStarSave( levelNum,2);
		bool hasStar3 = CheckStarSave( levelNum,3);
		
		// Stars are counted, not matched to slots: if only star 3 is saved, starCount is 1 and
		// that star is drawn at star_1_Point.
		int starCount = 0;
		
		if( hasStar1 )
			starCount ++;
		if( hasStar2 )
			starCount ++;
		if( hasStar3 )
			starCount ++;


		
		
		UIButton borderButton=null;
		GameObject borderObj = null;
		borderObj = Instantiate(border, borderPoint.position, Quaternion.identity) as GameObject;
		borderObj.transform.parent = this.transform;
		borderButton =  (UIButton) borderObj.GetComponent(typeof(UIButton));
		
		
		// Only levels 10, 20 and 30 get the lock overlay, and only while their unlock key is
		// missing; it is placed at the same point as the border.
		if( ( levelNum == 10 && !CheckLevelSave(10) ) || ( levelNum == 20 && !CheckLevelSave(20) ) || ( levelNum == 30 && !CheckLevelSave(30) ))
		{
			GameObject lockedBordObj = null;
			
			lockedBordObj = Instantiate(lockedBorder, borderPoint.position, Quaternion.identity) as GameObject;
			lockedBordObj.transform.parent = this.transform;
			SpriteText unlockCounter = (SpriteText)lockedBordObj.transform.Find("LockedLevelNumber").gameObject.GetComponent(typeof(SpriteText));
			
			if( levelNum ==10 )
				unlockCounter.Text = level_10_unlockCount.ToString();
			else if( levelNum==20 )
				unlockCounter.Text = level_20_unlockCount.ToString();
			else if( levelNum ==30 )
				unlockCounter.Text = level_30_unlockCount.ToString();
		}
		
		
		
		
		SpriteText levelNo=null;
		GameObject levelNumberObj = null;
		levelNumberObj = Instantiate(levelNumber, levelNumberPoint.position, Quaternion.identity) as GameObject;
		levelNumberObj.transform.parent = this.transform;
		levelNo =  (SpriteText) levelNumberObj.GetComponent(typeof(SpriteText));
		levelNo.Text = levelNum.ToString();
		
		GameObject star1Obj;
		GameObject star2Obj;
		
		if( starCount == 1)
		{
			star1Obj = Instantiate ( star, star_1_Point.position,Quaternion.identity) as GameObject;
			star1Obj.transform.parent = this.transform;
		}
		if( starCount == 2 )
		{
			star1Obj = Instantiate ( star, star_1_Point.position,Quaternion.identity) as GameObject;
			star1Obj.transform.parent = this.transform;
			star2Obj = Instantiate ( star, star_2_Point.position,Quaternion.identity) as GameObject;
			star2Obj.transform.parent = this.transform;
		}
		if( starCount == 3 )
		{
			star1Obj = Instantiate ( star, star_1_Point.position,Quaternion.identity) as GameObject;
			star1Obj.transform.parent = this.transform;
			star2Obj = Instantiate ( star, star_2_Point.position,Quaternion.identity) as GameObject;
			star2Obj.transform.parent = this.transform;
			GameObject star3Obj = Instantiate ( star, star_3_Point.position,Quaternion.identity) as GameObject;
			star3Obj.transform.parent = this.transform;
		}
		
		// A white tint marks a playable tile; other tiles keep the colours of their prefabs.
		if( levelNum == 1 || hasLevelUnlocked)
		{
			borderButton.SetColor( Color.white);
			levelNo.SetColor( Color.white);
		}
		
	}
	
	
	/// <summary>
	/// Looks up the key "Level_" + number + "Unlock", e.g. Level_12Unlock, with no underscore
	/// before Unlock; only whether the key exists matters.
	/// </summary>
	public bool CheckLevelSave(int levelNumber)
	{
		string levelString = "Level_" + levelNumber.ToString();
		string unlockKey = levelString + "Unlock";
		return PlayerPrefs.HasKey(unlockKey);		
	}

	/// <summary>
	/// The key is "Level_" + number + "_Star_" + star, e.g. Level_12_Star_2; only whether the key
	/// exists counts.
	/// </summary>
	public bool CheckStarSave(int levelNumber, int starNumber)
	{
		string levelString = "Level_" + levelNumber.ToString();
		string starKey = levelString + "_Star_"+starNumber.ToString();
		return PlayerPrefs.HasKey(starKey);

	}

	public void StartLoadingLevel()
	{
		string levelName;
		
		// Uses the same playable test as the highlight in Start; pressing a locked tile loads
		// nothing but still saves the mute flags below.
		if( levelNum == 1 || hasLevelUnlocked )
		{
			levelName = "Level_" + levelNum.ToString();
			NotificationCenter.DefaultCenter().PostNotification(this, "LoadNextLevel");
			StartCoroutine( LoadLevel( levelName,1.0f ));
			
		}
		
		
		int tempSoundFXMute;
		int tempMusicMute;
		
		if( audioManager.muteSound )
			tempSoundFXMute =1;
		else
			tempSoundFXMute =0;
		
		if( audioManager.muteMusic )
			tempMusicMute =1;
		else
			tempMusicMute =0;
		
		// Mute states are stored as ints, 1 for muted and 0 otherwise.
		PlayerPrefs.SetInt("MuteSoundFX",tempSoundFXMute);
		PlayerPrefs.SetInt("MuteMusic",tempMusicMute);
	}

	
	IEnumerator LoadLevel(string levelName , float waitTime)
	{
		// Time scale is reset first because WaitForSeconds counts scaled time and would not elapse
		// while timeScale is 0.
		Time.timeScale = 1.0f;
		yield return new WaitForSeconds( waitTime );
		Application.LoadLevelAsync( levelName );
	
	}
	
	
}
