/*
 * Loads the main menu scene built by MenuScenes and drives the MenuManager through its public
 * methods as its buttons would. The tests check the step counter, panel transitions, button
 * wiring, saved preferences and notifications. LoadMenu registers the menu scenes, loads MainMenu,
 * runs one frame so the start-up wiring is done, and returns the manager. Each test resets the
 * host and sets its preferences before calling it, because the menu reads them while loading.
 * Shown reads a panel's last transition and Text a sprite text's string, which is how the
 * assertions see the screen.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static W;

public class MenuTests
{
	internal static MenuManager LoadMenu()
	{
		MenuScenes.Register();
		Application.LoadLevel("MainMenu");
		// This frame runs the objects' start steps, where buttons receive their click sounds and
		// the script they invoke.
		Host.Frame();
		return Get<MenuManager>("_MenuManager");
	}
	static string Shown(string panel) { return Get<UIPanel>(panel).lastTransition; }
	static string Text(string name) { return Get<SpriteText>(name).Text; }

	// Awake's layout and world buttons; play -> worlds -> levels and back to the exit question.
	[Fact]
	public void MainMenuStepsThroughWorldsAndBack()
	{
		Host.Reset();
		// Seven saved stars, an unlocked level 11 and muted sound effects shape the layout: world
		// 2 shows unlocked, world 3 locked, and the sound toggle starts in state 1.
		PlayerPrefs.SetInt("TotalStarCount", 7);
		PlayerPrefs.SetInt("Level_11Unlock", 1);
		PlayerPrefs.SetInt("MuteSoundFX", 1);
		MenuManager mm = LoadMenu();

		Assert.Equal("7", Text("TotalStarCountText"));
		Camera gui = GameObject.FindWithTag("guiCam").camera;
		// The social panel point sits at screen point (1280, 0) at depth 25 as seen by the GUI
		// camera.
		Assert.Equal(gui.ScreenToWorldPoint(new Vector3(1280, 0, 25)), GameObject.Find("SocialPanelPoint").transform.position);
		AudioSource normal = Get<AudioSource>("ButtonClickNormal"), error = Get<AudioSource>("ButtonClickError");
		Assert.Same(normal, Get<UIButton>("World_2_Unlocked(Clone)").soundOnClick);
		Assert.Same(error, Get<UIButton>("World_3_Locked(Clone)").soundOnClick);
		Assert.Same(normal, Get<UIButton>("InfoButton").soundOnClick);   // MenuManager.Start -> FindAudioSource()
		Assert.Same(mm, Get<UIButton>("PlayButtonMenu").scriptWithMethodToInvoke);
		Assert.Same(mm, Get<UIStateToggleBtn>("TR_EN_Button").scriptWithMethodToInvoke);
		Assert.Same(mm, Get<UIScrollList>("CreditsScrollList").scriptWithMethodToInvoke);
		Assert.Equal(1, Get<UIStateToggleBtn>("SoundOnOff").StateNum);
		Assert.Equal(0, Get<UIStateToggleBtn>("MusicOnOff").StateNum);

		mm.World_1_Levels();   // a world button does nothing before play
		Assert.Equal(1, mm.currentStep);
		mm.CallWorlds();
		Assert.Equal(2, mm.currentStep);
		Assert.Equal("Dismiss Back", Shown("LogoPanel(Clone)"));
		Assert.Equal("Dismiss Back", Shown("TR_EN_Panel"));
		Assert.Equal("Bring In Forward", Shown("World_3_Panel"));
		mm.World_2_Levels();
		Assert.Equal(3, mm.currentStep);
		Assert.Equal("Bring In Forward", Shown("World_2_Second5"));
		Assert.Equal("Bring In Forward", Shown("Total_Star_CountPanel"));
		Assert.Null(Get<UIPanel>("World_1_First5").lastTransition);

		// Two backs step from levels (3) to worlds (2) to the first step (1).
		mm.Back();
		mm.Back();
		Assert.Equal(1, mm.currentStep);
		Assert.Equal("Bring In Forward", Shown("PlayButtonPanel(Clone)"));
		Assert.Equal("Bring In Forward", Shown("TR_EN_Panel"));
		Assert.Null(Get<UIPanel>("BackButtonPanel(Clone)").lastTransition);   // the back button stays on every screen
		// A back on the first step asks whether to exit.
		mm.Back();
		Assert.Equal("Bring In Forward", Shown("ExitGamePanel"));
		mm.CloseExitGamePanel();
		Assert.Equal("Bring In Back", Shown("ExitGamePanel"));
	}

	// Options, sound/music mute, social, pages, credits, reset and quit.
	[Fact]
	public void MainMenuOptionsCreditsResetAndQuit()
	{
		Host.Reset();
		MenuManager mm = LoadMenu();
		AudioSource click = Get<AudioSource>("ButtonClickNormal"), music = Get<AudioSource>("MenuMusic(Clone)");

		mm.SoundFXOnOff();   // options closed: no change
		Assert.False(click.mute);
		mm.CallOptionsPanel();
		Assert.Equal("Bring In Forward", Shown("OptionsPanel"));
		Assert.Equal("Bring In Forward", Shown("ResetPanel"));
		mm.SoundFXOnOff();
		mm.MusicOnOff();
		Assert.True(click.mute && music.mute);
		Assert.Equal(1, PlayerPrefs.GetInt("MuteSoundFX"));
		Assert.Equal(1, PlayerPrefs.GetInt("MuteMusic"));
		// Closing options hides the sound panel; the music toggle then does nothing, so the music
		// stays muted.
		mm.CallOptionsPanel();
		Assert.Equal("Bring In Back", Shown("SoundPanel"));
		mm.MusicOnOff();
		Assert.True(music.mute);

		// Each call swaps the social panels in or out.
		mm.CallSocialPanels();
		Assert.Equal("Bring In Forward", Shown("TwitterPanel"));
		mm.CallSocialPanels();
		Assert.Equal("Bring In Back", Shown("FacebookPanel"));
		// Each page method opens its fixed address through the host.
		mm.TwitterPage();
		Assert.Equal("https://twitter.com/SampleStudioPage", Host.openedURL);
		mm.FacebookPage();
		Assert.Equal("http://facebook.com/SampleStudioPage", Host.openedURL);

		UIScrollList list = Get<UIScrollList>("CreditsScrollList");
		mm.CallCreditsPanel();
		Assert.Equal("Bring In Forward", Shown("CreditsPanel"));
		// The credits count as read after 30 seconds: not yet at 29 s, saved by 31 s, and a second
		// later the list has scrolled back to its start.
		Host.Run(29);
		Assert.False(PlayerPrefs.HasKey("ReadAllCreditsInfo"));
		Host.Run(2);
		Assert.Equal(1, PlayerPrefs.GetInt("ReadAllCreditsInfo"));
		Host.Run(1);
		Assert.True(list.ScrollPosition < 0.1f);   // started over
		// Closing the credits stops the scrolling.
		mm.CallCreditsPanel();
		Assert.Equal("Bring In Back", Shown("CreditsPanel"));
		float at = list.ScrollPosition;
		Host.Run(1);
		Assert.Equal(at, list.ScrollPosition);

		mm.CallResetGamePanel();
		Assert.Equal("Bring In Forward", Shown("ResetGameBlackPanel"));
		mm.CloseResetGamePanel();
		Assert.Equal("Bring In Back", Shown("ResetGamePanel"));
		Observed probe = Observed.Of("LoadNextLevel", "QuitGame", "CloseApp");
		// Resetting clears the saved preferences, posts LoadNextLevel, and reloads the menu about
		// a second later.
		mm.ResetGame();
		Assert.False(PlayerPrefs.HasKey("MuteMusic"));
		Assert.Equal(new[] { "LoadNextLevel" }, probe.names);
		Host.Run(1.1f);
		Assert.False(mm);   // MainMenu loaded again
		mm = Get<MenuManager>("_MenuManager");
		Assert.False(Get<AudioSource>("MenuMusic(Clone)").mute);

		probe = Observed.Of("QuitGame", "CloseApp");
		mm.QuitGame();   // no ad to show: AdManager closes the app at once
		Assert.Equal(new[] { "CloseApp", "QuitGame" }, probe.names);   // AdManager posts CloseApp within QuitGame
		// The quit request lands between 0.2 and 0.3 s after the call.
		Host.Run(0.2f);
		Assert.False(Host.quitRequested);
		Host.Run(0.1f);
		Assert.True(Host.quitRequested);
	}

	// The saved language shows on waking; the toggle switches it live on the main screen only.
	[Fact]
	public void LanguageSwitchesOnTheMainScreenOnly()
	{
		Host.Reset();
		// With TR saved, the toggle shows EN, the other choice, and every text is in TR.
		PlayerPrefs.SetString("Language", "TR");
		MenuManager mm = LoadMenu();
		UIStateToggleBtn toggle = Get<UIStateToggleBtn>("TR_EN_Button");
		Assert.Equal("EN", toggle.StateName);   // LanguageButton: TR saved
		Assert.Contains("İstiyor musun?", Text("ExitGameMainText"));
		Assert.Contains("Sıfırlamak", Text("ResetGameMainText"));
		Assert.Equal("EVET", Text("ResetYesText"));
		Assert.Contains("Tüm Hakları Saklıdır", Text("CreditsText_0"));
		Assert.Contains("Ses ve Müzik", Text("CreditsText_2"));
		Observed probe = Observed.Of("Language_EN", "Language_TR");

		toggle.ToggleState(); mm.ChangeLanguage();   // tap
		Assert.Equal("EN", PlayerPrefs.GetString("Language"));
		Assert.Equal(new[] { "Language_EN" }, probe.names);
		Assert.Contains("Quit The Game?", Text("ExitGameMainText"));
		Assert.Equal("NO", Text("ResetNoText"));
		Assert.Contains("Special Thanks to", Text("CreditsText_4"));
		Assert.StartsWith("Game Design", Text("CreditsText_1"));

		mm.CallWorlds();
		toggle.ToggleState(); mm.ChangeLanguage();   // off the main screen it springs back
		Assert.Equal("TR", toggle.StateName);
		Assert.Equal("EN", PlayerPrefs.GetString("Language"));
		Assert.Single(probe.names);
		// Back on the first step the toggle switches the language live and saves TR.
		mm.Back();
		toggle.ToggleState(); mm.ChangeLanguage();
		Assert.Equal("TR", PlayerPrefs.GetString("Language"));
		Assert.Equal("HAYIR", Text("ExitNoText"));

		// The end scene's text follows the saved language, TR.
		MenuScenes.Register();
		Application.LoadLevel("Level_31");
		Assert.Equal("ya da yeni bir başlangıç...", Text("TheEndText"));
	}

	// 30 level buttons with locks, stars and bonus thresholds; a tap loads an unlocked level.
	[Fact]
	public void LevelSelectShowsLocksStarsAndLoadsALevel()
	{
		Host.Reset();
		PlayerPrefs.SetInt("Level_2Unlock", 1);
		PlayerPrefs.SetInt("Level_2_Star_1", 1);
		PlayerPrefs.SetInt("Level_2_Star_3", 1);
		PlayerPrefs.SetInt("Level_20Unlock", 1);
		LoadMenu();
		// Level_2 is registered as an empty scene so that loading it succeeds.
		Host.RegisterScene("Level_2", () => { });
		float y = GameObject.Find("MainMenuCamera").transform.position.y;
		// Buttons sit at z -72, placed relative to the menu camera's height: Level_1 0.628 above
		// it, Level_7 0.838 below.
		Assert.Equal(new Vector3(-2.4f, y + 0.628f, -72), GameObject.Find("Level_1").transform.position);
		Assert.Equal(new Vector3(-1.2f, y - 0.838f, -72), GameObject.Find("Level_7").transform.position);
		Assert.Equal("World_3_Second5", GameObject.Find("Level_30").transform.parent.name);
		Assert.Same(Get<AudioSource>("ButtonClickError"), Get<UIButton>("Level_3").soundOnClick);
		Assert.Same(Get<AudioSource>("ButtonClickNormal"), Get<UIButton>("Level_2").soundOnClick);

		// Counts children by name, since cloned parts share names.
		Dictionary<string, int> Parts(string level)
		{
			Dictionary<string, int> d = new Dictionary<string, int>();
			foreach (Transform t in GameObject.Find(level).transform) d[t.name] = (d.ContainsKey(t.name) ? d[t.name] : 0) + 1;
			return d;
		}
		// Two of the three stars are saved for level 2, so it shows two star objects; the locked
		// level 3 shows none.
		Assert.Equal(2, Parts("Level_2")["LevelSelectStarObj(Clone)"]);
		Assert.False(Parts("Level_3").ContainsKey("LevelSelectStarObj(Clone)"));
		Assert.Equal("2", GameObject.Find("Level_2").transform.Find("LevelNumber_World_1(Clone)").GetComponent<SpriteText>().Text);
		Assert.True(Parts("Level_15").ContainsKey("Border_World_2_Normal(Clone)"));
		Color lit = new Color(1, 1, 1, 1);
		Assert.Equal(lit, GameObject.Find("Level_2").transform.Find("Border_World_1_Normal(Clone)").GetComponent<UIButton>().color);
		Assert.NotEqual(lit, GameObject.Find("Level_3").transform.Find("LevelNumber_World_1(Clone)").GetComponent<SpriteText>().color);
		// Locked bonus levels 10 and 30 show thresholds 25 and 75; the unlocked level 20 shows the
		// plain bonus border instead.
		Transform bonus = GameObject.Find("Level_10").transform.Find("Border_ExtraLevel_Locked(Clone)");
		Assert.Equal("25", bonus.Find("LockedLevelNumber").GetComponent<SpriteText>().Text);
		Assert.Equal("75", GameObject.Find("Level_30").transform.Find("Border_ExtraLevel_Locked(Clone)/LockedLevelNumber").GetComponent<SpriteText>().Text);
		Assert.False(Parts("Level_20").ContainsKey("Border_ExtraLevel_Locked(Clone)"));
		Assert.True(Parts("Level_20").ContainsKey("Border_ExtraLevel(Clone)"));

		Observed probe = Observed.Of("LoadNextLevel");
		((LevelManager)Get<UIButton>("Level_3").scriptWithMethodToInvoke).StartLoadingLevel();   // locked
		// A locked level posts nothing and, 1.5 s later, the main menu is still loaded.
		Host.Run(1.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(probe.names);
		// The mute state is saved when loading starts: MuteMusic 1 and MuteSoundFX 0.
		Get<AudioManagerMenu>("_AudioManager_Menu").muteMusic = true;
		((LevelManager)Get<UIButton>("Level_2").scriptWithMethodToInvoke).StartLoadingLevel();
		Assert.Equal(new[] { "LoadNextLevel" }, probe.names);
		Assert.Equal(1, PlayerPrefs.GetInt("MuteMusic"));
		Assert.Equal(0, PlayerPrefs.GetInt("MuteSoundFX", -1));
		// The level loads between 0.9 and 1.1 s after the tap.
		Host.Run(0.9f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("Level_2", Application.loadedLevelName);
	}
}
