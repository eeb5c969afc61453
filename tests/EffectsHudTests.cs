/*
 * Facts for particle effects and the HUD. The effects are dust and a trail on the runner, confetti
 * at the finish, snow carried by the camera holder, and medallion sparks that disappear after
 * playing. The HUD checks cover panels placed from the GUI camera's orthographic size, level and
 * game-over texts in the saved language, and counters for soul shards, passed time and frames per
 * second. Text reads a SpriteText's string. Display renames the object it finds, so each call
 * reaches a different "FPS Display" object and the order of calls decides which counter each name
 * goes to.
 */
using UnityEngine;
using Xunit;

// Effects; HUD placement and texts.
public class EffectsHudTests
{
	[Fact]
	public void DustAtTheFeetWhileRunningAndTrailOnFastPlatformJumps()
	{
		W.Level();
		W.Build(() => W.Trigger("JumpingPlatform", 10, 1, "jumpingPlatform"));
		W.Runner.platformJump_XSpeed = 20;
		W.Runner.platformJump_YSpeed = 30;
		ParticleSystem dust = W.Get<ParticleSystem>("DustParticle(Clone)"), trail = W.Get<ParticleSystem>("TrailParticle(Clone)");
		Assert.Equal(W.Runner.transform, dust.transform.parent);
		// The dust is parented to the runner and sits 0.8 below its origin.
		Assert.Equal(new Vector3(0, -0.8f, 0), dust.transform.localPosition);
		// Level 1 dust starts at alpha 0.3; the check after loading level 11 expects 0.8, so the
		// value differs between levels.
		Assert.Equal(0.3f, dust.startColor.a);
		Host.Run(1);
		Assert.False(dust.enableEmission);   // standing
		W.Play();
		Host.Run(0.3f);
		Assert.True(dust.enableEmission && dust.isPlaying);
		Assert.False(trail.enableEmission);
		while (W.X < 10) Host.Frame();
		// One more frame after x passes 10, where the JumpingPlatform object sits, before the
		// trail is expected to emit.
		Host.Frame();
		Assert.True(trail.enableEmission);
		Assert.False(dust.enableEmission);   // in the air

		W.Level(11);
		Assert.Equal(0.8f, W.Get<ParticleSystem>("DustParticle(Clone)").startColor.a);
	}

	[Fact]
	public void ConfettiWaitsAtTheFinishThenPlaysAtTheStoppedRunner()
	{
		W.Level();
		Transform confetti = GameObject.Find("ConfettiFX").transform;
		// Before the finish the confetti holder waits 5 above the level's end point, and its first
		// emitter sits at (endX - 2, 7) under ConfettiPoint_1.
		Assert.Equal(new Vector3(LevelScene.endX, 5, 0), confetti.position);
		ParticleSystem first = W.Get<ParticleSystem>("Confetti(Clone)");
		Assert.Equal("ConfettiPoint_1", first.transform.parent.name);
		Assert.Equal(new Vector3(LevelScene.endX - 2, 7, 0), first.transform.position);
		W.Play();
		Host.Run(1);
		W.Post("EndOfLevel");
		Host.Frame();
		Assert.False(first.isPlaying);   // the runner is still slowing down
		Host.Run(2);
		Assert.True(first.isPlaying);
		// Once playing, the holder has moved to the runner's position, and the second emitter in
		// its array plays too.
		Assert.Equal(W.Runner.transform.position, confetti.position);
		Assert.True(confetti.GetComponent<ConfettiRePosiiton>().confettiParticleSystem[1].isPlaying);
	}

	[Fact]
	public void SnowRidesAboveTheCameraHolderAndDeadParticlesAreRemoved()
	{
		W.Level();
		Transform snow = W.Build(() =>
		{
			GameObject go = W.Obj("SnowParticle", 10, 0);
			LevelScene.Add<SnowParticlleAttachToCamera>(go);
			return go.transform;
		});
		Transform holder = GameObject.Find("CameraHolder").transform;
		Assert.Equal(holder, snow.parent);
		// The snow hangs 100 units above the holder, and the offset saved here must be unchanged
		// after the holder has travelled past x 5.
		Assert.Equal(holder.position.y + 100, snow.position.y);
		Vector3 offset = snow.position - holder.position;
		W.MoveTo(LevelScene.medallionX);   // the medallion's one-shot effect plays as it is made, for its 1 s
		GameObject sparks = GameObject.Find("MedallionFX(Clone)");
		Assert.True(sparks.GetComponent<ParticleSystem>().isPlaying);
		Host.Run(0.9f);
		// A destroyed Unity object converts to false, so the sparks still exist at 0.9 s and are
		// gone by 1.1 s.
		Assert.True(sparks);
		Host.Run(0.2f);
		Assert.False(sparks);
		Assert.Equal(offset, snow.position - holder.position);
		Assert.True(holder.position.x > 5);
	}

