/*
 * Drives hazard and level-object behaviours frame by frame in a small built level and checks their
 * effects through positions, renderers, colliders, game counters and posted notifications. Each
 * test calls W.Level, creates its objects inside Host.Build, then advances time with Host.Frame or
 * Host.Run and asserts at chosen moments. Several tests finish with W.DieAndRespawn to check that
 * every object it touched returns to its built state for the next life. Small static helpers build
 * the shared swipe input, the breakable box and the distance-gated object that the tests reuse.
 */
using UnityEngine;
using Xunit;

// Level objects and hazards.
public class HazardTests
{
	// a super lean down: a jump, then a swipe down in the air; the runner rolls onto what is below it
	static void SuperLeanDownOnto(float x)
	{
		while (W.X < x - 3) Host.Frame();
		// The loop above stops three units short of x, so the jump and the roll that follows carry
		// the runner onto the object at x.
		LevelScene.Tap("JumpButton");
		// A tenth of a second lets the runner leave the ground, so the swipe below is made in the
		// air.
		Host.Run(0.1f);
		Input.touches.Add(new Touch(TouchPhase.Began, new Vector2(100, 300)));
		Host.Frame();
		// The touch is replaced rather than added, so it stays one finger moving from y 300 to y
		// 200, a downward swipe of 100 pixels.
		Input.touches[0] = new Touch(TouchPhase.Moved, new Vector2(100, 200));
		Host.Frame();
		// Clearing the touches ends the gesture; the 0.2 seconds after it give the roll time to
		// reach the object below.
		Input.touches.Clear();
		Host.Run(0.2f);
	}

	/// <summary>
	/// Builds a solid 4 by 1 by 4 box centred at height 0.5, spanning y 0 to 1 and tagged
	/// breakableObjects. It carries a renderer that a break can switch off, and the requested
	/// breakable component is added last and returned.
	/// </summary>
	static T Breakable<T>(string name, float x) where T : Component
	{
		GameObject go = W.Obj(name, x, 0.5f, null, "breakableObjects");
		LevelScene.Box(go, new Vector3(4, 1, 4), false);
		LevelScene.Add<Renderer>(go);
		return LevelScene.Add<T>(go);
	}

	[Fact]
	public void RollingOntoBreakablesBreaksThemForThisLife()
	{
		W.Level();
		GameManager gameManager = W.Get<GameManager>("_GameManager");
		GameObject moved = null;
		Host.Build(() =>
		{
			// The stone's effect prefab is cloned on breaking; the test later finds it as
			// StoneFX(Clone) at the stone's position.
			Breakable<BreakableObjects_Stone>("StoneBlock", 20).particleFX = Host.MakePrefab("StoneFX");
			BreakableObjects_Portal portal = Breakable<BreakableObjects_Portal>("Portal", 32);
			portal.particleFX = Host.MakePrefab("PortalFX");
			// moved is assigned inside the array initializer so the test keeps a handle on the
			// platform the portal shifts.
			portal.movedObjectArray = new[] { moved = W.Obj("PortalPlatform", 36, 3) };
			// With objectOffset 5, the platform built at y 3 starts at y 8 (3 + 5). Activating the
			// portal brings it back down to about 3 over the 0.5 second duration.
			portal.objectOffset = 5;
			portal.duration = 0.5f;
		});
		// The observer records only these three names, in the order they are posted, so the
		// sequence checks below see nothing else.
		Observed heard = Observed.Of("SuperLeanDown", "BreakObject", "ActivateTrigger");
		GameObject stone = GameObject.Find("StoneBlock"), portalObject = GameObject.Find("Portal");
		Assert.Equal(8, moved.transform.position.y);
		W.Play();

		SuperLeanDownOnto(20);
		Assert.Equal(1, gameManager.brokenObjects);
		Assert.True(W.Heard("BreakSound"));
		Assert.Equal(new Vector3(20, 0.5f, 0), GameObject.Find("StoneFX(Clone)").transform.position);
		Assert.False(stone.renderer.enabled);
		Assert.Equal(1, W.Runner.transform.position.y, 1);   // no longer stands on it
		// The portal has not been reached yet, so only the stone's break shows in the recorded
		// order.
		Assert.Equal(new[] { "SuperLeanDown", "BreakObject" }, heard.names);

		// The portal counts as an activated trigger and posts ActivateTrigger, where the stone
		// posted BreakObject.
		SuperLeanDownOnto(32);
		Assert.Equal(1, gameManager.activatedTriggers);
		Assert.True(W.Heard("PortalSound"));
		Assert.False(portalObject.renderer.enabled);
		Assert.Equal(new[] { "SuperLeanDown", "BreakObject", "SuperLeanDown", "ActivateTrigger" }, heard.names);
		// One second is past the 0.5 second duration, so the platform has settled near its built
		// height of 3.
		Host.Run(1);
		Assert.InRange(moved.transform.position.y, 3, 3.5f);

		// A respawn restores both breakables: the stone shows and is solid again, and the portal
		// shows with its platform back at the offset height 8.
		W.DieAndRespawn();
		Assert.True(stone.renderer.enabled);
		W.Runner.transform.position = new Vector3(19, 2.2f, 0);   // solid again: the runner lands on it
		Host.Run(0.1f);
		// The runner's centre at y 2 is one unit above its height on the bare ground (y 1), the
		// height of the box it now stands on.
		Assert.Equal(2, W.Runner.transform.position.y, 1);
		Assert.True(portalObject.renderer.enabled);
		Assert.Equal(8, moved.transform.position.y);
	}

