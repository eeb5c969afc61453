using System;
using System.Collections.Generic;
using UnityEngine;

// The host's steps shared by the level-world tests: Level_1 from the example's builder, objects added the way
// the scene holds them, the runner moved into triggers, frames driven.
static class W
{
	public static RunnerController Runner;

	/// <summary>
	/// Call this first: Runner, X, MoveTo and Post all use the runner found here. The one frame
	/// starts the loaded scene.
	/// </summary>
	public static RunnerController Level(int n = 1)
	{
		Host.Reset();
		LevelScene.Register();
		Application.LoadLevel("Level_" + n);
		Host.Frame();
		return Runner = (RunnerController)GameObject.FindWithTag("Player").GetComponent(typeof(RunnerController));
	}

	public static void Play() { LevelScene.Tap("PlayButtonGlobal"); }
	public static float X { get { return Runner.transform.position.x; } }

	// the runner is put at x on the ground; the frame's physics sends the triggers it is in
	public static void MoveTo(float x) { Runner.transform.position = new Vector3(x, 1, 0); Host.Frame(); }
	public static void Die() { MoveTo(LevelScene.trapX); }
	public static void DieAndRespawn() { Die(); Host.Run(2.2f); }

	/// <summary>
	/// The builder runs inside Host.Build, and its result comes out through the closure.
	/// </summary>
	public static T Build<T>(Func<T> build) { T made = default(T); Host.Build(() => made = build()); return made; }
	/// <summary>
	/// y defaults to 1, the same ground height MoveTo uses. A null parent leaves the object at the
	/// root.
	/// </summary>
	public static GameObject Obj(string name, float x, float y = 1, GameObject parent = null, string tag = "Untagged")
	{
		return LevelScene.Make(name, tag, new Vector3(x, y, 0), parent == null ? null : parent.transform);
	}
	public static GameObject Trigger(string name, float x, float width = 2, string tag = "Untagged")
	{
		GameObject go = Obj(name, x, 1, null, tag);
		// Width runs along x, and the last argument makes the box a trigger.
		LevelScene.Box(go, new Vector3(width, 4, 4), true);
		return go;
	}
	public static T Get<T>(string name) where T : Component { return (T)GameObject.Find(name).GetComponent(typeof(T)); }
	/// <summary>
	/// The runner is always the sender.
	/// </summary>
	public static void Post(string name) { NotificationCenter.DefaultCenter().PostNotification(Runner, name); }
	public static bool Heard(string soundName) { return Get<AudioSource>(soundName).lastOneShot != null; }
}

// An observer as any in the scene: records the notifications a test listens for.
public class Observed : MonoBehaviour
{
	/// <summary>
	/// Names in the order heard, repeats kept.
	/// </summary>
	public readonly List<string> names = new List<string>();

	/// <summary>
	/// Each method below records the notification of its own name.
	/// </summary>
	public static Observed Of(params string[] names)
	{
		Observed heard = new GameObject("Observed").AddComponent<Observed>();
		foreach (string name in names) NotificationCenter.DefaultCenter().AddObserver(heard, name);
		return heard;
	}

	void TutorialEnabled() { names.Add("TutorialEnabled"); }
	void SuperLeanDown() { names.Add("SuperLeanDown"); }
	void BreakObject() { names.Add("BreakObject"); }
	void ActivateTrigger() { names.Add("ActivateTrigger"); }
	void LevelHasStarted() { names.Add("LevelHasStarted"); }
	void BlueStoneCollected() { names.Add("BlueStoneCollected"); }
	void MedallionCollected() { names.Add("MedallionCollected"); }
	void ResetCharacter() { names.Add("ResetCharacter"); }
	void GameOver() { names.Add("GameOver"); }
	void RestartLevel() { names.Add("RestartLevel"); }
	void LoadNextLevel() { names.Add("LoadNextLevel"); }
	void LoadMainMenu() { names.Add("LoadMainMenu"); }
	void QuitGame() { names.Add("QuitGame"); }
	void CloseApp() { names.Add("CloseApp"); }
	void Language_EN() { names.Add("Language_EN"); }
	void Language_TR() { names.Add("Language_TR"); }
}
