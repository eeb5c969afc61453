using UnityEngine;
using Xunit;

// Jobs 7-9: finishing a level in LevelScene's "Level_N" (with FinishScene's missions board), its missions, achievements.
public class FinishTests
{
	GameManager gm;
	RunnerController runner;

	void Load(int level)
	{
		FinishScene.Register();
		Application.LoadLevel("Level_" + level);
		Host.Frame();
		gm = (GameManager)GameObject.FindWithTag("gameManager").GetComponent(typeof(GameManager));
		runner = (RunnerController)GameObject.FindWithTag("Player").GetComponent(typeof(RunnerController));
		LevelScene.Tap("PlayButtonGlobal");
	}

	// Runs past the death trap (from x 60 the runner is moved on to x), then into the finish.
	void RunToFinish(float x)
	{
		while (runner.transform.position.x < 60) Host.Frame();
		runner.transform.position = new Vector3(x, runner.transform.position.y, 0);
		for (int i = 0; i < 500 && gm.reachFinish == 0; i++) Host.Frame();
		Assert.Equal(1, gm.reachFinish);
	}

	static string Text(string name) { return ((SpriteText)GameObject.Find(name).GetComponent(typeof(SpriteText))).Text; }
	static string Transition(GameObject go) { return ((UIPanel)go.GetComponent(typeof(UIPanel))).lastTransition; }
	static AudioSource Sound(string name) { return GameObject.Find(name).audio; }

	// Job 7: the finish trigger ends the level once; totals, score, stars, unlocks, star panels, counter, new record.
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
		RunToFinish(88);   // the blue stones at 84 and 86 missed: 3 of 5, star 2 (all blue stones) fails

		Assert.Equal(1, gm.dontStopTillFinish);
		Assert.Equal(103, PlayerPrefs.GetInt("TotalBluestoneCount"));
		Assert.Equal(3, PlayerPrefs.GetInt("TotalMedallionCount"));
		Assert.Equal(7, PlayerPrefs.GetInt("StopCount"));
		Assert.Equal(5, PlayerPrefs.GetInt("HasThreeLifeCount"));
		// leaving the finish and entering it again does not end the level twice
		Vector3 finish = runner.transform.position;
		runner.transform.position = new Vector3(100, finish.y, 0);
		Host.Frame();
		runner.transform.position = finish;
		Host.Frame();
		Assert.Equal(103, PlayerPrefs.GetInt("TotalBluestoneCount"));
		Assert.Equal(5, PlayerPrefs.GetInt("HasThreeLifeCount"));

		Host.Run(1.2f);
		Assert.Equal(0f, runner.moveVector.x);
		Assert.Equal("finishLevel", GameObject.FindWithTag("characterMesh").animation.playing);
		Assert.Equal(0.05f, Sound("MainThemeAudioSource(Clone)").volume);
		// 3 spirits, 3 blue stones, a medallion, finish, no halt; no time mission on this board
		Assert.Equal(3000 + 30 + 1000 + 1000 + 2000, PlayerPrefs.GetInt("Level_1_FinalScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level_1_Star_1"));
		Assert.False(PlayerPrefs.HasKey("Level_1_Star_2"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level_1_Star_3"));
		Assert.Equal(4, PlayerPrefs.GetInt("TotalStarCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level_2Unlock"));
		Assert.False(PlayerPrefs.HasKey("Level_10Unlock"));
		// the won star 3 moves before the missed star 2, and the places are saved
		Assert.Equal(150f, GameObject.Find("Star_2_Point").transform.position.x, 3);
		Assert.Equal(50f, GameObject.Find("Star_3_Point").transform.position.x, 3);
		Assert.Equal(150f, PlayerPrefs.GetFloat("Level_1_star_2_savedXPos"), 3);
		Assert.Equal(50f, PlayerPrefs.GetFloat("Level_1_star_3_savedXPos"), 3);

		Host.Run(3.4f);   // the new stars come in with their effect and sound
		Transform star = GameObject.Find("Star_1_Point").transform.Find("StarObjectPanel(Clone)");
		Assert.Equal("Bring In Forward", Transition(star.gameObject));
		Assert.NotNull(star.Find("StarObjectFX(Clone)"));
		Assert.Null(GameObject.Find("Star_2_Point").transform.Find("StarObjectPanel(Clone)"));
		Assert.Equal("StarSound", Sound("StarSound").lastOneShot.name);

		Host.Run(1.0f);   // 4.3 s after the stars the score panel comes in and counts up
		Assert.Equal("Bring In Forward", Transition(GameObject.Find("ScoreTextPanel(Clone)")));
		int shown = int.Parse(Text("ScoreText"));
		Assert.InRange(shown, 1, 7029);
		Assert.True(Sound("ScoreCounterSound").isPlaying);
		Assert.Null(Transition(GameObject.Find("NextLevelPanel")));
		Input.mouseButtonsDown.Add(0);   // a tap shows the score at once
		Host.Frame();
		Assert.Equal("7030", Text("ScoreText"));
		Host.Frame();
		Assert.False(Sound("ScoreCounterSound").isPlaying);
		foreach (string panel in new string[] { "NextLevelPanel", "RetryLevelPanel", "HomeButtonPanel" })
			Assert.Equal("Bring In Forward", Transition(GameObject.Find(panel)));
		Assert.Equal("Bring In Forward", Transition(GameObject.Find("NewRecordPanelPoint").transform.Find("NewRecordPanel(Clone)").gameObject));
		Assert.Empty(Host.errors);
	}
}