	[Fact]
	public void TriggeredHazardsActAndComeBackOnResetCharacter()
	{
		W.Level();
		GameObject spikes = null, ice = null, brokenGround = null, ground = null;
		Host.Build(() =>
		{
			// The Trap component goes on the spikes' parent trigger at x 5, so running into that
			// trigger moves the spikes child. After the pass their local y is 0, and a respawn
			// sets it back to 3.
			spikes = W.Obj("Spikes", 5, 4, W.Trigger("Trap", 5));
			LevelScene.Add<Trap>(spikes.transform.parent.gameObject);

			GameObject icePile = W.Trigger("IcePile", 10);
			ice = W.Obj("Ice", 10, 20, icePile);
			LevelScene.Box(ice, Vector3.one, true);
			// Kinematic, so the ice stays at its built height 20 until the falling pile lets it
			// drop.
			LevelScene.Add<Rigidbody>(ice).isKinematic = true;
			LevelScene.Add<CheckGrounding>(ice);
			// IceStop is a trigger box tagged groundStop at y 5. The dropped ice ends between y 5
			// and 6.6, and its CheckGrounding then reports it grounded.
			LevelScene.Box(W.Obj("IceStop", 10, 5, null, "groundStop"), new Vector3(4, 1, 4), true);
			FallingIcePile falling = LevelScene.Add<FallingIcePile>(icePile);
			falling.animatedPart = ice;
			falling.icePileAnimation = W.Obj("IcePileMesh", 10, 20, icePile);
			LevelScene.Add<Animation>(falling.icePileAnimation);

			brokenGround = W.Trigger("BrokenGround", 15);
			// The clip is named and the animation disabled so that the test can see the broken
			// ground switch it on. A respawn turns it off again and leaves the clip's speed at 0.
			LevelScene.Add<Animation>(brokenGround).clip = "Take 001";
			brokenGround.animation.enabled = false;
			ground = W.Obj("BrokenGroundCollision", 15, -1, brokenGround);
			LevelScene.Box(ground, new Vector3(4, 2, 4), false);
			BrokenGround broken = LevelScene.Add<BrokenGround>(brokenGround);
			broken.collsionObject = ground;
			// For 0.3 seconds after the runner arrives, the collision box stays solid; after that
			// it becomes a trigger.
			broken.brokenTimeOffset = 0.3f;

			LevelScene.Add<HitWoodenHammer>(W.Trigger("WoodenHammer", 20));
		});
		GameManager gameManager = W.Get<GameManager>("_GameManager");
		W.Play();
		while (W.X < 9) Host.Frame();
		// By x 9 the runner has passed the trap at 5 and reached the ice pile's trigger at 10.
		Assert.Equal(0, spikes.transform.localPosition.y);
		Assert.True(GameObject.Find("IcePileMesh").animation.isPlaying);
		Assert.Equal(20, ice.transform.position.y);   // falls after half the animation
		while (W.X < 16) Host.Frame();
		Assert.True(brokenGround.animation.enabled);
		Assert.False(ground.collider.isTrigger);       // shatters after brokenTimeOffset

		// This wait equals brokenTimeOffset, so the collider has now turned into a trigger.
		Host.Run(0.3f);
		Assert.True(ground.collider.isTrigger);
		Assert.Equal("Take 001", brokenGround.animation.playing);
		Assert.Equal(1, gameManager.hitWoodenHammerCount);
		// Going back to 19, just before the hammer at 20, makes the runner enter the hammer
		// trigger a second time within the same life.
		W.MoveTo(19);
		Host.Run(1);
		Assert.Equal(1, gameManager.hitWoodenHammerCount);   // one hit per life
		Assert.InRange(ice.transform.position.y, 5, 6.6f);
		Assert.True(ice.GetComponent<CheckGrounding>().isGrounded);

		// On respawn, every hazard in this level goes back to its built state.
		W.DieAndRespawn();
		Assert.Equal(3, spikes.transform.localPosition.y);
		Assert.Equal(20, ice.transform.position.y);
		Assert.True(ice.collider.enabled);
		Assert.False(ground.collider.isTrigger);
		Assert.False(brokenGround.animation.enabled);
		Assert.Equal(0, brokenGround.animation["Take 001"].speed);
		while (W.X < 22) Host.Frame();
		// After the respawn the hammer counts again, bringing the total to 2.
		Assert.Equal(2, gameManager.hitWoodenHammerCount);
	}

