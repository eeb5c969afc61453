/*
 * Tracks a level's lives, collectibles and action counters, and adds them to running totals kept
 * in PlayerPrefs. Awake subscribes to named notifications whose names match the handler methods
 * below, spawns the character and achievement manager at the tagged spawn point, and loads the
 * saved totals. Collectibles move from collected* into totalCollected* at checkpoints and at level
 * end, and are cleared on death or game over. Level end saves both the active counters and the
 * passive totals. Restart and main menu save only the active counters, and only if the level has
 * not ended, so a finished level is not added twice.
 */
using System;
using UnityEngine;

[Serializable]
public class GameManager : MonoBehaviour
{
	public int currentLevelIndex;
	
	public GameObject character;
	public GameObject achievementManager;
	
	public bool allowToStop;
	public bool allowToDoubleJump;
	public bool allowToLeanDown;
	public bool allowToHover;
	public bool allowToSlidingOnTheWall;
	public bool allowToSuperLeanDown;
	
	private Transform spawnPoint;
	
	private bool endOfLevel;
	
	/// <summary>
	/// Starting lives, restored by ResetCharacter once spiritCount reaches zero.
	/// </summary>
	private int defaultSpiritCount = 3;
	
	public int completeWithoutStepCount;
	
	public int spiritCount;
	public int collectedSoulShard;
	public int collectedMedallion;
	
	public int totalCollectedSoulShard;
	public int totalCollectedMedallion;
	
	public float timeSinceLevelStart;
	public float timeSinceLevelStartRewind;
	
	public int totalStarCount;
	
	public int reachFinish;
	public int stopCount;
	public int doubleJumpCount;
	public int dontStopTillFinish;
	public int brokenObjects;
	public int activatedTriggers;
	public int hasThreeLifeCount;
	public float glideTime;
	public int hitWoodenHammerCount;

	public int savedStopCount;
	public int savedBluestoneCount;
	public int savedMedallionCount;
	public int savedDoubleJumpCount;
	public int savedActivatedTriggers;
	public int savedBrokenObjects;
	public int savedCompleteWithoutStepCount;
	public int savedHasTreeLifeCount;
	public float savedGlideTime;
	public int savedHitWoodenHammerCount;
	
	public virtual void Awake()
	{	
		NotificationCenter.DefaultCenter().AddObserver(this,"CharacterIsDeath");
		NotificationCenter.DefaultCenter().AddObserver(this,"CharacterFallAndDeath");
		NotificationCenter.DefaultCenter().AddObserver(this,"ResetCharacter");
		NotificationCenter.DefaultCenter().AddObserver(this,"CheckPointReached");
		NotificationCenter.DefaultCenter().AddObserver(this,"GameOver");
		NotificationCenter.DefaultCenter().AddObserver(this,"RestartLevel");
		NotificationCenter.DefaultCenter().AddObserver(this,"LoadMainMenu");
		
		
		spiritCount = defaultSpiritCount;		
		// The spawn point must be found before InstantiateGO runs, because InstantiateGO reads its
		// position.
		spawnPoint = GameObject.FindGameObjectWithTag("spawnPoint").transform;
		InstantiateGO(character);
		NotificationCenter.DefaultCenter().AddObserver(this,"EndOfLevel");
		InstantiateGO(achievementManager);
		
		//total star count
		totalStarCount = PlayerPrefs.GetInt("TotalStarCount",0);
		
		savedStopCount = PlayerPrefs.GetInt("StopCount",0);
		savedBluestoneCount = PlayerPrefs.GetInt("TotalBluestoneCount",0);
		savedMedallionCount = PlayerPrefs.GetInt("TotalMedallionCount",0);
		savedDoubleJumpCount = PlayerPrefs.GetInt("DoubleJumpCount",0);
		savedActivatedTriggers = PlayerPrefs.GetInt("ActivatedPlatformsCount",0);
		savedBrokenObjects = PlayerPrefs.GetInt("BrokenStoneBlocksCount",0);
		savedCompleteWithoutStepCount = PlayerPrefs.GetInt("ReachWithoutStepCount",0);
		savedHasTreeLifeCount = PlayerPrefs.GetInt("HasThreeLifeCount",0);
		// The value is stored as an int, so whole seconds are loaded into the float.
		savedGlideTime = PlayerPrefs.GetInt("GlideTime",0);
		savedHitWoodenHammerCount = PlayerPrefs.GetInt("HitWoodenHammerCount",0);
	}
	
	public virtual void Start()
	{
		// Per-level counters start at zero each scene; the saved* totals loaded in Awake keep the
		// history.
		collectedSoulShard = 0;
		collectedMedallion = 0;		
		totalCollectedSoulShard = 0;
		totalCollectedMedallion = 0;	
		
		reachFinish = 0;
		stopCount = 0;
		dontStopTillFinish = 0;
		brokenObjects = 0;
		activatedTriggers = 0;
	}
	
