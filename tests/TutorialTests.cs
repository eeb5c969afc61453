/*
 * Builds a tutorial pop-up into Level_1: a panel with English and Turkish primary and secondary
 * texts, and a trigger holding a question mark and a particle prefab. When the runner enters the
 * trigger, time is paused, panels switch, and TutorialEnabled is posted. A tap held past half a
 * second of real time, or Escape, brings the panel back and resumes play. Restarting the level
 * first prevents the pop-up, and a saved "TR" language picks the Turkish texts.
 */
using UnityEngine;
using Xunit;

// The tutorial pop-up and its texts.
public class TutorialTests
{
	/// <summary>
	/// Everything is made inside one W.Build call, which returns the trigger, one unit wide, at x;
	/// the question mark sits at (x, 4), where the FX clone is later found.
	/// </summary>
	static GameObject PopUp(float x)
	{
		return W.Build(() =>
		{
			GameObject panel = W.Obj("TutorialPanel_1", 0);
			LevelScene.Add<UIPanel>(panel);
			GameObject text = W.Obj("TutorialText", 0);
			LevelScene.Add<SpriteText>(text);
			TutorialText tutorialText = LevelScene.Add<TutorialText>(text);
			tutorialText.textEN = "Jump";
			tutorialText.textTR = "Zıpla";
			// Only the secondary text is a child of the panel; the primary text is found under the
			// panel only after the tap.
			GameObject secondary = W.Obj("TutorialTextSecondary", 0, 0, panel);
			LevelScene.Add<SpriteText>(secondary);
			TutorialTextSecondary secondaryText = LevelScene.Add<TutorialTextSecondary>(secondary);
			secondaryText.textEN = "Tap the jump button";
			secondaryText.textTR = "Zıplama tuşuna dokun";
			GameObject trigger = W.Trigger("TutorialPopUp_1", x, 1);
			TutorialPopUp popUp = LevelScene.Add<TutorialPopUp>(trigger);
			popUp.tutorialPanelName = "TutorialPanel_1";
			popUp.questionMarkMesh = W.Obj("QuestionMark", x, 4, trigger);
			popUp.paticleFX = Host.MakePrefab("QuestionMarkFX");
			return trigger;
		});
	}

	/// <summary>
	/// Returns the panel's last recorded transition, or null if no transition has happened yet.
	/// </summary>
	static string Transition(string panel) { return W.Get<UIPanel>(panel).lastTransition; }

	[Fact]
	public void EnteringThePopUpPausesPlayUntilATapThenResumesItOnce()
	{
		W.Level();
		PopUp(10);
		Observed heard = Observed.Of("TutorialEnabled");
		// Before play, the English primary text already carries the "Action : " prefix.
		Assert.Equal("Action : Jump", W.Get<SpriteText>("TutorialText").Text);
		Assert.Equal("Tap the jump button", W.Get<SpriteText>("TutorialTextSecondary").Text);
		W.Play();
		while (Time.timeScale == 1 && W.X < 20) Host.Frame();

		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "TutorialEnabled" }, heard.names);
		Assert.Equal(new Vector3(10, 4, 0), GameObject.Find("QuestionMarkFX(Clone)").transform.position);
		Assert.Equal("Bring In Forward", Transition("TutorialPanel_1"));
		Assert.Equal("Bring In Forward", Transition("SemiTransparentBlockPanel"));
		Assert.Equal("Dismiss Back", Transition("GlobalPanel_Buttons"));
		// While paused, PauseButton is moved under GlobalPanel_LifeIcon; after the tap it has no
		// parent.
		Assert.Equal("GlobalPanel_LifeIcon", GameObject.Find("PauseButton").transform.parent.name);
		float pausedAt = W.X;

		// The button is held: at 0.3 s nothing has changed, and by 0.6 s the tap is taken.
		Input.mouseButtons.Add(0);
		Host.Run(0.3f);   // a tap within half a second of real time is not taken
		Assert.Equal("Bring In Forward", Transition("TutorialPanel_1"));
		Assert.Equal(pausedAt, W.X);
		Host.Run(0.3f);
		Input.mouseButtons.Clear();
		Assert.Equal("Bring In Back", Transition("TutorialPanel_1"));
		Assert.Equal("Dismiss Back", Transition("FadeOutPanel"));
		Assert.Equal("Bring In Forward", Transition("GlobalPanel_LifeIcon"));
		Assert.Null(GameObject.Find("PauseButton").transform.parent);
		Assert.Equal("TutorialPanel_1", GameObject.Find("TutorialText").transform.parent.name);

		Host.Run(0.6f);
		Assert.Equal(1, Time.timeScale);
		Assert.True(W.X > pausedAt);
		// Going back into the trigger at x 10 does not pause again, so TutorialEnabled is heard
		// only once.
		W.MoveTo(10);
		Host.Run(0.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.Single(heard.names);
	}

	[Fact]
	public void EscapeAlsoEndsThePopUp()
	{
		W.Level();
		PopUp(3);
		// Moving into the trigger at x 3 is enough, with no Play tap needed.
		W.MoveTo(3);
		Host.Run(0.6f);
		Input.keysDown.Add(KeyCode.Escape);
		Host.Run(0.6f);
		Assert.Equal("Bring In Back", Transition("TutorialPanel_1"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void NoPopUpOnceTheLevelIsRestarting()
	{
		W.Level();
		PopUp(5);
		W.Play();
		// The restart comes before the runner reaches x 5, so it passes x 6 without any panel
		// transition.
		LevelScene.Tap("RestartButton");
		Host.Run(0.6f);
		Assert.True(W.X > 6);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Transition("TutorialPanel_1"));
	}

	[Fact]
	public void TurkishTextsWhenTheSavedLanguageIsTR()
	{
		W.Level();
		// The language is saved before PopUp builds the texts, so they show Turkish.
		PlayerPrefs.SetString("Language", "TR");
		PopUp(10);
		Assert.Equal("Hareket : Zıpla", W.Get<SpriteText>("TutorialText").Text);
		Assert.Equal("Zıplama tuşuna dokun", W.Get<SpriteText>("TutorialTextSecondary").Text);
	}
}
