using UnityEngine;
using Xunit;

// Job 16: effects. Job 17: HUD placement and texts.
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
		Assert.Equal(new Vector3(0, -0.8f, 0), dust.transform.localPosition);
		Assert.Equal(0.3f, dust.startColor.a);
		Host.Run(1);
		Assert.False(dust.enableEmission);   // standing
		W.Play();
		Host.Run(0.3f);
		Assert.True(dust.enableEmission && dust.isPlaying);
		Assert.False(trail.enableEmission);
		while (W.X < 10) Host.Frame();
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
		Transform confetti = W.Build(() =>
		{
			GameObject go = W.Obj("ConfettiFX", 0);
			W.Obj("ConfettiPoint_1", -2, 3, go);
			W.Obj("ConfettiPoint_2", 2, 3, go);
			ConfettiRePosiiton reposition = LevelScene.Add<ConfettiRePosiiton>(go);
			reposition.confettiParticle = LevelScene.Prefab("Confetti", typeof(ParticleSystem));
			reposition.confettiParticleSystem = new ParticleSystem[2];
			return go.transform;
		});
		Host.Frame();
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
		Assert.Equal(W.Runner.transform.position, confetti.position);
		Assert.True(confetti.GetComponent<ConfettiRePosiiton>().confettiParticleSystem[1].isPlaying);
	}

	[Fact]
	public void SnowRidesAboveTheCameraHolderAndDeadParticlesAreRemoved()
	{
		W.Level();
		ParticleSystem sparks = null;
		Transform snow = W.Build(() =>
		{
			sparks = LevelScene.Add<ParticleSystem>(W.Obj("Sparks", 5));
			sparks.loop = false;
			sparks.duration = 0.5f;
			sparks.Play();
			LevelScene.Add<ParticleDestroyer>(sparks.gameObject);
			GameObject go = W.Obj("SnowParticle", 10, 0);
			LevelScene.Add<SnowParticlleAttachToCamera>(go);
			return go.transform;
		});
		Transform holder = GameObject.Find("CameraHolder").transform;
		Assert.Equal(holder, snow.parent);
		Assert.Equal(holder.position.y + 100, snow.position.y);
		Vector3 offset = snow.position - holder.position;
		Host.Run(0.3f);
		Assert.True(sparks.gameObject);
		W.Play();
		Host.Run(1);
		Assert.False(sparks.gameObject);
		Assert.Equal(offset, snow.position - holder.position);
		Assert.True(holder.position.x > 5);
	}

	[Fact]
	public void HudPiecesArePlacedThroughTheirCameras()
	{
		W.Level();
		Host.Build(() =>
		{
			LevelScene.Add<ButtonAlignment>(W.Obj("TopLeftPivot", 0));
			LevelScene.Add<FitToScreenBorder>(W.Obj("TopCentrePivot", 0)).alignPoint = AlignPoint.up;
			LevelScene.Add<FitToScreenBorder>(W.Obj("BottomCentrePivot", 0)).alignPoint = AlignPoint.down;
			LevelScene.Add<ParentToGUIPoint>(W.Obj("ScoreLabel", 0)).transformName = "ScoreTextPoint";
			LevelScene.Add<GlobalParentToPanel>(W.Obj("LifeLabel", 0)).targetPanelName = "GlobalPanel_LifeIcon";
			LevelScene.Add<SunShineTurn>(W.Obj("SunShine", 0));
			LevelScene.Add<Camera>(W.Obj("LoadingCamera", 0, 0));
			LevelScene.Add<LoadingSceneAppiPosition>(W.Obj("LoadingLogo", 0));
			LevelScene.Add<LoadingTextPosition>(W.Obj("LoadingText", 0));
		});
		Host.Run(1);
		Assert.Equal(new Vector3(-640, 360, -975), GameObject.Find("TopLeftPivot").transform.position);
		Assert.Equal(new Vector3(0, 360, -975), GameObject.Find("TopCentrePivot").transform.position);
		Assert.Equal(new Vector3(0, -360, -975), GameObject.Find("BottomCentrePivot").transform.position);
		Assert.Equal("ScoreTextPoint", GameObject.Find("ScoreLabel").transform.parent.name);
		Assert.Equal("GlobalPanel_LifeIcon", GameObject.Find("LifeLabel").transform.parent.name);
		Assert.Equal(345, GameObject.Find("SunShine").transform.eulerAngles.z, 1);
		float halfHeight = 30 * (float)System.Math.Tan(System.Math.PI / 6), halfWidth = halfHeight * 1280 / 720;
		Assert.Equal(new Vector3(-halfWidth, -halfHeight, 30), GameObject.Find("LoadingLogo").transform.position);
		Assert.Equal(new Vector3(halfWidth, -halfHeight, 30), GameObject.Find("LoadingText").transform.position);
	}

	static void Texts(string suffix)
	{
		Host.Build(() =>
		{
			LevelScene.Add<SpriteText>(W.Obj("LevelName" + suffix, 0));
			LevelScene.Add<LevelNameText>(GameObject.Find("LevelName" + suffix));
			LevelScene.Add<SpriteText>(W.Obj("NewScore" + suffix, 0));
			LevelScene.Add<NewScoreTextChange>(GameObject.Find("NewScore" + suffix));
			GameOverTextChange gameOver = LevelScene.Add<GameOverTextChange>(W.Obj("GameOver" + suffix, 0));
			gameOver.textPrimary = LevelScene.Add<SpriteText>(W.Obj("GameOverPrimary" + suffix, 0));
			gameOver.textSecondary = LevelScene.Add<SpriteText>(W.Obj("GameOverSecondary" + suffix, 0));
		});
	}

	static string Text(string name) { return W.Get<SpriteText>(name).Text; }

	[Fact]
	public void LevelNameAndGameOverTextsShowTheSavedLanguage()
	{
		W.Level(7);
		Texts("EN");
		PlayerPrefs.SetString("Language", "TR");
		Texts("TR");
		Assert.Equal("- Level 7 -", Text("LevelNameEN"));
		Assert.Equal("New\nRecord", Text("NewScoreEN"));
		Assert.Equal("GAME OVER", Text("GameOverPrimaryEN"));
		Assert.Equal("Do You Want To Retry?", Text("GameOverSecondaryEN"));
		Assert.Equal("- Seviye 7 -", Text("LevelNameTR"));
		Assert.Equal("Yeni\nRekor", Text("NewScoreTR"));
		Assert.Equal("OYUN BİTTİ", Text("GameOverPrimaryTR"));
		Assert.Equal("Tekrar Denemek İster misin?", Text("GameOverSecondaryTR"));
	}

	// the GUIText object a Show* script made, given its own name
	static GUIText Display(string name)
	{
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
		Assert.Equal("collcted3      total0", soul.text);
		Assert.Equal(Time.time.ToString("f2"), passed.text);
		Assert.Matches(@"^5\d\.\d\d$", Display("FpsText").text);   // 50 frames a second
		Assert.Matches(@"^5\d\.\d$", Text("FpsEZGUI"));
		Assert.Equal(new Vector3(0, 360, -980), GameObject.Find("FpsEZGUI").transform.position);
		while (W.X < 31) Host.Frame();
		string passedAt = passed.text;
		while (W.X < 45) Host.Frame();
		Assert.Equal(passedAt, passed.text);
		Assert.Equal("collcted0      total3", soul.text);
	}
}
