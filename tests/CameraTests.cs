/*
 * Three xUnit facts step the level scene frame by frame and check the camera rig against the
 * runner. They cover its follow window, depth and look-ahead angle, the shake and hold after
 * W.Die, zoom after the SpeedUp and SpeedDown posts, hovering after EndOfLevel, and field of view
 * and GUI size scaled to a 1280x600 screen. Rig and Main look their objects up by name on each
 * use, so they see whatever scene is loaded at that moment. FogInRender records the fog flag
 * inside the main camera's render, so the last fact can tell fog during rendering from fog
 * afterwards.
 */
using UnityEngine;
using Xunit;

// The camera.
public class CameraTests
{
	static Transform Rig()
	{
		return GameObject.Find("CameraHolder").transform;
	}

	static Transform Main { get { return GameObject.Find("Main Camera").transform; } }

	/// <summary>
	/// The window is lopsided: x within 3 either way, y from 7 below to 2.5 above. For a runner at
	/// (45, 1) the holder must lie within x 42..48 and y -6..3.5.
	/// </summary>
	static void AssertFollows(Transform holder)
	{
		Vector3 runner = W.Runner.transform.position;
		Assert.InRange(holder.position.x, runner.x - 3, runner.x + 3);
		Assert.InRange(holder.position.y, runner.y - 7, runner.y + 2.5f);
	}

	[Fact]
	public void CameraFollowsTheRunnerLookingAheadHoldsAtADeathAndGoesToTheCheckpoint()
	{
		W.Level();
		Transform holder = Rig();
		W.Play();
		while (W.X < 45) Host.Frame();
		AssertFollows(holder);
		Assert.InRange(holder.position.z, -22.5f, -20);
		Assert.InRange(Main.localEulerAngles.y, 19, 20.5f);   // looking ahead in the running direction

		W.Die();
		Host.Frame();
		Assert.NotEqual(0, Main.localPosition.x);   // shaking
		Host.Run(1);
		Vector3 held = holder.position;
		Host.Run(0.8f);
		// Over 0.8 s the holder moves less than 0.3 while the runner is more than 15 away, so the
		// rig holds its place instead of following.
		Assert.True(Vector3.Distance(held, holder.position) < 0.3f);
		Assert.True(Vector3.Distance(W.Runner.transform.position, holder.position) > 15);
		Host.Run(0.4f);   // respawned at the checkpoint
		Assert.Equal(Vector3.zero, Main.localPosition);
		// The third argument is the number of decimal places, so the holder's x rounded to whole
		// units must equal checkPointX.
		Assert.Equal(LevelScene.checkPointX, holder.position.x, 0);
		Host.Run(1);
		AssertFollows(holder);
	}

	[Fact]
	public void CameraZoomsOnSpeedUpAndDownAndCirclesAfterEndOfLevel()
	{
		W.Level();
		Transform holder = Rig();
		W.Play();
		Host.Run(1.5f);
		W.Post("SpeedUp");
		Host.Run(1.5f);
		// With SpeedUp the holder pulls back to z -28.5..-27.5; SpeedDown returns it to the
		// -22.5..-21.5 band seen while running normally.
		Assert.InRange(holder.position.z, -28.5f, -27.5f);
		W.Post("SpeedDown");
		Host.Run(1.5f);
		Assert.InRange(holder.position.z, -22.5f, -21.5f);

		W.Post("EndOfLevel");
		Host.Run(2.9f);
		// After EndOfLevel the holder comes in close, to z -13..-11.9; CameraHover is still at
		// rest then and only moves within the following 0.5 s.
		Assert.InRange(holder.position.z, -13, -11.9f);
		Transform hover = GameObject.Find("CameraHover").transform;
		Assert.Equal(Vector3.zero, hover.localPosition);
		Host.Run(0.5f);
		Assert.NotEqual(Vector3.zero, hover.localPosition);
		W.Post("SuperLeanDown");
		Host.Frame();
		Assert.NotEqual(0, Main.localPosition.y);   // a shake up and down
	}

	[Fact]
	public void CamerasFitTheTargetRatioFogIsOffForTheirRenderAndTheLookFollowsItsTarget()
	{
		W.Level();
		Screen.width = 1280;
		Screen.height = 600;
		Application.LoadLevel("Level_1");   // the scene's main and GUI cameras wake at this ratio
		Host.Frame();
		Camera capped = null;
		Transform look = null;
		Host.Build(() =>
		{
			(capped = LevelScene.Add<Camera>(W.Obj("CappedCamera", 0))).fieldOfView = 45;
			RatioFixMainCamera fix = LevelScene.Add<RatioFixMainCamera>(capped.gameObject);
			fix.useMaxThisRatio = true;
			fix.fovMax = 30;
			look = W.Obj("Looker", 0, 5).transform;
			LevelScene.Add<CharacterMouseLook>(look.gameObject).targetTransform = GameObject.FindWithTag("Player").transform;
		});
		// 1280/600 is about 2.1333, so the expected field of view is 45 * 1.78 / 2.1333 = 37.547,
		// checked to three decimals.
		Assert.Equal(45 * 1.78f / (1280f / 600), Camera.main.fieldOfView, 3);
		// With useMaxThisRatio the scaled value is capped at fovMax, so this camera shows 30
		// instead of its scaled 45.
		Assert.Equal(30, capped.fieldOfView);
		// The GUI camera's size scales the same way: 360 * 1.78 / 2.1333 = 300.375.
		Assert.Equal(360 * 1.78f / (1280f / 600), GameObject.FindWithTag("guiCam").camera.orthographicSize, 3);

		RenderSettings.fog = true;
		FogInRender probe = LevelScene.Add<FogInRender>(GameObject.Find("Main Camera"));   // after its DisableFog
		Host.Frame();
		// The probe saw fog off during the render while the global flag is true again afterwards,
		// so fog is switched off only around the render.
		Assert.False(probe.fog);
		Assert.True(RenderSettings.fog);
		Assert.Equal((GameObject.FindWithTag("Player").transform.position - look.position).normalized, look.TransformDirection(Vector3.forward));
	}
}

// What the fog was while the camera it sits on rendered.
public class FogInRender : MonoBehaviour
{
	/// <summary>
	/// Starts true so that a probe whose OnPreRender never ran fails the Assert.False check.
	/// </summary>
	public bool fog = true;
	void OnPreRender() { fog = RenderSettings.fog; }
}
