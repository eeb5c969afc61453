using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartUpAdsTests
{
	// PreLoading -> Intro -> MainMenu after 2 s; quality by screen width; the loading screen and a level's theme go.
	[Fact]
	public void StartUpLoadsIntroThenMainMenu()
	{
		Host.Reset();
		MenuScenes.Register();
		// Quality follows screen width: 1000 gives level 1, 799 gives 2 and 1200 gives 0.
		Screen.width = 1000;
		Application.LoadLevel("PreLoading");
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Host.Frame();
		Assert.Equal("Intro", Application.loadedLevelName);
		// A theme left over from a level survives the load. MainMenu destroys it unless the music
		// is muted.
		GameObject theme = new GameObject("MainThemeAudioSource(Clone)", typeof(AudioSource));   // left from a level
		Object.DontDestroyOnLoad(theme);
		// Intro lasts about 2 s: it is still showing at 1.96 s and MainMenu is loaded by 2.02 s.
		Host.Run(1.96f);
		Assert.Equal("Intro", Application.loadedLevelName);
		// With a 60° vertical view at depth 30, half height = 30·tan 30° ≈ 17.32. Half width ≈
		// 17.32·1000/720 ≈ 24.06, so logo and text sit in the bottom corners.
		float halfHeight = 30 * (float)System.Math.Tan(System.Math.PI / 6), halfWidth = halfHeight * 1000 / 720;
		Assert.Equal(new Vector3(-halfWidth, -halfHeight, 30), GameObject.Find("LoadingLogo").transform.position);
		Assert.Equal(new Vector3(halfWidth, -halfHeight, 30), GameObject.Find("LoadingText").transform.position);
		Host.Run(0.06f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Host.Frame();
		Assert.False(theme);   // currentLevelIndex 0 in "_GameManager_MainMenu"
		// The loading screen goes between 1.4 s and 1.6 s into MainMenu.
		Host.Run(1.4f);
		Assert.True(GameObject.Find("LoadingScreen"));
		Host.Run(0.2f);
		Assert.False(GameObject.Find("LoadingScreen"));

		PlayerPrefs.SetInt("MuteMusic", 1);   // the theme stays when the music is muted
		theme = new GameObject("MainThemeAudioSource(Clone)", typeof(AudioSource));
		Object.DontDestroyOnLoad(theme);
		Application.LoadLevel("MainMenu");
		Host.Frame();
		Assert.True(theme);

		foreach (int[] wq in new[] { new[] { 799, 2 }, new[] { 1200, 0 } })
		{
			Screen.width = wq[0];
			Application.LoadLevel("PreLoading");
			Assert.Equal(wq[1], QualitySettings.GetQualityLevel());
		}
		Assert.Empty(Host.errors);
	}

	static List<string> cbFailed, adMobFailed;
	/// <summary>
	/// Fresh lists and handlers record each failed load with its time stamp, formatted as "0.00".
	/// </summary>
	static void Count()
	{
		cbFailed = new List<string>();
		adMobFailed = new List<string>();
		Chartboost.CBManager.didFailToLoadInterstitialEvent += (location, e) => cbFailed.Add(location + "@" + Time.time.ToString("0.00"));
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += e => adMobFailed.Add(Time.time.ToString("0.00"));
	}

	// Ad_Init caches "StartUp" from the second start on, retries three times, then asks AdMob; it and
	// Chartboost_Spawner keep themselves across loads; Ad_Init leaves 2 s after MainMenu.
	[Fact]
	public void AdInitCachesStartUpAdAndRetries()
	{
		Host.Reset();
		MenuScenes.Register();
		Count();
		Application.LoadLevel("PreLoading");
		Host.Frame();
		Assert.Empty(cbFailed);   // first start: nothing cached
		Assert.Equal(1, PlayerPrefs.GetInt("HasPlayedBefore"));
		Assert.True(GameObject.Find("Chartboost"));   // made by Chartboost_Spawner on loading Intro
		Assert.True(GameObject.Find("_Ad_Init"));

		Host.Reset();
		MenuScenes.Register();
		Count();
		PlayerPrefs.SetInt("HasPlayedBefore", 1);
		Application.LoadLevel("PreLoading");
		Host.Run(1);
		// Chartboost is tried at 0.02 s, then retried every 0.26 s. After the fourth failure, at
		// 0.80 s, AdMob is asked once.
		Assert.Equal(new[] { "StartUp@0.02", "StartUp@0.28", "StartUp@0.54", "StartUp@0.80" }, cbFailed);
		Assert.Equal(new[] { "0.80" }, adMobFailed);
		GameObject chartboost = GameObject.Find("Chartboost");
		Host.Run(1.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(GameObject.Find("_Ad_Init"));
		Assert.True(GameObject.Find("_Chartboost_Spawner"));
		// The Chartboost object from PreLoading is gone and a new one exists in MainMenu.
		Assert.False(chartboost);
		Assert.True(GameObject.Find("Chartboost"));
		// _Ad_Init leaves about 2 s after MainMenu, while the spawner stays.
		Host.Run(2.02f);
		Assert.False(GameObject.Find("_Ad_Init"));
		Assert.True(GameObject.Find("_Chartboost_Spawner"));
		Assert.Empty(Host.errors);
	}

	// AdManager in the menu caches "QuitGame", retries three times, then AdMob three times; in a level it caches
	// "InGame"; with no ad, QuitGame closes the app at once.
	[Fact]
	public void AdManagerRetriesCachesAndClosesAppWithoutAd()
	{
		Host.Reset();
		Count();
		MenuTests.LoadMenu();
		Host.Run(4);
		// In the menu the retries come every 0.5 s. AdMob then fails three times, also 0.5 s
		// apart, starting at 2.02 s.
		Assert.Equal(new[] { "QuitGame@0.02", "QuitGame@0.52", "QuitGame@1.02", "QuitGame@1.52" }, cbFailed);
		Assert.Equal(new[] { "2.02", "2.52", "3.02" }, adMobFailed);
		Observed probe = Observed.Of("CloseApp");
		NotificationCenter.DefaultCenter().PostNotification(probe, "QuitGame");
		Assert.Equal(new[] { "CloseApp" }, probe.names);

		Host.Reset();
		Count();
		LevelScene.Register();
		// The level's own manager caches "InGame" once.
		Application.LoadLevel("Level_1");   // the level's own _AdManager
		Host.Frame();
		Assert.Equal(new[] { "InGame@0.02" }, cbFailed);
		Assert.Empty(Host.errors);
	}
}
