using UnityEngine;
using Xunit;

// Finishing a level in LevelScene's "Level_N" (with FinishScene's missions board), its missions, achievements.
public class FinishTests
{
	GameManager gm;
	RunnerController runner;

	// Loads Level_N; with stars given (mission, threshold, x3), the level's ScoreManager has those star missions.
	void Load(int level, params int[] stars)
	{
		LevelScene.Register();
		// Level_N is registered again only when stars are given, so this builder replaces the one
		// LevelScene.Register set up; with none, the level keeps its own star missions.
		if (stars.Length > 0)
			Host.RegisterScene("Level_" + level, () =>
			{
				LevelScene.Build(level);
				ScoreManager s = (ScoreManager)GameObject.Find("_ScoreManager").GetComponent(typeof(ScoreManager));
				// stars is read in pairs: even index is the mission, cast to StarAchieve, and odd
				// index is its threshold. Fewer than six values throws IndexOutOfRangeException
				// once the scene builds.
				s.star_1 = (StarAchieve)stars[0]; s.star_1_Threshold = stars[1];
				s.star_2 = (StarAchieve)stars[2]; s.star_2_Threshold = stars[3];
				s.star_3 = (StarAchieve)stars[4]; s.star_3_Threshold = stars[5];
			});
		Application.LoadLevel("Level_" + level);
		// One frame lets the scene's objects exist before Play looks them up by tag.
		Host.Frame();
		Play();
	}

	void Play()
	{
		gm = (GameManager)GameObject.FindWithTag("gameManager").GetComponent(typeof(GameManager));
		runner = (RunnerController)GameObject.FindWithTag("Player").GetComponent(typeof(RunnerController));
		LevelScene.Tap("PlayButtonGlobal");
	}

	// Runs up to the death trap, is moved on past it to x, and runs into the finish.
	void RunToFinish(float x)
	{
		while (runner.transform.position.x < LevelScene.trapX - 4) Host.Frame();
		// Only x is moved; y is kept and z is set to 0.
		runner.transform.position = new Vector3(x, runner.transform.position.y, 0);
		// The loop is capped at 500 frames, so a runner that never finishes fails the assert below
		// instead of hanging the test.
		for (int i = 0; i < 500 && gm.reachFinish == 0; i++) Host.Frame();
		Assert.Equal(1, gm.reachFinish);
	}

	static string Text(string name) { return ((SpriteText)GameObject.Find(name).GetComponent(typeof(SpriteText))).Text; }
	static string Transition(GameObject go) { return ((UIPanel)go.GetComponent(typeof(UIPanel))).lastTransition; }
	static AudioSource Sound(string name) { return GameObject.Find(name).audio; }

