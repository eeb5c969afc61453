// The start: does the host's (Unity's) part and plays the game from its first scene: PreLoading -> Intro ->
// MainMenu -> Level_1 (collect, die in the trap, respawn, finish) -> MainMenu. Every value printed is the game's own.
using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The last scene name printed; it starts empty so the first loaded scene is printed.
	/// </summary>
	static string scene = "";

	public static int Main()
	{
		// The host is reset, then both sets of scenes are registered before any LoadLevel.
		Host.Reset();
		MenuScenes.Register();
		LevelScene.Register();

		Application.LoadLevel("PreLoading");
		Note();
		// Up to 10 s of frames for PreLoading and Intro to hand over to MainMenu.
		RunUntil(() => Application.loadedLevelName == "MainMenu", 10);

		Tap("PlayButtonMenu", "CallWorlds");
		// "(Clone)" is the suffix Unity gives instantiated copies.
		Tap("World_1_Unlocked(Clone)", "World_1_Levels");
		Tap("Level_1", "StartLoadingLevel");
		RunUntil(() => Application.loadedLevelName == "Level_1", 5);

		GameManager game = (GameManager)GameObject.FindWithTag("gameManager").GetComponent(typeof(GameManager));
		RunnerController runner = (RunnerController)GameObject.FindWithTag("Player").GetComponent(typeof(RunnerController));
		// 1.2 s of frames before the start button is tapped.
		Host.Run(1.2f);
		LevelScene.Tap("PlayButtonGlobal");
		RunUntil(() => runner.transform.position.x > 5, 2);
		// The first jump, once the runner is past x 5.
		LevelScene.Tap("JumpButton");
		RunUntil(() => runner.isDeath, 10);
		Console.WriteLine("Collected before the trap: " + game.totalCollectedSoulShard + " blue stones, "
			+ game.totalCollectedMedallion + " medallion(s) saved at the checkpoint");
		Console.WriteLine("Died in the trap: spirits left " + game.spiritCount);
		// Waits for the respawn after the trap death.
		RunUntil(() => !runner.isDeath, 5);
		Console.WriteLine("Respawned at x " + runner.transform.position.x + " (checkpoint at " + LevelScene.checkPointX + ")");
		// On the second pass, jump 5 units before the trap.
		RunUntil(() => runner.transform.position.x > LevelScene.trapX - 5, 5);
		LevelScene.Tap("JumpButton");
		RunUntil(() => game.reachFinish == 1, 10);
		Console.WriteLine("Finished Level_1: blue stones " + game.totalCollectedSoulShard + ", medallions " + game.totalCollectedMedallion);
		// 8 s of frames before the saved score is read.
		Host.Run(8f);
		Console.WriteLine("Final score: " + PlayerPrefs.GetInt("Level_1_FinalScore"));
		int stars = 0;
		// PlayerPrefs.GetInt returns 0 for an unset key, so unset stars add nothing.
		for (int k = 1; k <= 3; k++) stars += PlayerPrefs.GetInt("Level_1_Star_" + k);
		Console.WriteLine("Stars earned: " + stars + ", TotalStarCount " + PlayerPrefs.GetInt("TotalStarCount"));

		LevelScene.Tap("HomeButton");
		RunUntil(() => Application.loadedLevelName == "MainMenu", 5);
		Host.Run(0.5f);
		UIButton level2 = (UIButton)GameObject.Find("Level_2").GetComponent(typeof(UIButton));
		// Lit when red is 1; the grey from MenuScenes has 0.5.
		Console.WriteLine("Level_2Unlock " + PlayerPrefs.GetInt("Level_2Unlock") + ", Level_2's button "
			+ (level2.color.r == 1f ? "lit " : "greyed ") + level2.color);
		Console.WriteLine("Achievements saved: " + Achievements());
		Console.WriteLine(Host.errors.Count == 0 ? "Played through with no script errors." : Host.errors.Count + " script errors.");
		// Exit code 0 with no script errors, 1 otherwise.
		return Host.errors.Count == 0 ? 0 : 1;
	}

	// EZGUI's part of a tap on a menu button: the button invokes its method on its scriptWithMethodToInvoke.
	static void Tap(string button, string method)
	{
		((UIButton)GameObject.Find(button).GetComponent(typeof(UIButton))).scriptWithMethodToInvoke.gameObject.SendMessage(method);
		// One frame, so the tap's effects run before the next step.
		Host.Frame();
	}

	static void Note()
	{
		// The assignment inside the call stores the new name, so each scene change prints once.
		if (Application.loadedLevelName != scene) Console.WriteLine("Scene loaded: " + (scene = Application.loadedLevelName));
	}

	static void RunUntil(Func<bool> done, float seconds)
	{
		// At most about seconds / Host.frameStep frames, stopping early once done() holds.
		for (float t = 0; t < seconds && !done(); t += Host.frameStep)
		{
			Host.Frame();
			Note();
		}
		// Checked again after the loop so that a condition met on the last frame passes; otherwise
		// it throws, naming the current scene.
		if (!done()) throw new Exception("the play-through stalled in " + Application.loadedLevelName);
	}

	static string Achievements()
	{
		string saved = "";
		foreach (string key in new[] { "CompleteWorld_1", "UnlockABonusLevel", "CompleteWithoutStepRedLine", "Complete_5_LevelWithoutDying", "Collect_200_Bluestones" })
			if (PlayerPrefs.GetInt(key) == 1) saved += key + " ";
		// Lists every key whose value is 1, or "none yet" when there are none.
		return saved == "" ? "none yet" : saved;
	}
}
