/*
 * Plays built levels through their real game objects: each test loads a scene by name, steps
 * frames, taps named buttons, and checks runner motion, counters, sounds, UI panels and
 * notifications. Load resets the host, registers the level builders and a blank main menu,
 * optionally runs a setup action, loads the level, then starts a fresh observer and fetches the
 * runner, game manager and audio manager. Every test calls Load before anything else. Start waits
 * out the intro and taps the global play button, without which the runner only stands. Most tests
 * end by asserting that the host logged no errors.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static W;

// A level from the example's "Level_N" builder, frames driven, buttons tapped as EZGUI would.
public class LevelPlayTests
{
	/// <summary>
	/// Set by Load after each scene load, so these references hold only until the next Load or
	/// level change.
	/// </summary>
	RunnerController runner;
	GameManager game;
	AudioManager sound;
	/// <summary>
	/// Created after the scene loads, so it records only notifications posted from then on.
	/// </summary>
	Observed heard;

	void Load(string level, System.Action before = null)
	{
		Host.Reset();
		LevelScene.Register();
		Host.RegisterScene("MainMenu", () => { });
		// before runs after the scenes are registered but ahead of the load. Saved preferences and
		// replacement scene builders are therefore in place when the level's objects wake, and a
		// builder registered here replaces the default one.
		if (before != null) before();
		Application.LoadLevel(level);
		heard = Observed.Of("LevelHasStarted", "BlueStoneCollected", "MedallionCollected", "ResetCharacter", "GameOver", "RestartLevel", "LoadNextLevel", "LoadMainMenu");
		runner = (RunnerController)GameObject.FindWithTag("Player").GetComponent(typeof(RunnerController));
		game = (GameManager)GameObject.FindWithTag("gameManager").GetComponent(typeof(GameManager));
		sound = (AudioManager)GameObject.Find("_AudioManager").GetComponent(typeof(AudioManager));
	}

	void Start()
	{
		// 1.2 seconds covers the start-up wait; until the play tap the runner stays where it
		// stands.
		Host.Run(1.2f);
		LevelScene.Tap("PlayButtonGlobal");
		Host.Frame();
	}

	float X { get { return runner.transform.position.x; } }
	float Y { get { return runner.transform.position.y; } }
	/// <summary>
	/// Steps at most 1000 frames until done holds, then fails if it never does, so a missed event
	/// ends the test instead of hanging it.
	/// </summary>
	void RunUntil(System.Func<bool> done) { for (int i = 0; i < 1000 && !done(); i++) Host.Frame(); Assert.True(done()); }

	[Fact]
	public void RunnerStandsRunsJumpsHaltsGlidesAndLeans()
	{
		Load("Level_1");
		Host.Run(1.2f);
		float standX = X;
		Host.Run(0.5f);
		Assert.True(runner.stopping);
		Assert.Equal(standX, X, 2);

		LevelScene.Tap("PlayButtonGlobal");
		Assert.Contains("LevelHasStarted", heard.names);
		// Running speed is 14, so half a second after the tap the runner is about 7 units further
		// on.
		Host.Run(0.5f);
		Assert.True(runner.activateButtons);
		Assert.Equal(standX + 14 * 0.5f, X, 0);
		Assert.Equal(1f, Y, 2);

		LevelScene.Tap("JumpButton");                          // jump, then double jump at the top
		Host.Frame();
		// Jump speed 25 minus one 0.02 s frame of gravity 70 gives 23.6 on the first frame.
		Assert.Equal(25f - 70 * 0.02f, runner.moveVector.y, 1);
		Host.Run(0.3f);
		Assert.True(Y > 4);
		LevelScene.Tap("JumpButton");
		Host.Frame();
		Assert.Equal(1, game.doubleJumpCount);
		RunUntil(() => runner.character.velocity.y < 0);      // falling: the stop button, held, glides
		// Ten taps on ten frames stand in for holding the repeating stop button; ten 0.02 s frames
		// give the 0.2 s of glide time.
		for (int i = 0; i < 10; i++) { LevelScene.Tap("StopButton"); Host.Frame(); }
		Assert.True(runner.isHovering);
		Assert.True(Get<UIButton>("StopButton").repeat);
		Assert.Equal(0.2f, game.glideTime, 2);
		// Gliding limits the fall to about 5 units per second.
		Assert.True(runner.character.velocity.y >= -5.01f);
		RunUntil(() => runner.character.isGrounded);
		Assert.Equal(1f, Y, 2);

		LevelScene.Tap("StopButton");                          // halt on the ground, run again on the next tap
		Host.Run(1f);
		Assert.Equal(1, game.stopCount);
		float haltX = X;
		Host.Run(0.5f);
		Assert.Equal(haltX, X, 1);
		LevelScene.Tap("StopButton");
		Host.Run(0.5f);
		// The second tap starts the run again without counting another stop.
		Assert.Equal(1, game.stopCount);
		Assert.True(X > haltX + 5);

		LevelScene.Tap("LeanButton");                          // lean down, stand up after half a second
		Host.Frame();
		// Leaning cuts the character's height from 2 to 0.5.
		Assert.Equal(0.5f, runner.character.height);
		Host.Run(0.6f);
		Assert.Equal(2f, runner.character.height);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BlueStonesAndMedallionAreCollectedOnceAndComeBackOnReset()
	{
		Load("Level_1");
		Start();
		BlueStoneParticlePool pool = Get<BlueStoneParticlePool>("BlueStoneParticlePool");
		RunUntil(() => X > 19);                                // three stones two units apart
		Assert.Equal(3, game.collectedSoulShard);
		Assert.Equal(3, heard.names.FindAll(n => n == "BlueStoneCollected").Count);
		AudioSource stoneSound = sound.soundFXSource[9];
		Assert.Equal(stoneSound.clip, stoneSound.lastOneShot);
		Assert.Equal(1.2f, stoneSound.pitch, 3);                // 1, then +0.1 for each quick pickup
		for (int i = 0; i < 3; i++)
		{
			Transform stone = GameObject.Find("BlueStone_" + (i + 1)).transform;
			Assert.False(stone.Find("BlueStoneMesh").GetComponent<Renderer>().enabled);
			// Pool particles are handed out in pickup order, so particle i sits at the position of
			// stone i + 1.
			Assert.Equal(stone.position, pool.blueStoneParticlePool[i].transform.position);
			Assert.True(pool.blueStoneParticlePool[i].GetComponent<ParticleSystem>().isPlaying);
		}
		runner.transform.position = new Vector3(13, 1, 0);       // back through the first stone: counted once
		Host.Run(0.2f);
		Assert.Equal(3, game.collectedSoulShard);

		RunUntil(() => X > LevelScene.medallionX + 1);
		Assert.Equal(1, game.collectedMedallion);
		Assert.Contains("MedallionCollected", heard.names);
		Assert.Equal(sound.soundFXSource[10].clip, sound.soundFXSource[10].lastOneShot);
		Assert.False(GameObject.Find("MedallionMesh").GetComponent<Renderer>().enabled);
		Assert.Equal(LevelScene.medallionX, GameObject.Find("MedallionFX(Clone)").transform.position.x);

		RunUntil(() => X > LevelScene.checkPointX + 1);          // the checkpoint banks them
		Assert.Equal(3, game.totalCollectedSoulShard);
		Assert.Equal(1, game.totalCollectedMedallion);
		// Banking at the checkpoint moves the current counts into the totals and sets the current
		// counts back to 0.
		Assert.Equal(0, game.collectedSoulShard + game.collectedMedallion);

		RunUntil(() => heard.names.Contains("ResetCharacter"));  // died in the trap, back at the checkpoint
		// One frame lets the reset handlers turn the meshes back on.
		Host.Frame();
		Assert.True(GameObject.Find("BlueStoneMesh").GetComponent<Renderer>().enabled);
		Assert.True(GameObject.Find("MedallionMesh").GetComponent<Renderer>().enabled);
		// The medallion was banked before the death, so passing it again after the reset collects
		// it once more, giving 1.
		runner.transform.position = new Vector3(LevelScene.medallionX - 1, 1, 0);
		Host.Run(0.2f);
		Assert.Equal(1, game.collectedMedallion);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DeathsRespawnAtTheLastCheckpointUntilGameOver()
	{
		Load("Level_1");
		Start();
		SpriteText spirits = Get<SpriteText>("SpiritCounter");
		Assert.Equal("3", spirits.Text);
		Get<FallTrigger>("FallZone").deathTypeSelect = DeathType.Water;
		// Water sets the death type, so the runner stops moving sideways and sinks faster than 10
		// units per second.
		runner.transform.position = new Vector3(5, -18, 0);      // into the water: sinks
		Host.Run(0.1f);
		Assert.True(runner.isDeath);
		Assert.Equal(0f, runner.moveVector.x);
		Assert.True(runner.moveVector.y < -10);
		Assert.Equal(sound.soundFXSource[15].clip, sound.soundFXSource[15].lastOneShot);
		// Each death takes one spirit, and the life icon with the matching number plays its
		// transition.
		Assert.Equal(2, game.spiritCount);
		Assert.Equal("2", spirits.Text);
		Assert.Equal("Bring In Back", Get<UIPanel>("LifeIcon_3").lastTransition);
		Assert.Null(Get<UIPanel>("LifeIcon_2").lastTransition);
		Host.Run(2f);                                          // no checkpoint yet: back at the spawn point
		Assert.Equal(0f, X, 0);
		Host.Run(0.2f);
		Assert.False(runner.isDeath);

		// Dying in the trap clears the stones picked up since banking, while the 3 banked ones
		// stay.
		RunUntil(() => runner.isDeath);                        // the trap after the checkpoint and a stone
		Host.Frame();
		Assert.True(X < LevelScene.trapX && runner.moveVector.x < 0);
		Assert.Equal("death", GameObject.FindWithTag("characterMesh").animation.playing);
		Assert.Equal(sound.soundFXSource[11].clip, sound.soundFXSource[11].lastOneShot);
		Assert.Equal(1, game.spiritCount);
		Assert.Equal(0, game.collectedSoulShard);
		Assert.Equal(3, game.totalCollectedSoulShard);
		Assert.NotNull(GameObject.Find("GhostEffect(Clone)"));
		Assert.NotNull(GameObject.Find("DeathParticle(Clone)"));
		Assert.Equal("1", spirits.Text);
		Assert.Equal("Bring In Back", Get<UIPanel>("LifeIcon_2").lastTransition);
		Host.Run(2f);
		Assert.Equal(LevelScene.checkPointX, X, 0);
		// After the respawn the runner faces +x again.
		Assert.Equal(1f, runner.transform.TransformDirection(Vector3.forward).x, 3);
		Host.Run(0.5f);
		Assert.True(X > LevelScene.checkPointX + 3);

		RunUntil(() => runner.isDeath);                        // the third death ends the game
		Assert.Contains("GameOver", heard.names);
		// Counting resets before and after three seconds shows that no respawn follows game over.
		int resets = heard.names.FindAll(n => n == "ResetCharacter").Count;
		Host.Run(3f);
		Assert.Equal(resets, heard.names.FindAll(n => n == "ResetCharacter").Count);
		Assert.True(runner.isDeath);
		Assert.Equal("Bring In Forward", Get<UIPanel>("GameOverTextPanel").lastTransition);
		Assert.Equal("Bring In Forward", Get<UIPanel>("HomeRestartPanel").lastTransition);
		Assert.Equal("Dismiss Back", Get<UIPanel>("GlobalPanel_Buttons").lastTransition);
		Assert.Equal(0, game.totalCollectedSoulShard + game.totalCollectedMedallion);
		// On game over the theme is lowered to 0.2 volume.
		Assert.Equal(0.2f, GameObject.Find("MainThemeAudioSource(Clone)").audio.volume);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PauseResumeRestartNextLevelAndMainMenu()
	{
		Load("Level_1", () =>
		{
			// A saved star 2 with a saved position makes the level place a star panel at
			// Star_2_Point, at (-100, 80) with z -5. Star 1, with nothing saved, gets the empty
			// marker.
			PlayerPrefs.SetInt("Level_1_Star_2", 1);
			PlayerPrefs.SetFloat("Level_1_star_2_savedXPos", -100);
			PlayerPrefs.SetFloat("Level_1_star_2_savedYPos", 80);
		});
		Assert.Equal(new Vector3(-100, 80, -5), GameObject.Find("Star_2_Point").transform.localPosition);
		Assert.NotNull(GameObject.Find("Star_2_Point").transform.Find("StarObjectPanel(Clone)"));
		Assert.NotNull(GameObject.Find("Star_1_Point").transform.Find("StarEmpty(Clone)"));
		Assert.True(GameObject.Find("StopButton").activeSelf);
		AudioSource click = Get<AudioSource>("ButtonClickNormal");
		// One frame lets the buttons pick up the click sound in their start step.
		Host.Frame();
		Assert.Equal(click, Get<UIButton>("HomeButton").soundOnClick);
		Assert.Equal(click, Get<UIStateToggleBtn>("PauseButton").soundToPlay);

		UIStateToggleBtn pause = Get<UIStateToggleBtn>("PauseButton");
		LevelScene.Tap("PauseButton");                         // too early: only the toggle goes back
		Assert.Equal(0, pause.StateNum);
		Assert.Equal(1f, Time.timeScale);
		// Only after Start does a pause tap set timeScale to 0 and bring in the play panel.
		Start();
		LevelScene.Tap("PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Bring In Back", Get<UIPanel>("SemiTransparentBlockPanel").lastTransition);
		Assert.Equal("Bring In Forward", Get<UIPanel>("PlayPanel").lastTransition);
		float pausedX = X;
		Host.Run(0.4f);
		Assert.Equal(pausedX, X);
		LevelScene.Tap("PlayButton");                          // resumes after half a second of real time
		Assert.Equal(0, pause.StateNum);
		Assert.Equal("Bring In Back", Get<UIPanel>("PlayPanel").lastTransition);
		Host.Run(0.4f);
		Assert.Equal(0f, Time.timeScale);
		Host.Run(0.2f);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(X > pausedX);

		// Retry opens the restart question; after both taps, RestartLevel has been posted exactly
		// once.
		LevelScene.Tap("RetryLevelButton");
		LevelScene.Tap("RestartButton");
		Assert.Single(heard.names.FindAll(n => n == "RestartLevel"));
		// The reload falls between 0.9 and 1.1 s after the restart. A destroyed game manager tests
		// false.
		Host.Run(0.9f);
		Assert.True(game);
		Host.Run(0.2f);
		Assert.False(game);                                    // the level was loaded again
		Assert.Equal("Level_1", Application.loadedLevelName);

		// Each row gives the start level, the button tapped and the scene expected: 4 leads to 5,
		// 19 to 21, and 20 and the home button to the main menu.
		string[][] moves = { new[] { "Level_4", "NextLevelButton", "Level_5" }, new[] { "Level_19", "NextLevelButton", "Level_21" },
			new[] { "Level_20", "NextLevelButton", "MainMenu" }, new[] { "Level_7", "homeButton", "MainMenu" } };
		foreach (string[] move in moves)
		{
			Load(move[0]);
			Start();
			LevelScene.Tap(move[1]);
			Assert.Contains(move[2] == "MainMenu" ? "LoadMainMenu" : "LoadNextLevel", heard.names);
			Host.Run(1.1f);
			Assert.Equal(move[2], Application.loadedLevelName);
		}

		// Muted sound effects leave the home button without a click sound, and a level built with
		// allowToStop false has no stop button.
		Load("Level_3", () =>
		{
			PlayerPrefs.SetInt("MuteSoundFX", 1);
			Host.RegisterScene("Level_3", () => { LevelScene.Build(3); Get<GameManager>("_GameManager").allowToStop = false; });
		});
		Host.Frame();
		Assert.Null(GameObject.Find("StopButton"));
		Assert.Null(Get<UIButton>("HomeButton").soundOnClick);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SoundsAndMainThemeFollowTheMuteSettingsAndLevels()
	{
		Load("Level_1");
		// Sound source 12 is the JumpSound object, and a jump plays its clip at a pitch between
		// 1.5 and 1.8.
		Assert.Equal(sound.soundFXSource[12], Get<AudioSource>("JumpSound"));
		GameObject theme = GameObject.Find("MainThemeAudioSource(Clone)");
		Assert.True(theme.audio.isPlaying);
		Assert.Equal("theme_world_1", theme.audio.clip.name);
		Assert.False(Get<AudioSource>("AmbianceSoundFX").isPlaying);
		Start();
		Host.Run(0.2f);
		LevelScene.Tap("JumpButton");
		Host.Frame();
		AudioSource jump = sound.soundFXSource[12];
		Assert.Equal(jump.clip, jump.lastOneShot);
		Assert.InRange(jump.pitch, 1.5f, 1.8f);
		GameObject.FindWithTag("characterMesh").SendMessage("FootStepSound");   // the run animation's event, in the air
		Assert.Null(sound.soundFXSource[8].lastOneShot);
		// After a second the runner is on the ground, so the same event plays footsteps through
		// source 8.
		Host.Run(1f);
		GameObject.FindWithTag("characterMesh").SendMessage("FootStepSound");
		Assert.Equal(sound.soundFXSource[8].clip, sound.soundFXSource[8].lastOneShot);
		Assert.InRange(sound.soundFXSource[8].pitch, 0.8f, 1.1f);

		Application.LoadLevel("Level_2");                      // the same theme plays on
		Host.Frame();
		Assert.Equal(theme, GameObject.Find("MainThemeAudioSource(Clone)"));
		Application.LoadLevel("Level_11");                     // world 2: a new theme
		Host.Frame();
		// Within one world the theme object survives the load; moving to world 2 destroys it and
		// clones a new one.
		Assert.False(theme);
		Assert.Equal("theme_world_2", GameObject.Find("MainThemeAudioSource(Clone)").audio.clip.name);

		// With music muted there is no theme, and the world 3 ambiance plays instead.
		Load("Level_21", () => PlayerPrefs.SetInt("MuteMusic", 1));
		Assert.Null(GameObject.Find("MainThemeAudioSource(Clone)"));
		Assert.True(Get<AudioSource>("AmbianceSoundFX").isPlaying);
		Assert.Equal("ambiance_World_3", Get<AudioSource>("AmbianceSoundFX").clip.name);

		// With sound effects muted there is no JumpSound object, and after the first distance
		// check at about a second the 3D sound's AudioSource has been removed.
		Load("Level_1", () => PlayerPrefs.SetInt("MuteSoundFX", 1));
		Assert.True(sound.muteSound);
		Assert.Null(GameObject.Find("JumpSound"));
		GameObject fire = LevelScene.Make("Fire", "Untagged", Vector3.zero);
		LevelScene.Add<AudioSource>(fire);
		LevelScene.Add<DistanceCheck>(fire);
		LevelScene.Add<Play3DSound>(fire);
		Host.Run(1.1f);
		Assert.Null(fire.GetComponent<AudioSource>());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void NoDoubleJumpOrLeanWhereTheLevelForbidsThem()
	{
		Load("Level_2", () => Host.RegisterScene("Level_2", () =>
		{
			LevelScene.Build(2);
			GameManager g = Get<GameManager>("_GameManager");
			g.allowToDoubleJump = g.allowToLeanDown = false;
		}));
		Start();
		Host.Run(0.2f);
		LevelScene.Tap("LeanButton");
		Host.Frame();
		Assert.Equal(2f, runner.character.height);
		LevelScene.Tap("JumpButton");
		Host.Run(0.3f);
		LevelScene.Tap("JumpButton");
		Host.Frame();
		Assert.Equal(0, game.doubleJumpCount);
		// The second tap leaves the upward speed below 10, so no second jump speed was applied.
		Assert.True(runner.moveVector.y < 10);
	}

	/// <summary>
	/// Makes an object named and tagged with tag, with a 1 by 4 by 10 trigger box at the given
	/// point for the runner to run into.
	/// </summary>
	GameObject Trigger(string tag, Vector3 at)
	{
		GameObject go = LevelScene.Make(tag, tag, at);
		LevelScene.Box(go, new Vector3(1, 4, 10), true);
		return go;
	}

	[Fact]
	public void ModeTriggersChangeTheMotion()
	{
		Load("Level_1");
		Start();
		// The trigger is placed 3.2 units ahead; once climbing, the runner rises 6 units a second,
		// 1.2 in 0.2 s.
		Trigger("climbUpMode", new Vector3(X + 3.2f, 2, 0));   // climb a wall straight up
		Host.Run(0.3f);
		Assert.Equal(ModeState.CLIMBUP, runner.characterMode);
		float climbY = Y;
		Host.Run(0.2f);
		Assert.Equal(6f * 0.2f, Y - climbY, 1);

		// rotationDirection -1 turns the runner back to normal running, now toward -x.
		LevelScene.Add<DefaultModeDirectionChanger>(Trigger("defaultMode", new Vector3(X, Y, 0))).rotationDirection = -1;
		Host.Run(0.5f);                                        // back to running, now along -x
		Assert.Equal(ModeState.DEFAULT, runner.characterMode);
		Assert.Equal(-1, runner.rotationDirection);
		float backX = X;
		Host.Run(0.3f);
		Assert.True(X < backX - 3);

		Vector3 ledge = new Vector3(X - 2, 3, 0);              // pull up onto a ledge, controls back afterwards
		Trigger("pullUpReverse", ledge);
		RunUntil(() => !runner.activateButtons);
		// Pulling up sets the runner exactly on the ledge point and keeps the controls off for
		// between 0.8 and 0.9 s.
		Assert.Equal(ledge, runner.transform.position);
		Host.Run(0.8f);
		Assert.False(runner.activateButtons);
		Host.Run(0.1f);
		Assert.True(runner.activateButtons);
		RunUntil(() => runner.character.isGrounded);

		GameObject mushroom = Trigger("jumpingPlatform", new Vector3(X - 2, 1, 0));
		JumpingPlatform platform = LevelScene.Add<JumpingPlatform>(mushroom);
		// xForce and yForce become the runner's move vector: -10 sideways, and more than 30 upward
		// after 0.2 s.
		platform.xForce = -10;
		platform.yForce = 40;
		platform.mushroomMesh = mushroom;
		LevelScene.Add<Animation>(mushroom);
		Host.Run(0.2f);
		Assert.True(runner.isStillPlatformJumping);
		Assert.Equal(-10f, runner.moveVector.x);
		Assert.True(runner.moveVector.y > 30);
		Assert.True(mushroom.animation.isPlaying);
		Assert.NotNull(sound.soundFXSource[16].lastOneShot);
		Assert.Empty(Host.errors);
	}
}

// A listener for the notifications the game posts (the host's ear, not a game class).
