using UnityEngine;
using Xunit;

public class TheEndTests
{
	// Level_29's next-level button loads The End ("Level_31"), which turns world 3's theme back up; the runner
	// runs by itself, lands, jumps, double-jumps, turns round at both ends and dances at the Idle trigger the second
	// time it meets it; the camera circles.
	[Fact]
	public void TheEndRunnerFollowsItsTriggers()
	{
		W.Level(29);
		MenuScenes.Register();
		AudioSource theme = GameObject.Find("MainThemeAudioSource(Clone)").audio;
		W.Post("EndOfLevel");
		// After EndOfLevel the theme drops to 0.05. The End turns it back up to 1.
		Host.Run(1.1f);
		Assert.Equal(0.05f, theme.volume);
		LevelScene.Tap("NextLevelButton");
		// At most 100 frames are allowed for the load to finish.
		for (int i = 0; i < 100 && Application.loadedLevelName != "Level_31"; i++) Host.Frame();
		Assert.Equal("Level_31", Application.loadedLevelName);
		Assert.True(theme);
		Assert.Equal(1f, theme.volume);
		GameObject go = GameObject.FindWithTag("Player");
		RunnerController_TheEnd runner = go.GetComponent<RunnerController_TheEnd>();
		Animation anim = GameObject.FindWithTag("characterMesh").animation;
		Host.Run(0.5f);
		// After 0.5 s the runner has landed at y 0 and runs at 9 along x.
		Assert.Equal(0f, go.transform.position.y, 1);   // fell and landed
		Assert.Equal(9f, runner.character.velocity.x, 1);
		Assert.Equal("run", anim.playing);

		while (go.transform.position.x < 10) Host.Frame();   // the Jump trigger
		Host.Run(0.1f);
		Assert.Equal(20f, runner.jumpSpeed);
		Assert.True(go.transform.position.y > 1);
		while (go.transform.position.x < 12.3f) Host.Frame();   // the DoubleJump trigger, met in the air
		Assert.Equal("doubleJump", anim.playing);
		Host.Run(0.4f);
		runner.positive_y = true;   // no more jumps in the air
		Host.Frame();
		Assert.True(go.transform.position.y > 0.5f && runner.character.velocity.y < 0);
		Host.Run(1.5f);
		Assert.Equal("run", anim.playing);   // landed again

		Host.Run(3);   // past Idle (once) to the right end
		Assert.Equal(-1, runner.rotationDirection);
		Assert.True(go.transform.position.x < 40);
		Host.Run(7);   // to the left end and back
		Assert.Equal(1, runner.rotationDirection);
		while (go.transform.position.x < 25) Host.Frame();   // Idle, the second time
		// At the second Idle the runner dances in place for about 2.5 s, then runs on.
		Host.Run(1.1f);
		float stoppedAt = go.transform.position.x;
		Assert.Equal("finishLevel", anim.playing);
		Host.Run(2.5f);
		Assert.Equal(stoppedAt, go.transform.position.x, 2);
		Host.Run(0.6f);
		Assert.Equal("run", anim.playing);
		Assert.True(go.transform.position.x > stoppedAt + 1);

		Transform cam = Camera.main.transform;   // CameraHoverTheEnd
		// The camera circles with radius 1 around (0, 2, -15), at an angle of Time.time/2.
		Assert.Equal(new Vector3(Mathf.Sin(Time.time / 2), Mathf.Cos(Time.time / 2) - 1 + 3, -15), cam.localPosition);
		Assert.Equal("or a new beginning...", GameObject.Find("TheEndText").GetComponent<SpriteText>().Text);
		Assert.Empty(Host.errors);
	}

	// A Stop trigger halts the runner; triggers met against their direction do nothing.
	[Fact]
	public void TheEndStopTriggerHaltsOnlyInItsDirection()
	{
		Host.Reset();
		MenuScenes.Register();
		// This object survives the load under the name "_AudioManager", and The End must not treat
		// it as its own.
		Object.DontDestroyOnLoad(new GameObject("_AudioManager"));   // another scene's audio manager, not The End's
		Application.LoadLevel("Level_31");
		Host.Build(() =>
		{
			foreach (int dir in new[] { -1, 1 })
			{
				GameObject stop = new GameObject("Stop", typeof(BoxCollider), typeof(AutomaticMovement));
				// The stop at x 3 faces -1, so the runner moving right passes it. The stop at x 5
				// faces +1 and halts it between 5 and 7.
				stop.transform.position = new Vector3(dir == 1 ? 5 : 3, 0, 0);
				BoxCollider box = stop.GetComponent<BoxCollider>();
				box.isTrigger = true;
				box.size = new Vector3(0.5f, 10, 10);
				stop.GetComponent<AutomaticMovement>().movement = Movement.Stop;
				stop.GetComponent<AutomaticMovement>().currentDirection = dir;
			}
		});
		GameObject go = GameObject.FindWithTag("Player");
		Host.Run(2);
		Assert.True(go.GetComponent<RunnerController_TheEnd>().stopping);
		Assert.InRange(go.transform.position.x, 5, 7);
		Host.Run(2);
		Assert.InRange(go.transform.position.x, 5, 7);
		Assert.Empty(Host.errors);
	}
}