	[Fact]
	public void FireFallsWhileThePlayerStaysThenRestsAndADeathSwitchesItOff()
	{
		W.Level();
		GameObject fire = null, death = null;
		ParticleSystem particle = null;
		Host.Build(() =>
		{
			// The fire trigger at x 5 also carries the audio source that plays while the fire
			// falls.
			fire = W.Trigger("FireFall", 5, 4);
			LevelScene.Add<AudioSource>(fire);
			death = W.Obj("FireDeathTrigger", 5, 1, fire);
			// The death box starts disabled. The fall enables it and raises it above local y 0,
			// and resting disables it and sets it back to 0.
			LevelScene.Box(death, Vector3.one, true).enabled = false;
			FireFallOnOff fireFall = LevelScene.Add<FireFallOnOff>(fire);
			fireFall.deathTrigger = death;
			fireFall.fireFallParticle = particle = LevelScene.Add<ParticleSystem>(W.Obj("FireParticle", 5, 5, fire));
			// Timeline from arrival: nothing at 0.1 s, falling at 0.4 s (past offsetTime 0.2),
			// resting at 0.9 s (past 0.2 + 0.6 duration), and falling again by 1.7 s (past 0.8 +
			// waitTime 0.5 + offsetTime 0.2).
			fireFall.offsetTime = 0.2f;
			fireFall.duration = 0.6f;
			fireFall.waitTime = 0.5f;
		});
		W.MoveTo(5);
		Host.Run(0.1f);
		Assert.False(particle.enableEmission);
		Host.Run(0.3f);
		Assert.True(particle.enableEmission);
		Assert.True(fire.audio.isPlaying);
		Host.Run(0.3f);
		Assert.True(death.collider.enabled);
		Assert.True(death.transform.localPosition.y > 0);
		Host.Run(0.2f);   // duration over: rests
		Assert.False(particle.enableEmission);
		Assert.False(death.collider.enabled);
		Assert.False(fire.audio.isPlaying);
		Assert.Equal(0, death.transform.localPosition.y);
		W.MoveTo(0);
		W.MoveTo(5);   // out and in again while it rests: still the one cycle
		Host.Run(0.3f);
		Assert.False(particle.enableEmission);
		Host.Run(0.5f);   // waitTime and offsetTime over: falls again
		Assert.True(particle.enableEmission);

		// Dying stops the emission and the sound at once, without waiting for the duration to run
		// out.
		W.Die();
		Assert.False(particle.enableEmission);
		Assert.False(fire.audio.isPlaying);
	}

	/// <summary>
	/// Places a named object at x with a DistanceCheck, so each object built through this helper
	/// has its behaviours gated by the runner's distance.
	/// </summary>
	static GameObject Near(string name, float x)
	{
		GameObject go = W.Obj(name, x);
		LevelScene.Add<DistanceCheck>(go);
		return go;
	}

