/*
 * Drives the end-of-level results screen: it lays out three star missions, scores the run, counts
 * the score up on screen and saves progress to PlayerPrefs. Awake reads the saved best score and
 * saved stars for the current level, builds localized mission labels under each star point, and
 * seeds the star weights. When EndOfLevel runs, it computes and stores the final score, decides
 * which missions were met, reorders the star points by weight and saves unlocks and star
 * positions. CallScore later spawns the score panel and hands it to AnimateScoreText, after which
 * Update counts the number up and opens the button panels.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class ScoreManager : MonoBehaviour
{
	/// <summary>
	/// Each StarAchieve value, cast to int, is a mission index from 0 to 7 into missionArray and
	/// both text arrays.
	/// </summary>
	public StarAchieve star_1;
	public StarAchieve star_2;
	public StarAchieve star_3;
	public int star_1_Threshold;
	public int star_2_Threshold;
	public int star_3_Threshold;
	public SpriteText starMissionText;
	public UIPanel scoreTextPanel;
	private GameManager gameManager;
	private AudioManager audioManager;
	private ButtonPanelManager buttonPanelManager;
	private int finalScore;
	/// <summary>
	/// Per-mission results filled in EndOfLevel, in this order: time, blue stones, medallions,
	/// spirit count, reach finish, don't stop, broken objects, activated triggers.
	/// </summary>
	private int[] missionArray = new int[8];
	private string[] missionArrayTextPrimary = new string[8];
	private string[] missionArrayTextSecondary = new string[8];
	private int star_1_AssignedMission;
	private int star_2_AssignedMission;
	private int star_3_AssignedMission;
	private Transform star_1_Point;
	private Transform star_2_Point;
	private Transform star_3_Point;
	/// <summary>
	/// Values read from PlayerPrefs in Awake; 1 means the star was earned on an earlier run, and it
	/// stops the star from being counted or weighted twice.
	/// </summary>
	private int star_1_exist;
	private int star_2_exist;
	private int star_3_exist;
	private SpriteText star_1_missionText;
	private SpriteText star_2_missionText;
	private SpriteText star_3_missionText;
	private Vector3 star_1_missionTextPosition;
	private Vector3 star_2_missionTextPosition;
	private Vector3 star_3_missionTextPosition;
	private float offsetValue = 35;
	private Transform scoreTextPoint;
	/// <summary>
	/// Base weights of 3, 2 and 1 rank the stars in order. A star that is already earned, or newly
	/// earned, gains successWeight, and EndOfLevel swaps star positions by comparing these totals.
	/// </summary>
	private int star_1_Weight = 3;
	private int star_2_Weight = 2;
	private int star_3_Weight = 1;
	private int successWeight = 3;
	/// <summary>
	/// Best score saved before this run. It is read in Awake, before CalculateFinalScore may
	/// overwrite the key, so Update can compare against the old record.
	/// </summary>
	private int savedScore;
	private string language;
	private bool counterStart;
	private float elapsedCountTime;
	private float scoreAddRate;
	private int scoreToInt;
	private float animationTime;
	private SpriteText spriteText;
	/// <summary>
	/// Latches once the count finishes, so the button panel opens only one time.
	/// </summary>
	private bool canCallButtonPanel;
	private AudioSource counterSFX;

	public virtual void Awake()
	{
		// Registers this component for the "EndOfLevel" notification, which matches the EndOfLevel
		// coroutine below.
		NotificationCenter.DefaultCenter().AddObserver(this,"EndOfLevel");
		gameManager = (GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager));
		buttonPanelManager = (ButtonPanelManager)GameObject.FindGameObjectWithTag("buttonPanelManager").GetComponent(typeof(ButtonPanelManager));
		audioManager = (AudioManager)GameObject.Find("_AudioManager").GetComponent(typeof(AudioManager));
		scoreTextPoint = (Transform)GameObject.Find("ScoreTextPoint").GetComponent(typeof(Transform));
		star_1_Point = (Transform)GameObject.Find("Star_1_Point").GetComponent(typeof(Transform));
		star_2_Point = (Transform)GameObject.Find("Star_2_Point").GetComponent(typeof(Transform));
		star_3_Point = (Transform)GameObject.Find("Star_3_Point").GetComponent(typeof(Transform));
		// Each mission label sits 35 units below its star point.
		star_1_missionTextPosition = star_1_Point.position - new Vector3(0,offsetValue,0);
		star_2_missionTextPosition = star_2_Point.position - new Vector3(0,offsetValue,0);
		star_3_missionTextPosition = star_3_Point.position - new Vector3(0,offsetValue,0);
		star_1_missionText = (SpriteText)UnityEngine.Object.Instantiate(starMissionText,star_1_missionTextPosition,Quaternion.identity);
		star_2_missionText = (SpriteText)UnityEngine.Object.Instantiate(starMissionText,star_2_missionTextPosition,Quaternion.identity);
		star_3_missionText = (SpriteText)UnityEngine.Object.Instantiate(starMissionText,star_3_missionTextPosition,Quaternion.identity);
		// Parenting the labels to the star points makes them follow when EndOfLevel swaps the star
		// positions.
		star_1_missionText.gameObject.transform.parent = star_1_Point;
		star_2_missionText.gameObject.transform.parent = star_2_Point;
		star_3_missionText.gameObject.transform.parent = star_3_Point;
		// Defaults to "EN". DefineMissionText sets no label text for any value other than "EN" or
		// "TR".
		language = PlayerPrefs.GetString("Language","EN");
		DefineMissionText();
		// Key is "Level_<index>_FinalScore", the same key that CalculateFinalScore writes.
		string level = RuntimeServices.op_Addition("Level_",gameManager.currentLevelIndex.ToString());
		string lastFinalScore = RuntimeServices.op_Addition(level,"_FinalScore");
		savedScore = PlayerPrefs.GetInt(lastFinalScore,0);
		string star_1_getCondition = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level_",gameManager.currentLevelIndex),"_Star_1");
		string star_2_getCondition = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level_",gameManager.currentLevelIndex),"_Star_2");
		string star_3_getCondition = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level_",gameManager.currentLevelIndex),"_Star_3");
		// GetInt returns 0 for a key that is absent, so a star never earned stays at 0.
		star_1_exist = PlayerPrefs.GetInt(star_1_getCondition);
		star_2_exist = PlayerPrefs.GetInt(star_2_getCondition);
		star_3_exist = PlayerPrefs.GetInt(star_3_getCondition);
		// Previously earned stars start out heavier. For example, if only star 2 was saved, the
		// weights become 3, 5, 1.
		if(star_1_exist == 1)
		{
			star_1_Weight += successWeight;
		}
		if(star_2_exist == 1)
		{
			star_2_Weight += successWeight;
		}
		if(star_3_exist == 1)
		{
			star_3_Weight += successWeight;
		}
	}

	public virtual void Start()
	{
		// counterSFX is assigned only when sound is unmuted. Every later use of it is guarded by
		// the same muteSound check.
		if(!audioManager.muteSound)
		{
			counterSFX = audioManager.soundFXSource[7];
		}
	}

	public virtual void Update()
	{
		if(counterStart)
		{
			// The frame after the count reaches animationTime, this block runs once: it opens the
			// buttons, stops the counter sound, shows the new-record panel if the score beats the
			// old best, and ends counting.
			if(elapsedCountTime >= animationTime)
			{
				if(!canCallButtonPanel)
				{
					buttonPanelManager.CallButtonsPanel();
					canCallButtonPanel = true;
					if(!audioManager.muteSound && counterSFX.isPlaying)
					{
						counterSFX.Stop();
					}
					if(finalScore > savedScore)
					{
						buttonPanelManager.CallNewRecordPanel();
					}
					counterStart = false;
				}
			}
			else
			{
				// A left click skips the animation by jumping elapsed time to the end, so the full
				// score shows in the same frame.
				if(!Input.GetMouseButtonDown(0))
				{
					elapsedCountTime += Time.deltaTime;
					if(!audioManager.muteSound)
					{
						// The counter sound's pitch rises by 0.2 per second of counting.
						counterSFX.pitch += Time.deltaTime * 0.2f;
					}
				}
				else
				{
					elapsedCountTime = animationTime;
					spriteText.Text = finalScore.ToString();
				}
				// Linear count-up. With finalScore 5000 and animationTime 2, the rate is 2500 per
				// second, so 0.5 s shows 1250. Clamp keeps the value within 0..finalScore.
				scoreAddRate = finalScore / animationTime;
				scoreToInt = Mathf.FloorToInt(scoreAddRate * elapsedCountTime);
				spriteText.Text = Mathf.Clamp(scoreToInt,0,finalScore).ToString();
			}
		}
	}

	/// <summary>
	/// Fills the label arrays for the chosen language and starts one coroutine per star, indexed by
	/// that star's mission.
	/// </summary>
	public virtual void DefineMissionText()
	{
		if(language == "EN")
		{
			// English splits each label into a prefix (primary) and a suffix (secondary). The
			// threshold number or time goes between the two.
			missionArrayTextPrimary[0] = RuntimeServices.op_Addition("Beat Time", "\n");
			missionArrayTextPrimary[1] = "Collect ";
			missionArrayTextPrimary[2] = "Collect ";
			missionArrayTextPrimary[3] = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Don't Die", "\n"), "Till Finish");
			missionArrayTextPrimary[4] = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Reach", "\n"), "Finish");
			missionArrayTextPrimary[5] = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Don't Stop", "\n"), "Till Finish");
			missionArrayTextPrimary[6] = "Break ";
			missionArrayTextPrimary[7] = RuntimeServices.op_Addition("Activate ", "\n");

			missionArrayTextSecondary[0] = string.Empty;
			missionArrayTextSecondary[1] = RuntimeServices.op_Addition("\n", "BlueStones");
			missionArrayTextSecondary[2] = RuntimeServices.op_Addition("\n", "Medallion");
			missionArrayTextSecondary[3] = string.Empty;
			missionArrayTextSecondary[4] = string.Empty;
			missionArrayTextSecondary[5] = string.Empty;
			missionArrayTextSecondary[6] = RuntimeServices.op_Addition("\n", "Stone Blocks");
			missionArrayTextSecondary[7] = " Platforms";
			StartCoroutine(SetSpriteTextEN((int)star_1,star_1_missionText,missionArrayTextPrimary[(int)star_1],star_1_Threshold,missionArrayTextSecondary[(int)star_1]));
			StartCoroutine(SetSpriteTextEN((int)star_2,star_2_missionText,missionArrayTextPrimary[(int)star_2],star_2_Threshold,missionArrayTextSecondary[(int)star_2]));
			StartCoroutine(SetSpriteTextEN((int)star_3,star_3_missionText,missionArrayTextPrimary[(int)star_3],star_3_Threshold,missionArrayTextSecondary[(int)star_3]));
		}
		else
		{
			if(language == "TR")
			{
				// Turkish uses only the secondary array. The number or time comes first, and the
				// rest of the phrase follows it.
				missionArrayTextSecondary[0] = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("\n", "Bu Sürede"), "\n"), "Tamamla");
				missionArrayTextSecondary[1] = RuntimeServices.op_Addition(RuntimeServices.op_Addition(" Mavi Taş", "\n"), "Topla");
				missionArrayTextSecondary[2] = RuntimeServices.op_Addition(RuntimeServices.op_Addition(" Madalyon", "\n"), "Topla");
				missionArrayTextSecondary[3] = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Finale Kadar", "\n"), "Ölme");
				missionArrayTextSecondary[4] = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Finale", "\n"), "Ulaş");
				missionArrayTextSecondary[5] = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Finale Kadar", "\n"), "Durma");
				missionArrayTextSecondary[6] = RuntimeServices.op_Addition(RuntimeServices.op_Addition(" Taş Blok", "\n"), "Kır");
				missionArrayTextSecondary[7] = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(" Platform", "\n"), "Harekete"), "\n"), "Geçir");
				StartCoroutine(SetSpriteTextTR((int)star_1,star_1_missionText,star_1_Threshold,missionArrayTextSecondary[(int)star_1]));
				StartCoroutine(SetSpriteTextTR((int)star_2,star_2_missionText,star_2_Threshold,missionArrayTextSecondary[(int)star_2]));
				StartCoroutine(SetSpriteTextTR((int)star_3,star_3_missionText,star_3_Threshold,missionArrayTextSecondary[(int)star_3]));
			}
		}
	}

	/// <summary>
	/// Waits one frame and then writes the label. Missions 1, 2, 6 and 7 show prefix + threshold +
	/// suffix; mission 0 shows a time; all others show only the prefix.
	/// </summary>
	public virtual IEnumerator SetSpriteTextEN(int currentMission,SpriteText currentStarText,string textPrimary,int thresholdValue,string textSecondary)
	{
		yield return null;
		if(currentMission == 1 || currentMission == 2 || currentMission == 6 || currentMission == 7)
		{
			// For example, mission 1 with threshold 20 gives "Collect 20\nBlueStones".
			currentStarText.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(textPrimary,thresholdValue.ToString()),textSecondary);
		}
		else
		{
			if(currentMission == 0)
			{
				// The threshold is subtracted from 300 and shown as mm:ss. For example, threshold
				// 120 gives 180, then 180 % 60 = 0 and 180 / 60 = 3, so the text is "03:00".
				int seconds = 300 - thresholdValue;
				int txtSeconds = seconds % 60;
				int txtMinutes = seconds / 60;
				currentStarText.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(textPrimary,string.Format("{0:00}:{1:00}",txtMinutes,txtSeconds)),textSecondary);
			}
			else
			{
				currentStarText.Text = textPrimary;
			}
		}
	}

	/// <summary>
	/// Same layout as SetSpriteTextEN, without a prefix. For example, mission 1 with threshold 20
	/// gives "20 Mavi Taş\nTopla".
	/// </summary>
	public virtual IEnumerator SetSpriteTextTR(int currentMission,SpriteText currentStarText,int thresholdValue,string textSecondary)
	{
		yield return null;
		if(currentMission == 1 || currentMission == 2 || currentMission == 6 || currentMission == 7)
		{
			currentStarText.Text = RuntimeServices.op_Addition(thresholdValue.ToString(),textSecondary);
		}
		else
		{
			if(currentMission == 0)
			{
				int seconds = 300 - thresholdValue;
				int txtSeconds = seconds % 60;
				int txtMinutes = seconds / 60;
				currentStarText.Text = RuntimeServices.op_Addition(string.Format("{0:00}:{1:00}",txtMinutes,txtSeconds),textSecondary);
			}
			else
			{
				// Missions without a number show the whole Turkish phrase from the secondary
				// array.
				currentStarText.Text = textSecondary;
			}
		}
	}

	public virtual IEnumerator EndOfLevel()
	{
		yield return typeof(WaitForEndOfFrame);
		// Runs first so the best-score key is updated before the mission checks.
		CalculateFinalScore();
		// Mission 0 uses the time truncated toward zero, while CalculateFinalScore rounds the same
		// time up.
		missionArray[0] = (int)gameManager.timeSinceLevelStartRewind;
		missionArray[1] = gameManager.totalCollectedSoulShard;
		missionArray[2] = gameManager.totalCollectedMedallion;
		missionArray[3] = gameManager.spiritCount;
		missionArray[4] = gameManager.reachFinish;
		missionArray[5] = gameManager.dontStopTillFinish;
		missionArray[6] = gameManager.brokenObjects;
		missionArray[7] = gameManager.activatedTriggers;
		star_1_AssignedMission = missionArray[(int)star_1];
		star_2_AssignedMission = missionArray[(int)star_2];
		star_3_AssignedMission = missionArray[(int)star_3];
		// Meeting a threshold marks the star complete on the button panel. Weight and
		// totalStarCount grow only when the star was not saved before, so replays do not add stars
		// again.
		if(star_1_AssignedMission >= star_1_Threshold)
		{
			buttonPanelManager.star_1_Complete = true;
			if(star_1_exist != 1)
			{
				star_1_Weight += successWeight;
				gameManager.totalStarCount++;
			}
		}
		if(star_2_AssignedMission >= star_2_Threshold)
		{
			buttonPanelManager.star_2_Complete = true;
			if(star_2_exist != 1)
			{
				star_2_Weight += successWeight;
				gameManager.totalStarCount++;
			}
		}
		if(star_3_AssignedMission >= star_3_Threshold)
		{
			buttonPanelManager.star_3_Complete = true;
			if(star_3_exist != 1)
			{
				star_3_Weight += successWeight;
				gameManager.totalStarCount++;
			}
		}
		// Persists the running total that the level-unlock checks below use.
		PlayerPrefs.SetInt("TotalStarCount",gameManager.totalStarCount);
		// Star 3 is moved only if it was not earned before. For example, weights 3, 2, 4 take the
		// first branch: star 3 takes star 1's spot, star 1 takes star 2's, and star 2 takes star
		// 3's old spot.
		if(star_3_exist != 1)
		{
			if(star_3_Weight > star_2_Weight && star_3_Weight > star_1_Weight)
			{
				Vector3 old_star_3_Pos = star_3_Point.position;
				star_3_Point.position = star_1_Point.position;
				star_1_Point.position = star_2_Point.position;
				star_2_Point.position = old_star_3_Pos;
			}
			else
			{
				// For example, weights 6, 2, 4 (stars 1 and 3 earned): star 3 outranks only star
				// 2, so the two swap.
				if(star_3_Weight > star_2_Weight)
				{
					Vector3 old_star_3_Pos = star_3_Point.position;
					star_3_Point.position = star_2_Point.position;
					star_2_Point.position = old_star_3_Pos;
				}
				else
				{
					// For example, weights 3, 5, 4: star 3 lies between the others, so star 2
					// takes star 1's spot, star 3 takes star 2's, and star 1 takes star 3's.
					if(star_3_Weight > star_1_Weight && star_3_Weight < star_2_Weight)
					{
						Vector3 old_star_3_Pos = star_3_Point.position;
						Vector3 old_star_2_Pos = star_2_Point.position;
						star_2_Point.position = star_1_Point.position;
						star_3_Point.position = old_star_2_Pos;
						star_1_Point.position = old_star_3_Pos;
					}
				}
			}
		}
		// For example, weights 3, 5, 1: star 2 outranks star 1 while star 3 stays last, so stars 1
		// and 2 swap.
		if(star_2_exist != 1 && star_2_Weight > star_1_Weight && star_1_Weight > star_3_Weight)
		{
			Vector3 old_star_2_Pos = star_2_Point.position;
			star_2_Point.position = star_1_Point.position;
			star_1_Point.position = old_star_2_Pos;
		}
		int currentLevelIndex = gameManager.currentLevelIndex;
		int nextLevelIndex = gameManager.currentLevelIndex + 1;
		float followingLevelIndex = gameManager.currentLevelIndex + 2;
		string unlockedNextLevel = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level_",nextLevelIndex.ToString()),"Unlock");
		string unlockFollowingLevel = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level_",followingLevelIndex.ToString()),"Unlock");
		int level_10_unlockStarCount = 25;
		int level_20_unlockStarCount = 50;
		int level_30_unlockStarCount = 75;
		// At indices 9, 19 and 29 the next level is skipped, and the one after it (index + 2) is
		// unlocked instead. Levels 10, 20 and 30 are unlocked only through the star totals below.
		if(currentLevelIndex == 9 || currentLevelIndex == 19 || currentLevelIndex == 29)
		{

			PlayerPrefs.SetInt(unlockFollowingLevel,1);

		}
		else
		{

			PlayerPrefs.SetInt(unlockedNextLevel,1);

		}

		// The checks are independent, so a total of 60 stars sets both Level_10Unlock and
		// Level_20Unlock.
		if(gameManager.totalStarCount >= level_10_unlockStarCount)
		{
			PlayerPrefs.SetInt("Level_10Unlock",1);
		}
		if(gameManager.totalStarCount >= level_20_unlockStarCount)
		{
			PlayerPrefs.SetInt("Level_20Unlock",1);
		}
		if(gameManager.totalStarCount >= level_30_unlockStarCount)
		{
			PlayerPrefs.SetInt("Level_30Unlock",1);
		}
		string currentLevel = RuntimeServices.op_Addition("Level_",gameManager.currentLevelIndex.ToString());
		string star_1_savedXPosName = RuntimeServices.op_Addition(currentLevel,"_star_1_savedXPos");
		string star_1_savedYPosName = RuntimeServices.op_Addition(currentLevel,"_star_1_savedYPos");
		string star_2_savedXPosName = RuntimeServices.op_Addition(currentLevel,"_star_2_savedXPos");
		string star_2_savedYPosName = RuntimeServices.op_Addition(currentLevel,"_star_2_savedYPos");
		string star_3_savedXPosName = RuntimeServices.op_Addition(currentLevel,"_star_3_savedXPos");
		string star_3_savedYPosName = RuntimeServices.op_Addition(currentLevel,"_star_3_savedYPos");
		// Saves local x/y for each star point after any reordering, under keys such as
		// "Level_<index>_star_1_savedXPos".
		PlayerPrefs.SetFloat(star_1_savedXPosName,star_1_Point.localPosition.x);
		PlayerPrefs.SetFloat(star_1_savedYPosName,star_1_Point.localPosition.y);
		PlayerPrefs.SetFloat(star_2_savedXPosName,star_2_Point.localPosition.x);
		PlayerPrefs.SetFloat(star_2_savedYPosName,star_2_Point.localPosition.y);
		PlayerPrefs.SetFloat(star_3_savedXPosName,star_3_Point.localPosition.x);
		PlayerPrefs.SetFloat(star_3_savedYPosName,star_3_Point.localPosition.y);
	}

	/// <summary>
	/// Adds weighted stats, saves the result if it beats savedScore, and returns it. For example,
	/// time 42.3 → 43 × 10 = 430, plus 5 stones × 10 = 50, plus 1 medallion × 1000 gives 1480.
	/// </summary>
	public virtual float CalculateFinalScore()
	{
		int statMultiplier1 = 10;
		int statMultiplier2 = 10;
		int statMultiplier3 = 1000;
		int statMultiplier4 = 1000;
		int statMultiplier5 = 1000;
		int statMultiplier6 = 2000;
		int statMultiplier7 = 1000;
		int statMultiplier8 = 1000;
		int stat1 = Mathf.CeilToInt(gameManager.timeSinceLevelStartRewind) * statMultiplier1;
		int stat2 = gameManager.totalCollectedSoulShard * statMultiplier2;
		int stat3 = gameManager.totalCollectedMedallion * statMultiplier3;
		int stat4 = gameManager.spiritCount * statMultiplier4;
		int stat5 = gameManager.reachFinish * statMultiplier5;
		int stat6 = gameManager.dontStopTillFinish * statMultiplier6;
		// Broken objects and activated triggers count at most 4 each, so each adds no more than
		// 4000.
		int stat7 = Mathf.Min(gameManager.brokenObjects,4) * statMultiplier7;
		int stat8 = Mathf.Min(gameManager.activatedTriggers,4) * statMultiplier8;
		finalScore = stat1 + stat2 + stat3 + stat4 + stat5 + stat6 + stat7 + stat8;
		string level = RuntimeServices.op_Addition("Level_",gameManager.currentLevelIndex.ToString());
		string finalScoreLevel = RuntimeServices.op_Addition(level,"_FinalScore");
		if(finalScore > savedScore)
			PlayerPrefs.SetInt(finalScoreLevel,finalScore);
		return finalScore;
	}

	public virtual IEnumerator CallScore(float waitTime)
	{
		Camera guiCam = (Camera)GameObject.FindGameObjectWithTag("guiCam").GetComponent(typeof(Camera));
		float safeZPosition = 25;
		// Places the score point in the gui camera at horizontal center, at one 3.1th of the
		// screen height, and 25 units deep.
		Vector3 scoreTextNewPosition = guiCam.ScreenToWorldPoint(new Vector3(Screen.width / 2,Screen.height / 3.1f,safeZPosition));
		scoreTextPoint.position = scoreTextNewPosition;
		GameObject scoreTextInstantiated = null;
		scoreTextInstantiated = UnityEngine.Object.Instantiate(scoreTextPanel.gameObject,scoreTextPoint.position,Quaternion.identity) as GameObject;
		scoreTextInstantiated.transform.parent = scoreTextPoint;
		UIPanel instantiatedPanel = (UIPanel)scoreTextInstantiated.GetComponent(typeof(UIPanel));
		SpriteText instantiatedSpriteText = (SpriteText)scoreTextInstantiated.transform.Find("ScoreText").GetComponent(typeof(SpriteText));
		float baseWaitTime = 3.5f;
		// The panel waits 3.5 seconds plus the caller's extra delay before its transition and
		// count-up begin.
		yield return new WaitForSeconds(baseWaitTime + waitTime);
		instantiatedPanel.StartTransition("Bring In Forward");
		float counterAnimationTime = 2;
		AnimateScoreText(instantiatedSpriteText,counterAnimationTime);
	}

	/// <summary>
	/// Hands the spawned text to Update by setting counterStart, animationTime and spriteText.
	/// elapsedCountTime is not reset here, so counting continues from its current value.
	/// </summary>
	public virtual void AnimateScoreText(SpriteText spriteTextTemp,float animationTimeTemp)
	{
		counterStart = true;
		animationTime = animationTimeTemp;
		spriteText = spriteTextTemp;
		if(!audioManager.muteSound)
		{
			counterSFX.Play();
		}
	}

	public virtual void Main()
	{
	}
}