	[Fact]
	public void HudPiecesArePlacedThroughTheirCameras()
	{
		W.Level();
		Host.Run(1);
		// 1280/720 is about 1.7778, so size = 1.78 / 1.7778 * 360 = 360.45.
		float size = 1.78f / (1280f / 720f) * 360;   // GuiCamOrthoScaleFactor on the GUI camera
		Assert.Equal(size, GameObject.FindWithTag("guiCam").camera.orthographicSize);
		// The life icon sits at the top-left corner of the GUI view: x = -360.45 * 1.7778 = -640.8
		// and y = 360.45, at depth -975.
		Assert.Equal(new Vector3(-size * 1280 / 720, size, -975), GameObject.Find("GlobalPanel_LifeIcon").transform.position);
		Assert.Equal(new Vector3(0, size, -975), GameObject.Find("GameOverTextPanel").transform.position);
		Assert.Equal(new Vector3(0, -size, -975), GameObject.Find("HomeRestartPanel").transform.position);
		Assert.Equal("MainScorePanel", GameObject.Find("ScoreTextPoint").transform.parent.name);
		Assert.Equal("GlobalPanel_LifeIcon", GameObject.Find("PAUSE_LIFE_ICONS").transform.parent.name);
		Assert.Equal("GlobalPanel_Buttons", GameObject.Find("DirectionButtonsPivot").transform.parent.name);
		// The sunshine's z rotation must be 345 when rounded to one decimal place.
		Assert.Equal(345, GameObject.Find("PlayButtonSunShine(Clone)").transform.eulerAngles.z, 1);
	}

	static string Text(string name) { return W.Get<SpriteText>(name).Text; }

	[Fact]
	public void LevelNameAndGameOverTextsShowTheSavedLanguage()
	{
		W.Level(7);
		Assert.Equal("- Level 7 -", Text("LevelName"));
		Assert.Equal("GAME OVER", Text("GameOverText"));
		Assert.Equal("Do You Want To Retry?", Text("RetryQuestionText"));
		PlayerPrefs.SetString("Language", "TR");
		// Reloading the level after saving "TR" as the language makes the same three texts come up
		// in Turkish, with the level number kept.
		Application.LoadLevel("Level_7");
		Assert.Equal("- Seviye 7 -", Text("LevelName"));
		Assert.Equal("OYUN BİTTİ", Text("GameOverText"));
		Assert.Equal("Tekrar Denemek İster misin?", Text("RetryQuestionText"));
	}

	// the GUIText object a Show* script made, given its own name
	static GUIText Display(string name)
	{
		// GameObject.Find returns one match; renaming it lets the next call reach another object
		// still named "FPS Display".
		GameObject go = GameObject.Find("FPS Display");
		go.name = name;
		return go.guiText;
	}

	[Fact]
	public void FpsPassedTimeAndSoulShardCountersShowTheirValues()
	{
		W.Level();
		Host.Build(() =>
		{
			LevelScene.Add<ShowSoulShard>(W.Obj("SoulShardCounter", 0)).manager = GameObject.Find("_GameManager");
			LevelScene.Add<ShowPassedTime>(W.Trigger("PassedTimeLine", 30));
			LevelScene.Add<ShowFps>(W.Obj("Fps", 0));
			LevelScene.Add<SpriteText>(W.Obj("FpsEZGUI", 0));
			LevelScene.Add<ShowFpsEZGUI>(GameObject.Find("FpsEZGUI"));
		});
		Host.Frame();
		GUIText soul = Display("SoulShardText"), passed = Display("PassedTimeText");
		W.Play();
		while (W.X < 25) Host.Frame();
		// At x 25 three shards are in the collected count and the total is 0; by x 45 they have
		// moved over to the total.
		Assert.Equal("collcted3      total0", soul.text);
		// The passed-time text is Time.time with two decimals, while the fps texts are matched by
		// pattern to two and one decimals.
		Assert.Equal(Time.time.ToString("f2"), passed.text);
		Assert.Matches(@"^5\d\.\d\d$", Display("FpsText").text);   // 50 frames a second
		Assert.Matches(@"^5\d\.\d$", Text("FpsEZGUI"));
		// The FpsEZGUI text sits at the top centre of the GUI camera's view, at depth -980.
		Assert.Equal(new Vector3(0, GameObject.FindWithTag("guiCam").camera.orthographicSize, -980), GameObject.Find("FpsEZGUI").transform.position);
		while (W.X < 31) Host.Frame();
		string passedAt = passed.text;
		while (W.X < 45) Host.Frame();
		// Past the PassedTimeLine object at x 30 the text stops changing between x 31 and x 45.
		Assert.Equal(passedAt, passed.text);
		Assert.Equal("collcted0      total3", soul.text);
	}
}