	[Fact]
	public void DistanceDrivenObjectsMoveOnlyWhileThePlayerIsNear()
	{
		W.Level();
		Transform pile = null;
		Host.Build(() =>
		{
			// Each mover is placed before it is parented, which keeps its world x at 30 or 75; the
			// group's offset of 10 does not shift the positions checked below.
			GameObject group = W.Obj("MoverGroup", 10, 0);   // the movers sit under an offset parent
			foreach (float x in new float[] { 30, 75 })
			{
				GameObject near = Near("MoverH_" + x, x);
				near.transform.parent = group.transform;
				EnemyMoveHorizontal mover = LevelScene.Add<EnemyMoveHorizontal>(near);
				mover.speed = 0.3f;
				// moveOffset 2 keeps the horizontal swing within 30 ± 2, the range asserted below.
				mover.moveOffset = 2;
			}
			EnemyVerticalMove vertical = LevelScene.Add<EnemyVerticalMove>(Near("MoverV", 30));
			vertical.speed = 2;
			vertical.distance = 2;
			LevelScene.Add<SinRotate>(Near("Swing", 30));
			GameObject sound = Near("Sound3D", 30);
			LevelScene.Add<AudioSource>(sound);
			LevelScene.Add<Play3DSound>(sound);
			pile = W.Obj("MetalPile", 30, 1, Near("PileThrower", 30)).transform;
			LevelScene.Add<AudioSource>(pile.gameObject);
			MetalPileThrower thrower = LevelScene.Add<MetalPileThrower>(pile.gameObject);
			// With rate 1 the pile is thrown once a second. It is still at local y 0 at 1.3 s,
			// rising by 1.6 s, and by 2.6 s has been thrown again from its start.
			thrower.offset = 0.5f;
			thrower.rate = 1;
			thrower.speed = 10;
		});
		Transform mover30 = GameObject.Find("MoverH_30").transform, vertical30 = GameObject.Find("MoverV").transform;
		Host.Run(0.9f);   // the first check is after a second
		Assert.Equal(new Vector3(30, 1, 0), mover30.position);
		Assert.Equal(1, vertical30.position.y);
		Assert.False(W.Get<AudioSource>("Sound3D").isPlaying);
		// After the first check, the objects at x 30 move while the one at 75 stays, so the near
		// range reaches 30 but not 75.
		Host.Run(0.4f);
		Assert.NotEqual(30, mover30.position.x);
		Assert.InRange(mover30.position.x, 28, 32);
		Assert.NotEqual(1, vertical30.position.y);
		Assert.NotEqual(0, GameObject.Find("Swing").transform.localEulerAngles.x);
		Assert.True(W.Get<AudioSource>("Sound3D").isPlaying);
		Assert.Equal(new Vector3(75, 1, 0), GameObject.Find("MoverH_75").transform.position);   // 75 units away
		Assert.Equal(0, pile.localPosition.y);   // launched at its next rate tick
		Host.Run(0.3f);
		Assert.True(pile.localPosition.y > 0.5f);
		Assert.NotEqual(0, pile.localEulerAngles.y);
		Assert.True(pile.gameObject.audio.isPlaying);
		Host.Run(1);
		Assert.InRange(pile.localPosition.y, 0, 2);   // launched again from its start

		// EndOfLevel stops the 3D sound and freezes the movers; the position saved after one frame
		// is unchanged 0.3 s later.
		W.Post("EndOfLevel");
		Host.Frame();
		Assert.False(W.Get<AudioSource>("Sound3D").isPlaying);
		Vector3 stopped = mover30.position;
		Host.Run(0.3f);
		Assert.Equal(stopped, mover30.position);
	}

	[Fact]
	public void SnowBallDropsOrHoldsAndGoesBackOnResetCharacter()
	{
		W.Level();
		GameObject ball = null;
		Host.Build(() =>
		{
			ball = W.Obj("SnowBall", 10, 15);
			Rigidbody body = LevelScene.Add<Rigidbody>(ball);
			body.isKinematic = true;
			body.useGravity = false;
			LevelScene.Add<AudioSource>(ball);
			LevelScene.Add<snowBallPositionReset>(ball);
			SnowBallTrigger drop = LevelScene.Add<SnowBallTrigger>(W.Trigger("SnowBallDrop", 5));
			drop.snowBall = ball;
			// gravityOn makes the trigger at x 5 release the ball. The trigger at x 20 leaves it
			// unset and holds the ball, turning gravity off and kinematic on.
			drop.gravityOn = true;
			LevelScene.Add<SnowBallTrigger>(W.Trigger("SnowBallHold", 20)).snowBall = ball;
		});
		W.MoveTo(5);
		Assert.True(ball.rigidbody.useGravity);
		Assert.False(ball.rigidbody.isKinematic);
		Assert.True(ball.audio.isPlaying);
		Host.Run(0.5f);
		Assert.True(ball.transform.position.y < 14);
		W.MoveTo(20);
		Assert.True(ball.rigidbody.isKinematic);
		Assert.False(ball.rigidbody.useGravity);
		Assert.False(ball.audio.isPlaying);
		Vector3 held = ball.transform.position;
		Host.Run(0.3f);
		Assert.Equal(held, ball.transform.position);
		// Crossing the drop trigger again releases the ball once more, so the respawn is tested on
		// a falling ball and must return it to (10, 15, 0), kinematic.
		W.MoveTo(5);
		W.DieAndRespawn();
		Assert.Equal(new Vector3(10, 15, 0), ball.transform.position);
		Assert.True(ball.rigidbody.isKinematic);
	}