	public virtual void InstantiateGO (GameObject prefab)
	{
		Instantiate(prefab,spawnPoint.position,Quaternion.identity);
	}
	
	public virtual void CharacterIsDeath()
	{
		// With the default of 3, deaths take the count 3→2→1→0, and GameOver is posted only on the
		// death that makes it exactly zero.
		spiritCount -= 1;
		collectedSoulShard=0;
		collectedMedallion=0;
		
		if(spiritCount == 0)
			NotificationCenter.DefaultCenter().PostNotification(this,"GameOver");
	}
	
	public virtual void CharacterFallAndDeath()
	{
		CharacterIsDeath();
	}
	
	public virtual void ResetCharacter()
	{
		//when character spirit count is zero reset sprit count to default count int time
		if(spiritCount ==0)
			spiritCount = defaultSpiritCount;
	}
	
	public virtual void CheckPointReached()
	{
		// Banks the shards and medallions collected since the last checkpoint, so a later death
		// clears only what was picked up after this point; for example, 4 shards banked here
		// survive a death that follows.
		totalCollectedSoulShard += collectedSoulShard;
		totalCollectedMedallion += collectedMedallion;
		collectedSoulShard=0;
		collectedMedallion=0;
	}
	
	public virtual void GameOver()
	{
		totalCollectedSoulShard = 0;
		totalCollectedMedallion = 0;
		collectedSoulShard=0;
		collectedMedallion=0;
	}
	
	//Add bluestone count
	public virtual void AddCount ()
	{
		// The shard stays unbanked until CheckPointReached or EndOfLevel moves it into
		// totalCollectedSoulShard, and CharacterIsDeath discards it before then.
		collectedSoulShard++;
	}	
	
	public virtual void AddMedallionCount ()
	{
		collectedMedallion++;
	}	
	
	public virtual void EndOfLevel()
	{		
		// Counts a level finished without losing a life, measured against the default of 3 lives.
		if(spiritCount == 3)
		{
			hasThreeLifeCount += 1;
		}
		
		// This flag stops RestartLevel and LoadMainMenu from saving the active counters again
		// after this save.
		endOfLevel = true;
		totalCollectedSoulShard += collectedSoulShard;
		totalCollectedMedallion += collectedMedallion;
		reachFinish = 1;
		
		collectedSoulShard = 0;
		collectedMedallion = 0;
		
		// Marks a finish with no stops at all this level.
		if(stopCount == 0)
			dontStopTillFinish = 1;
		
		SaveActiveVariables();
		SavePassiveVariables();
		
	}
	
	public virtual void RestartLevel()
	{
		if(!endOfLevel)
			SaveActiveVariables();
	}
	
	public virtual void LoadMainMenu()
	{
		if(!endOfLevel)
			SaveActiveVariables();
	}
	
	public virtual void SaveActiveVariables()
	{
		// Adds this session's counters to the loaded totals, so each call must follow a fresh
		// load. A second call in the same scene would add the same counters again.
		savedStopCount += stopCount;
		savedDoubleJumpCount += doubleJumpCount;
		savedActivatedTriggers += activatedTriggers;
		savedBrokenObjects += brokenObjects;
		savedCompleteWithoutStepCount += completeWithoutStepCount;
		savedGlideTime += glideTime;
		savedHitWoodenHammerCount += hitWoodenHammerCount;
		
		PlayerPrefs.SetInt("StopCount",savedStopCount);
		PlayerPrefs.SetInt("DoubleJumpCount",savedDoubleJumpCount);		
		PlayerPrefs.SetInt("ActivatedPlatformsCount",savedActivatedTriggers);
		PlayerPrefs.SetInt("BrokenStoneBlocksCount",savedBrokenObjects);		
		PlayerPrefs.SetInt("ReachWithoutStepCount",savedCompleteWithoutStepCount);
		// Glide time is truncated to whole seconds when written; for example, 12.7 is stored as
		// 12.
		PlayerPrefs.SetInt("GlideTime", (int)savedGlideTime);
		PlayerPrefs.SetInt("HitWoodenHammerCount",savedHitWoodenHammerCount);
		
	}
	
	public virtual void SavePassiveVariables()
	{
		// Soul shards are written under the TotalBluestoneCount key.
		savedBluestoneCount += totalCollectedSoulShard;
		savedMedallionCount += totalCollectedMedallion;
		savedHasTreeLifeCount += hasThreeLifeCount;
		
		PlayerPrefs.SetInt("TotalBluestoneCount",savedBluestoneCount);
		PlayerPrefs.SetInt("TotalMedallionCount",savedMedallionCount);
		PlayerPrefs.SetInt("HasThreeLifeCount",savedHasTreeLifeCount);
	}
}
