/*
 * Tracks achievements for a level scene, keeping one in-memory flag per achievement mirrored to a
 * PlayerPrefs key whose mere presence means unlocked. Awake loads every flag and starts polling
 * CheckGameManager once a second, which compares the GameManager's live plus saved counters
 * against thresholds. The end-of-level, restart and main-menu handlers stop that polling;
 * EndOfLevel then checks world completion, stars, bluestones, medallions and no-death criteria,
 * spread over several frames. Each unlock method writes its key only while its flag is still
 * false.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AchievementManager : MonoBehaviour
{
	/// <summary>
	/// Found by the "gameManager" tag in Awake; every counter the checks read comes from it, and
	/// Awake throws if no object carries that tag.
	/// </summary>
	private GameManager gameManager;
	/// <summary>
	/// Each flag caches whether its PlayerPrefs key exists; Awake sets it, and only its matching
	/// unlock method flips it to true.
	/// </summary>
	private bool completeWorld_1;
	private bool completeWorld_2;
	private bool completeWorld_3;
	private bool unlockABonusLevel;
	private bool get_3_StarsInLevel_10;
	private bool get_3_StarsInLevel_20;
	private bool get_3_StarsInLevel_30;
	private bool halt_100_Times;
	private bool collect_200_Bluestones;
	private bool collect_500_Bluestones;
	private bool collect_1000_Bluestones;
	private bool collect_30_Medallion;
	private bool collect_60_Medallion;
	private bool collect_90_Medallion;
	private bool doubleJump_100_Times;
	private bool break_50_StoneBlocks;
	private bool activate_25_Platforms;
	private bool completeWithoutStepRedLine;
	private bool complete_5_LevelWithoutDying;
	private bool glide_40_seconds;
	private bool hit_10_TimesToWoodenHammer;

	public virtual void Awake()
	{
		// Registers for the three notification names that match the handler methods below; each
		// handler stops the polling started at the end of Awake.
		NotificationCenter.DefaultCenter().AddObserver(this, "EndOfLevel");
		NotificationCenter.DefaultCenter().AddObserver(this, "RestartLevel");
		NotificationCenter.DefaultCenter().AddObserver(this, "LoadMainMenu");
		gameManager = (GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager));
		// HasKey, not the stored value, decides each flag: the unlock methods write 1, but any
		// existing key counts as unlocked.
		completeWorld_1 = PlayerPrefs.HasKey("CompleteWorld_1");
		completeWorld_2 = PlayerPrefs.HasKey("CompleteWorld_2");
		completeWorld_3 = PlayerPrefs.HasKey("CompleteWorld_3");
		unlockABonusLevel = PlayerPrefs.HasKey("UnlockABonusLevel");
		get_3_StarsInLevel_10 = PlayerPrefs.HasKey("Get_3_StarsInLevel_10");
		get_3_StarsInLevel_20 = PlayerPrefs.HasKey("Get_3_StarsInLevel_20");
		get_3_StarsInLevel_30 = PlayerPrefs.HasKey("Get_3_StarsInLevel_30");
		halt_100_Times = PlayerPrefs.HasKey("Halt_100_Times");
		collect_200_Bluestones = PlayerPrefs.HasKey("Collect_200_Bluestones");
		collect_500_Bluestones = PlayerPrefs.HasKey("Collect_500_Bluestones");
		collect_1000_Bluestones = PlayerPrefs.HasKey("Collect_1000_Bluestones");
		collect_30_Medallion = PlayerPrefs.HasKey("Collect_30_Medallion");
		collect_60_Medallion = PlayerPrefs.HasKey("Collect_60_Medallion");
		collect_90_Medallion = PlayerPrefs.HasKey("Collect_90_Medallion");
		doubleJump_100_Times = PlayerPrefs.HasKey("DoubleJump_100_Times");
		activate_25_Platforms = PlayerPrefs.HasKey("Activate_25_Platforms");
		break_50_StoneBlocks = PlayerPrefs.HasKey("Break_50_StoneBlocks");
		completeWithoutStepRedLine = PlayerPrefs.HasKey("CompleteWithoutStepRedLine");
		complete_5_LevelWithoutDying = PlayerPrefs.HasKey("Complete_5_LevelWithoutDying");
		glide_40_seconds = PlayerPrefs.HasKey("Glide_40_seconds");
		hit_10_TimesToWoodenHammer = PlayerPrefs.HasKey("Hit_10_TimesToWoodenHammer");
		// Polls CheckGameManager by name after 0.1 s and then every second, until a handler calls
		// CancelInvoke with the same name.
		InvokeRepeating("CheckGameManager", 0.1f, 1f);
	}

	public virtual void CheckGameManager()
	{
		// Each check adds the current run's counter to the saved total, e.g. 30 stops now plus 70
		// saved reaches 100. The unlock methods return early once unlocked, so a condition that
		// stays met costs nothing on later polls.
		if (gameManager.stopCount + gameManager.savedStopCount >= 100)
		{
			Halt_100_Times();
		}
		if (gameManager.doubleJumpCount + gameManager.savedDoubleJumpCount >= 100)
		{
			DoubleJump_100_Times();
		}
		if (gameManager.savedActivatedTriggers + gameManager.activatedTriggers >= 25)
		{
			Activate_25_Platforms();
		}
		if (gameManager.brokenObjects + gameManager.savedBrokenObjects >= 50)
		{
			Break_50_StoneBlocks();
		}
		// Written as a negated less-than: 25.5 plus 14.5 seconds gives 40, which is not below 40,
		// so the glide achievement unlocks.
		if (!(gameManager.glideTime + gameManager.savedGlideTime < 40f))
		{
			Glide_40_seconds();
		}
		if (gameManager.hitWoodenHammerCount + gameManager.savedHitWoodenHammerCount >= 10)
		{
			Hit_10_TimesToWoodenHammer();
		}
	}

	public virtual IEnumerator EndOfLevel()
	{
		// Stops the per-second polling before the end-of-level checks; nothing here restarts it.
		CancelInvoke("CheckGameManager");
		// When run as a coroutine, each yield return null defers the next group of checks by one
		// frame.
		yield return null;
		// Level indexes 9, 19 and 29 mark the three world completions; any other index skips all
		// three.
		if (gameManager.currentLevelIndex == 9)
		{
			CompleteWorld_1();
		}
		else if (gameManager.currentLevelIndex == 19)
		{
			CompleteWorld_2();
		}
		else if (gameManager.currentLevelIndex == 29)
		{
			CompleteWorld_3();
		}
		// Reads the saved star total, defaulting to 0 when the key is absent; 25 or more unlocks
		// the bonus-level achievement.
		int totalStarCount = PlayerPrefs.GetInt("TotalStarCount", 0);
		if (totalStarCount >= 25)
		{
			UnlockABonusLevel();
		}
		yield return null;
		// Only the level at index 10, 20 or 30 is tested, and only if CheckStarSave finds all
		// three star keys for that same number.
		if (gameManager.currentLevelIndex == 10 && CheckStarSave(10))
		{
			Get_3_StarsInLevel_10();
		}
		else if (gameManager.currentLevelIndex == 20 && CheckStarSave(20))
		{
			Get_3_StarsInLevel_20();
		}
		else if (gameManager.currentLevelIndex == 30 && CheckStarSave(30))
		{
			Get_3_StarsInLevel_30();
		}
		yield return null;
		// Independent ifs on the saved total only: a saved count of 600 unlocks the 200 and 500
		// achievements in one pass but not 1000.
		if (gameManager.savedBluestoneCount >= 200)
		{
			Collect_200_Bluestones();
		}
		if (gameManager.savedBluestoneCount >= 500)
		{
			Collect_500_Bluestones();
		}
		if (gameManager.savedBluestoneCount >= 1000)
		{
			Collect_1000_Bluestones();
		}
		yield return null;
		// Same cumulative pattern: a saved count of 90 or more unlocks all three medallion tiers
		// at once.
		if (gameManager.savedMedallionCount >= 30)
		{
			Collect_30_Medallion();
		}
		if (gameManager.savedMedallionCount >= 60)
		{
			Collect_60_Medallion();
		}
		if (gameManager.savedMedallionCount >= 90)
		{
			Collect_90_Medallion();
		}
		yield return null;
		if (gameManager.savedCompleteWithoutStepCount >= 5)
		{
			CompleteWithoutStepRedLine();
		}
		yield return null;
		if (gameManager.savedHasTreeLifeCount >= 5)
		{
			Complete_5_LevelWithoutDying();
		}
	}

	/// <summary>
	/// Restarting or loading the menu only stops polling; no achievement checks run on these paths.
	/// </summary>
	public virtual void RestartLevel()
	{
		CancelInvoke("CheckGameManager");
	}

	public virtual void LoadMainMenu()
	{
		CancelInvoke("CheckGameManager");
	}

	/// <summary>
	/// Builds the key prefix from the number, e.g. 20 gives "Level_20", then requires
	/// "Level_20_Star_1", "_Star_2" and "_Star_3" to exist; one missing key returns false. The
	/// values stored under those keys are ignored.
	/// </summary>
	public virtual bool CheckStarSave(int levelNumber)
	{
		bool allStars;
		string levelStringNumber = RuntimeServices.op_Addition("Level_", levelNumber.ToString());
		bool hasStar1 = PlayerPrefs.HasKey(RuntimeServices.op_Addition(levelStringNumber, "_Star_1"));
		bool hasStar2 = PlayerPrefs.HasKey(RuntimeServices.op_Addition(levelStringNumber, "_Star_2"));
		bool hasStar3 = PlayerPrefs.HasKey(RuntimeServices.op_Addition(levelStringNumber, "_Star_3"));
		allStars = hasStar1 && hasStar2 && hasStar3;
		return allStars;
	}

	public virtual void CompleteWorld_1()
	{
		// The cached flag guards the write, so the key is written at most once per loaded flag;
		// every unlock method below follows this pattern with its own field and key.
		if (!completeWorld_1)
		{
			completeWorld_1 = true;
			// Writing 1 creates the key that Awake's HasKey check reads on the next load.
			PlayerPrefs.SetInt("CompleteWorld_1", 1);
		}
	}

	public virtual void CompleteWorld_2()
	{
		if (!completeWorld_2)
		{
			completeWorld_2 = true;
			PlayerPrefs.SetInt("CompleteWorld_2", 1);
		}
	}

	public virtual void CompleteWorld_3()
	{
		if (!completeWorld_3)
		{
			completeWorld_3 = true;
			PlayerPrefs.SetInt("CompleteWorld_3", 1);
		}
	}

	public virtual void UnlockABonusLevel()
	{
		if (!unlockABonusLevel)
		{
			unlockABonusLevel = true;
			PlayerPrefs.SetInt("UnlockABonusLevel", 1);
		}
	}

	public virtual void Get_3_StarsInLevel_10()
	{
		if (!get_3_StarsInLevel_10)
		{
			get_3_StarsInLevel_10 = true;
			PlayerPrefs.SetInt("Get_3_StarsInLevel_10", 1);
		}
	}

	public virtual void Get_3_StarsInLevel_20()
	{
		if (!get_3_StarsInLevel_20)
		{
			get_3_StarsInLevel_20 = true;
			PlayerPrefs.SetInt("Get_3_StarsInLevel_20", 1);
		}
	}

	public virtual void Get_3_StarsInLevel_30()
	{
		if (!get_3_StarsInLevel_30)
		{
			get_3_StarsInLevel_30 = true;
			PlayerPrefs.SetInt("Get_3_StarsInLevel_30", 1);
		}
	}

	public virtual void Halt_100_Times()
	{
		if (!halt_100_Times)
		{
			halt_100_Times = true;
			PlayerPrefs.SetInt("Halt_100_Times", 1);
		}
	}

	public virtual void Collect_200_Bluestones()
	{
		if (!collect_200_Bluestones)
		{
			collect_200_Bluestones = true;
			PlayerPrefs.SetInt("Collect_200_Bluestones", 1);
		}
	}

	public virtual void Collect_500_Bluestones()
	{
		if (!collect_500_Bluestones)
		{
			collect_500_Bluestones = true;
			PlayerPrefs.SetInt("Collect_500_Bluestones", 1);
		}
	}

	public virtual void Collect_1000_Bluestones()
	{
		if (!collect_1000_Bluestones)
		{
			collect_1000_Bluestones = true;
			PlayerPrefs.SetInt("Collect_1000_Bluestones", 1);
		}
	}

	public virtual void Collect_30_Medallion()
	{
		if (!collect_30_Medallion)
		{
			collect_30_Medallion = true;
			PlayerPrefs.SetInt("Collect_30_Medallion", 1);
		}
	}

	public virtual void Collect_60_Medallion()
	{
		if (!collect_60_Medallion)
		{
			collect_60_Medallion = true;
			PlayerPrefs.SetInt("Collect_60_Medallion", 1);
		}
	}

	public virtual void Collect_90_Medallion()
	{
		if (!collect_90_Medallion)
		{
			collect_90_Medallion = true;
			PlayerPrefs.SetInt("Collect_90_Medallion", 1);
		}
	}

	public virtual void DoubleJump_100_Times()
	{
		if (!doubleJump_100_Times)
		{
			doubleJump_100_Times = true;
			PlayerPrefs.SetInt("DoubleJump_100_Times", 1);
		}
	}

	public virtual void Activate_25_Platforms()
	{
		if (!activate_25_Platforms)
		{
			activate_25_Platforms = true;
			PlayerPrefs.SetInt("Activate_25_Platforms", 1);
		}
	}

	public virtual void Break_50_StoneBlocks()
	{
		if (!break_50_StoneBlocks)
		{
			break_50_StoneBlocks = true;
			PlayerPrefs.SetInt("Break_50_StoneBlocks", 1);
		}
	}

	public virtual void CompleteWithoutStepRedLine()
	{
		if (!completeWithoutStepRedLine)
		{
			completeWithoutStepRedLine = true;
			PlayerPrefs.SetInt("CompleteWithoutStepRedLine", 1);
		}
	}

	public virtual void Complete_5_LevelWithoutDying()
	{
		if (!complete_5_LevelWithoutDying)
		{
			complete_5_LevelWithoutDying = true;
			PlayerPrefs.SetInt("Complete_5_LevelWithoutDying", 1);
		}
	}

	public virtual void Glide_40_seconds()
	{
		if (!glide_40_seconds)
		{
			glide_40_seconds = true;
			PlayerPrefs.SetInt("Glide_40_seconds", 1);
		}
	}

	public virtual void Hit_10_TimesToWoodenHammer()
	{
		if (!hit_10_TimesToWoodenHammer)
		{
			hit_10_TimesToWoodenHammer = true;
			PlayerPrefs.SetInt("Hit_10_TimesToWoodenHammer", 1);
		}
	}

	public virtual void Main()
	{
	}
}