	[Fact]
	public void HoverTurnRunsWhileItsDoTurnChildIsVisible()
	{
		W.Level();
		GameObject item = null, mesh = null;
		Host.Build(() =>
		{
			item = W.Obj("HoverItem", 20.5f, 3);
			LevelScene.Add<HoverTurnAnimation>(item);
			mesh = W.Obj("HoverItemMesh", 20.5f, 3, item);
			LevelScene.Add<Renderer>(mesh);
			// DoTurn sits on the child mesh that has the renderer, so visibility to the camera is
			// judged on the mesh while the motion shows on the parent item.
			LevelScene.Add<DoTurn>(mesh);
		});
		// For the first 0.2 s the mesh is out of view, so the position and angles recorded here
		// serve as the resting baseline.
		Host.Run(0.2f);
		Vector3 still = item.transform.position, angles = item.transform.eulerAngles;
		W.MoveTo(20);
		Host.Run(0.6f);   // the camera follows the runner: the mesh comes into its view
		Assert.NotEqual(still.y, item.transform.position.y);
		Assert.NotEqual(angles.y, item.transform.eulerAngles.y);
		W.MoveTo(0);
		Host.Run(1);      // out of the camera's view
		still = item.transform.position;
		angles = item.transform.eulerAngles;
		Host.Run(0.2f);
		Assert.Equal(still, item.transform.position);
		Assert.Equal(angles, item.transform.eulerAngles);
	}

	[Fact]
	public void ButterflyDriftsAndChangesDirectionEveryThreeSeconds()
	{
		W.Level();
		Transform butterfly = W.Build(() => LevelScene.Add<RandomMotionButterfly>(W.Obj("Butterfly", 10, 5)).transform);
		Vector3[] at = new Vector3[4];
		bool positive = false;   // it drifts toward positive axes too
		// Four samples are taken three seconds apart. positive records whether any axis increased
		// during any of the intervals.
		for (int i = 0; i < 4; i++) { at[i] = butterfly.position; Host.Run(3); positive |= butterfly.position.x > at[i].x || butterfly.position.y > at[i].y || butterfly.position.z > at[i].z; }
		Vector3 first = at[1] - at[0], second = at[2] - at[1], third = at[3] - at[2];
		Assert.True(first != Vector3.zero || second != Vector3.zero || third != Vector3.zero);
		// Not every step equals the next, so the direction changed at least once across the three
		// 3-second intervals.
		Assert.True(first != second || second != third);
		Assert.True(positive);
	}

	[Fact]
	public void LightHelpersCopyFromTheirNamedObjects()
	{
		W.Level();
		GameObject ice = null, item = null, pieces = null;
		Host.Build(() =>
		{
			// The helpers find their sources by these exact names. The ice copies lightmap index 2
			// and its tiling offset from the MASTER renderer, and the item and the pieces anchor
			// to the named probe points.
			Renderer master = LevelScene.Add<Renderer>(W.Obj("icePile_1_MASTER_GO", 0));
			master.lightmapIndex = 2;
			master.lightmapTilingOffset = new Vector4(0.5f, 0.5f, 0.25f, 0);
			W.Obj("ItemLightprobePoint", 0);
			W.Obj("BrokenGround_LP_1", 0);
			LevelScene.Add<Renderer>(ice = W.Obj("icePile_2", 0));
			LevelScene.Add<LightmaptilingOffset>(ice);
			LevelScene.Add<Renderer>(item = W.Obj("Item", 0));
			LevelScene.Add<AssighLightprobePoint>(item);
			pieces = W.Obj("BrokenGroundPieces", 0);
			// Each piece gets its own renderer, and the helper on the parent sets the probe anchor
			// of every child, as the loop at the end checks.
			for (int i = 0; i < 2; i++) LevelScene.Add<Renderer>(W.Obj("Piece_" + i, 0, 0, pieces));
			LevelScene.Add<BrokenGroundLightprobePoint>(pieces);
		});
		Assert.Equal(2, ice.renderer.lightmapIndex);
		Assert.Equal(new Vector4(0.5f, 0.5f, 0.25f, 0), ice.renderer.lightmapTilingOffset);
		Assert.Equal("ItemLightprobePoint", item.renderer.lightProbeAnchor.name);
		Assert.True(item.renderer.useLightProbes);
		foreach (Transform piece in pieces.transform) Assert.Equal("BrokenGround_LP_1", piece.gameObject.renderer.lightProbeAnchor.name);
	}
}