	// The finish trigger ends the level once; totals, score, stars, unlocks, star panels, counter, new record.
	[Fact]
	public void FinishingALevelSavesTotalsScoresStarsAndShowsTheScore()
	{
		Host.Reset();
		PlayerPrefs.SetInt("TotalBluestoneCount", 100);
		PlayerPrefs.SetInt("TotalMedallionCount", 2);
		PlayerPrefs.SetInt("StopCount", 7);
		PlayerPrefs.SetInt("HasThreeLifeCount", 4);
		PlayerPrefs.SetInt("TotalStarCount", 2);
		PlayerPrefs.SetInt("Level_1_FinalScore", 5000);
		Load(1);
		float star2X = GameObject.Find("Star_2_Point").transform.localPosition.x, star3X = GameObject.Find("Star_3_Point").transform.localPosition.x;
		// The runner is placed 2 units past the fifth stone (index 4), so only four of the five
		// stones are collected.
		RunToFinish(LevelScene.blueStoneX[4] + 2);   // the last blue stone missed: 4 of 5, star 2 (all of them) fails

		Assert.Equal(1, gm.dontStopTillFinish);
		// The totals started at 100 and 2, so 100 + 4 stones = 104 and 2 + 1 medallion = 3.
		// StopCount stays 7 with no halt, and HasThreeLifeCount goes from 4 to 5 with no spirit
		// lost.
		Assert.Equal(104, PlayerPrefs.GetInt("TotalBluestoneCount"));
		Assert.Equal(3, PlayerPrefs.GetInt("TotalMedallionCount"));
		Assert.Equal(7, PlayerPrefs.GetInt("StopCount"));
		Assert.Equal(5, PlayerPrefs.GetInt("HasThreeLifeCount"));
		// leaving the finish and entering it again does not end the level twice
		Vector3 finish = runner.transform.position;
		runner.transform.position = new Vector3(100, finish.y, 0);
		Host.Frame();
		runner.transform.position = finish;
		Host.Frame();
		Assert.Equal(104, PlayerPrefs.GetInt("TotalBluestoneCount"));
		Assert.Equal(5, PlayerPrefs.GetInt("HasThreeLifeCount"));

		Host.Run(1.2f);
		Assert.Equal(0f, runner.moveVector.x);
		Assert.Equal("finishLevel", GameObject.FindWithTag("characterMesh").animation.playing);
		Assert.Equal(0.05f, Sound("MainThemeAudioSource(Clone)").volume);
		// 3 spirits, 4 blue stones, a medallion, finish, no halt; no time mission on this board
		Assert.Equal(3000 + 40 + 1000 + 1000 + 2000, PlayerPrefs.GetInt("Level_1_FinalScore"));
		// The score is 3000 + 40 + 1000 + 1000 + 2000 = 7040, which beats the saved 5000. Stars 1
		// and 3 raise TotalStarCount from 2 to 4, and star 2's key is never written.
		Assert.Equal(1, PlayerPrefs.GetInt("Level_1_Star_1"));
		Assert.False(PlayerPrefs.HasKey("Level_1_Star_2"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level_1_Star_3"));
		Assert.Equal(4, PlayerPrefs.GetInt("TotalStarCount"));
		// Finishing level 1 unlocks only level 2.
		Assert.Equal(1, PlayerPrefs.GetInt("Level_2Unlock"));
		Assert.False(PlayerPrefs.HasKey("Level_10Unlock"));
		// the won star 3 moves before the missed star 2, and the places are saved
		Assert.Equal(star3X, GameObject.Find("Star_2_Point").transform.localPosition.x, 3);
		Assert.Equal(star2X, GameObject.Find("Star_3_Point").transform.localPosition.x, 3);
		Assert.Equal(star3X, PlayerPrefs.GetFloat("Level_1_star_2_savedXPos"), 3);
		Assert.Equal(star2X, PlayerPrefs.GetFloat("Level_1_star_3_savedXPos"), 3);

		// By now 1.2 + 3.4 = 4.6 s have passed since the finish.
		Host.Run(3.4f);   // the new stars come in with their effect and sound
		Transform star = GameObject.Find("Star_1_Point").transform.Find("StarObjectPanel(Clone)");
		Assert.Equal("Bring In Forward", Transition(star.gameObject));
		Assert.NotNull(star.Find("StarObjectFX(Clone)"));
		Assert.Null(GameObject.Find("Star_2_Point").transform.Find("StarObjectPanel(Clone)"));
		Assert.Equal("StarSound", Sound("StarSound").lastOneShot.name);

		Host.Run(1.0f);   // 4.3 s after the stars the score panel comes in and counts up
		Assert.Equal("Bring In Forward", Transition(GameObject.Find("ScoreTextPanel(Clone)")));
		int shown = int.Parse(Text("ScoreText"));
		// Mid count, the shown score is at least 1 and below the final 7040.
		Assert.InRange(shown, 1, 7039);
		Assert.True(Sound("ScoreCounterSound").isPlaying);
		Assert.Null(Transition(GameObject.Find("NextLevelPanel")));
		Input.mouseButtonsDown.Add(0);   // a tap shows the score at once
		Host.Frame();
		Assert.Equal("7040", Text("ScoreText"));
		// The counter sound reports stopped only one frame after the jump to the full score.
		Host.Frame();
		Assert.False(Sound("ScoreCounterSound").isPlaying);
		foreach (string panel in new string[] { "NextLevelPanel", "RetryLevelPanel", "HomeButtonPanel" })
			Assert.Equal("Bring In Forward", Transition(GameObject.Find(panel)));
		Assert.Equal("Bring In Forward", Transition(GameObject.Find("NewRecordPanelPoint").transform.Find("NewRecordPanel(Clone)").gameObject));
		Assert.Equal("New\nRecord", Text("NewRecordText"));
		Assert.Empty(Host.errors);

		Host.Reset();   // a lower score keeps the best, and is no record
		// 9000 is above the 7040 this run scores, so the saved best must stay and no record panel
		// is made.
		PlayerPrefs.SetInt("Level_1_FinalScore", 9000);
		Load(1);
		RunToFinish(LevelScene.blueStoneX[4] + 2);
		// 12 s runs well past the whole finish sequence timed above.
		Host.Run(12);
		Assert.NotNull(GameObject.Find("NextLevelPanel"));
		Assert.Equal(9000, PlayerPrefs.GetInt("Level_1_FinalScore"));
		Assert.Null(GameObject.Find("NewRecordPanelPoint").transform.Find("NewRecordPanel(Clone)"));
	}

	// With sound off and Turkish saved, the stars still come in with their effects, the record in Turkish.
	[Fact]
	public void FinishingWithSoundOffShowsTheStarsAndTheRecordInTurkish()
	{
		Host.Reset();
		PlayerPrefs.SetInt("MuteSoundFX", 1);
		PlayerPrefs.SetString("Language", "TR");
		Load(1);
		RunToFinish(LevelScene.blueStoneX[4] + 2);
		// 4.6 s matches the time the stars came in with sound on.
		Host.Run(4.6f);
		Assert.NotNull(GameObject.Find("Star_1_Point").transform.Find("StarObjectPanel(Clone)/StarObjectFX(Clone)"));
		// The record text appears only after the count ends; with no tap, up to 500 frames are
		// waited.
		for (int i = 0; i < 500 && GameObject.Find("NewRecordText") == null; i++) Host.Frame();
		Assert.Equal("Yeni\nRekor", Text("NewRecordText"));
		Assert.Empty(Host.errors);
	}

	// A mission's success or fail icon: shown at its particle point, or hidden.
	static bool Shown(int mission, string icon)
	{
		// Find returns null when the clone is missing, so an absent icon throws here rather than
		// returning false.
		GameObject go = GameObject.Find("Mission_" + mission + "_" + icon + "Icon(Clone)");
		Vector3 point = GameObject.Find("Mission_" + mission + "_Panel(Clone)").transform.Find("ParticlePoint").position;
		// An icon counts as shown only when its renderer is on and it sits at its panel's
		// ParticlePoint; an icon left at its spawn place counts as hidden.
		return go.renderer.enabled && go.transform.position == point;
	}

	static string MissionText(int mission, string name)
	{
		Transform panel = GameObject.Find("Mission_" + mission + "_Panel(Clone)").transform;
		return ((SpriteText)panel.Find(name).GetComponent(typeof(SpriteText))).Text;
	}

	// The missions board under ScoreManager's three stars, each mission's count, success and fail icons.
	[Fact]
	public void MissionsCountAndShowSuccessOrFail()
	{
		Host.Reset();
		// The values are pairs: mission 1 with threshold 4, mission 3 with 3, and mission 5 with
		// 0.
		Load(1, 1, 4, 3, 3, 5, 0);   // blue stones 4, don't die, don't stop
		// star 3's panel hangs on Mission_3_Point, star 2's and star 1's each on the one before, with their thresholds
		Transform panel = GameObject.Find("Mission_3_Point").transform;
		// The path is Mission_3_Point, then the Mission_5 panel, its NextMissionSpawnPoint, the
		// Mission_3 panel, its spawn point, and finally the Mission_1 panel.
		foreach (string next in new string[] { "Mission_5_Panel(Clone)", "NextMissionSpawnPoint/Mission_3_Panel(Clone)", "NextMissionSpawnPoint/Mission_1_Panel(Clone)" })
			panel = panel.Find(next);
		Assert.Equal(4, ((MissionThresholdValue)panel.GetComponent(typeof(MissionThresholdValue))).missionThresholdValue);
		// Two steps up from the Mission_1 panel, past NextMissionSpawnPoint, is the Mission_3
		// panel.
		Assert.Equal(3, ((MissionThresholdValue)panel.parent.parent.GetComponent(typeof(MissionThresholdValue))).missionThresholdValue);
		// The threshold is zero-padded to two digits after a slash, so 4 shows as "/04".
		Assert.Equal("/04", MissionText(1, "spriteText2"));

		LevelScene.Tap("StopButton");   // the first halt fails "don't stop"
		Host.Frame();
		Assert.True(Shown(5, "Fail"));
		Assert.Equal("MissionFailSound", Sound("MissionFailSound").lastOneShot.name);
		// The second tap runs again; the fail icon stays.
		LevelScene.Tap("StopButton");
		while (runner.transform.position.x < LevelScene.checkPointX + 1) Host.Frame();
		Assert.Equal("03", MissionText(1, "spriteText1"));
		Assert.False(Shown(1, "Success"));
		while (runner.transform.position.x < LevelScene.blueStoneX[3] + 1) Host.Frame();   // the 4th reaches the threshold
		Assert.Equal("04", MissionText(1, "spriteText1"));
		Assert.True(Shown(1, "Success"));
		Assert.NotNull(GameObject.Find("Mission_1_Particle(Clone)"));
		Assert.Equal("StarSound", Sound("StarSound").lastOneShot.name);
		Assert.False(Shown(3, "Fail"));
		runner.transform.position = new Vector3(LevelScene.trapX - 2, runner.transform.position.y, 0);
		Host.Run(0.2f);   // a death fails "don't die"
		Assert.True(Shown(3, "Fail"));
		Host.Run(2.5f);   // back at the checkpoint: the count is the saved total again, the icon taken back
		Assert.False(runner.isDeath);
		// The stone taken after the checkpoint is dropped, so the count is back to the banked 3;
		// since 3 < 4, the success icon is hidden again.
		Assert.Equal("03", MissionText(1, "spriteText1"));
		Assert.False(Shown(1, "Success"));
		Assert.Empty(Host.errors);

		Host.Reset();
		Load(1, 0, 5, 3, 3, 5, 0);   // time left beats 0:05 (a 4:55 time, past 5 s), don't die, don't stop: all won at a clean finish
		Host.Run(1.5f);
		Assert.Equal("00:01", MissionText(0, "spriteText"));
		Assert.False(Shown(0, "Success"));
		RunToFinish(LevelScene.trapX + 5);
		Assert.True(Shown(0, "Success") && Shown(3, "Success") && Shown(5, "Success"));
		Assert.False(Shown(0, "Fail") || Shown(3, "Fail") || Shown(5, "Fail"));
		Host.Frame();   // the time left counts in the score, with 5 blue stones, a medallion, 3 spirits, finish, no halt
		// Worked example: 290.3 s left gives ceil 291 × 10 = 2910, plus 50 + 7000 = 9960.
		Assert.Equal(Mathf.CeilToInt(gm.timeSinceLevelStartRewind) * 10 + 50 + 1000 + 3000 + 1000 + 2000, PlayerPrefs.GetInt("Level_1_FinalScore"));

		Host.Reset();
		// The pairs are mission 0 with 298, mission 2 with 1, and mission 6 with 1. The time fails
		// between 1.9 s and 2.1 s, as checked below.
		Load(1, 0, 298, 2, 1, 6, 1);   // a 0:02 time fails after 2 s; a medallion; a stone block broken
		Host.Build(() =>
		{
			GameObject block = LevelScene.Make("StoneBlock", "breakableObjects", new Vector3(LevelScene.medallionX + 6, 0.5f, 0));
			LevelScene.Box(block, new Vector3(4, 1, 10), false);
			LevelScene.Add<Renderer>(block);
			LevelScene.Add<BreakableObjects_Stone>(block).particleFX = LevelScene.Prefab("StoneFX", typeof(ParticleSystem));
		});
		Host.Run(1.9f);
		Assert.False(Shown(0, "Fail"));
		Host.Run(0.2f);
		Assert.True(Shown(0, "Fail"));
		while (runner.transform.position.x < LevelScene.medallionX + 1) Host.Frame();
		Assert.Equal("1", MissionText(2, "spriteText1"));
		Assert.True(Shown(2, "Success"));
		// A jump, 0.12 s in the air, then a lean: the lean in the air is what breaks the block.
		LevelScene.Tap("JumpButton");   // a super lean down onto the block breaks it
		Host.Run(0.12f);
		LevelScene.Tap("LeanButton");
		Host.Run(0.2f);
		Assert.Equal(1, gm.brokenObjects);
		Assert.True(Shown(6, "Success"));
		Assert.Empty(Host.errors);

		Host.Reset();   // a mission panel made where no "_AudioManager" is found shows its icons silently
		Load(1);
		GameObject audio = GameObject.Find("_AudioManager");
		// The name is changed only while the panel is made, then restored so the rest of the level
		// finds it again.
		audio.name = "AudioManagerElsewhere";
		W.Build(() => Object.Instantiate(Resources.Load("MissionsPanel/Mission_5_Panel"), Vector3.zero, Quaternion.identity));
		audio.name = "_AudioManager";
		LevelScene.Tap("StopButton");
		Host.Frame();
		Assert.True(Shown(5, "Fail"));
		Assert.Empty(Host.errors);
	}

	// Achievements from the saved totals, every second and at the end of a level; a restart stops the checks.
	[Fact]
	public void AchievementsAreSavedOnceFromTheTotals()
	{
		Host.Reset();
		string[] keys = { "StopCount", "DoubleJumpCount", "ActivatedPlatformsCount", "BrokenStoneBlocksCount", "GlideTime", "HitWoodenHammerCount",
			"TotalBluestoneCount", "TotalMedallionCount", "ReachWithoutStepCount", "HasThreeLifeCount", "TotalStarCount" };
		// values pair with keys by index: StopCount 99 is one short of 100, TotalBluestoneCount is
		// 996, TotalMedallionCount is 89, and HasThreeLifeCount is 4.
		int[] values = { 99, 100, 25, 50, 40, 10, 996, 89, 4, 4, 25 };
		for (int i = 0; i < keys.Length; i++) PlayerPrefs.SetInt(keys[i], values[i]);
		Load(9);
		Host.Run(0.2f);
		// Each key is joined with its value, so a failing assert names the achievement.
		foreach (string a in new string[] { "DoubleJump_100_Times", "Activate_25_Platforms", "Break_50_StoneBlocks", "Glide_40_seconds", "Hit_10_TimesToWoodenHammer" })
			Assert.Equal(a + " 1", a + " " + PlayerPrefs.GetInt(a));
		Assert.False(PlayerPrefs.HasKey("Halt_100_Times"));
		// The key is cleared by hand; the checks after it must not write it again.
		PlayerPrefs.SetInt("Glide_40_seconds", 0);   // saved once only
		Host.Run(1);
		Assert.Equal(0, PlayerPrefs.GetInt("Glide_40_seconds"));

		LevelScene.Tap("StopButton");   // the 100th halt, then at once a restart: no more checks in this run
		Host.Frame();
		LevelScene.Tap("RestartButton");
		// At 0.9 s the level has not yet loaded again, and the halt is not yet saved.
		Host.Run(0.9f);
		Assert.False(PlayerPrefs.HasKey("Halt_100_Times"));
		Host.Run(0.3f);   // the level again, with the halt saved
		Assert.Equal(1, PlayerPrefs.GetInt("Halt_100_Times"));

		Play();   // world 1's last level, into the finish in the air, with all spirits: 4 blue stones, a medallion, 2 stars
		while (runner.transform.position.x < LevelScene.trapX - 4) Host.Frame();
		// The runner is placed 8 units before endX, so the jump carries it into the finish in the
		// air.
		runner.transform.position = new Vector3(LevelScene.endX - 8, runner.transform.position.y, 0);
		Host.Frame();
		LevelScene.Tap("JumpButton");
		for (int i = 0; i < 100 && gm.reachFinish == 0; i++) Host.Frame();
		Host.Run(0.2f);
		// Worked totals: 996 + 4 stones = 1000, 89 + 1 medallion = 90, and 4 + 1 lives kept = 5.
		foreach (string a in new string[] { "CompleteWorld_1", "UnlockABonusLevel", "Collect_200_Bluestones", "Collect_500_Bluestones",
			"Collect_1000_Bluestones", "Collect_30_Medallion", "Collect_60_Medallion", "Collect_90_Medallion", "CompleteWithoutStepRedLine",
			"Complete_5_LevelWithoutDying", "Level_11Unlock", "Level_10Unlock" })
			Assert.Equal(a + " 1", a + " " + PlayerPrefs.GetInt(a));
		Assert.False(PlayerPrefs.HasKey("Level_20Unlock") || PlayerPrefs.HasKey("Get_3_StarsInLevel_10"));
		Assert.Empty(Host.errors);
	}

	// The finish does not end the level for a dead runner thrown into it.
	[Fact]
	public void ADeadRunnerDoesNotFinish()
	{
		Host.Reset();
		Load(1);
		runner.transform.position = new Vector3(LevelScene.trapX - 2, runner.transform.position.y, 0);
		Host.Run(0.1f);
		Assert.True(runner.isDeath);
		// The runner is thrown onto endX only after its death is confirmed.
		runner.transform.position = new Vector3(LevelScene.endX, runner.transform.position.y, 0);
		Host.Frame();
		Assert.Equal(0, gm.reachFinish);
	}
}
