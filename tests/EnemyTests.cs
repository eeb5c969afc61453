/*
 * Facts that build enemies inside the level scene and step it, checking movement, shooting and
 * animation against the runner's position. The walking enemy turns at an enemyWalkShift object,
 * stops close to the runner and returns to its start after W.Die. Flower wires a shooting flower
 * to a bullet prefab with its particles, core renderer and near trigger; gravity and vertical
 * speed are chosen per fact. Shots renames each bullet it counts, so every call counts only
 * bullets made since the previous call. AssertExploded collects the state expected of a spent
 * bullet.
 */
using UnityEngine;
using Xunit;

// Enemies.
public class EnemyTests
{
	[Fact]
	public void WalkingEnemyWalksWhileNearTurnsAtShiftsStopsAtThePlayerAndGoesBack()
	{
		W.Level();
		Transform enemy = W.Build(() =>
		{
			GameObject go = W.Obj("WalkingEnemy", 55);
			LevelScene.Add<CharacterController>(go);
			LevelScene.Box(go, new Vector3(1, 2, 2), true);
			LevelScene.Add<DistanceCheck>(go);
			LevelScene.Add<BasicWalkingEnemy>(go).speed = 5;
			W.Trigger("EnemyWalkShift", 50, 1, "enemyWalkShift");
			return go.transform;
		});
		Host.Run(0.9f);
		// For 0.9 s the enemy stays at its spawn point, (55, 1, 0).
		Assert.Equal(new Vector3(55, 1, 0), enemy.position);
		Host.Run(0.5f);
		Assert.InRange(enemy.position.x, 52, 54.5f);   // forward is left
		Assert.Equal(1, enemy.position.y, 2);          // on the ground under gravity
		Host.Run(1.5f);
		// The shift object stands at x 50; after the enemy walks left and reaches it, a later
		// sample shows x growing.
		float x = enemy.position.x;
		Host.Run(0.2f);
		Assert.True(enemy.position.x > x);              // turned at the shift

		W.MoveTo(enemy.position.x + 0.8f);
		x = enemy.position.x;
		Host.Run(0.3f);
		// With the runner placed 0.8 ahead of it, the enemy's x stays the same to two decimals
		// over 0.3 s.
		Assert.Equal(x, enemy.position.x, 2);
		W.Die();
		while (W.X > 1) Host.Frame();
		// After W.Die and the wait for x to drop below 1, the enemy is back at its spawn point
		// facing left.
		Assert.Equal(new Vector3(55, 1, 0), enemy.position);
		Assert.True(enemy.TransformDirection(Vector3.forward).x < 0);   // faces left again
	}

	static GameObject Flower(bool gravity, float heightSpeed)
	{
		return W.Build(() =>
		{
			GameObject near = W.Trigger("FlowerNearTrigger", 55, 20, "isPlayerNearTrigger");
			LevelScene.Add<ShootingEnemyIsPlayerNear>(near);
			GameObject bullet = LevelScene.Prefab("Bullet", typeof(AudioSource));
			LevelScene.Add<Rigidbody>(bullet).useGravity = gravity;
			LevelScene.Box(bullet, new Vector3(0.5f, 0.5f, 0.5f), true);
			BulletBomb bomb = LevelScene.Add<BulletBomb>(bullet);
			bomb.particleMain = LevelScene.PrefabChild(bullet, "BulletParticle", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			bomb.particleSecondary = LevelScene.PrefabChild(bullet, "BulletExplosion", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			bomb.coreObject = LevelScene.PrefabChild(bullet, "BulletCore", typeof(Renderer));
			GameObject flower = W.Obj("ShootingFlower", 55);
			ShootingStandingEnemy shooter = LevelScene.Add<ShootingStandingEnemy>(flower);
			shooter.flowerAnimation = LevelScene.Add<Animation>(flower);
			shooter.bullet = bullet;
			shooter.shootingPoint = W.Obj("ShootingPoint", 54, 1.5f, flower).transform;
			shooter.isPlayerNearTrigger = near;
			shooter.bulletInvokeSpeed = 1;
			shooter.bulletHeightSpeed = heightSpeed;
			return flower;
		});
	}

	// the bullets shot since the last call
	static int Shots()
	{
		int n = 0;
		// Renaming each found bullet ends the loop and keeps it out of the next call's count.
		for (GameObject b; (b = GameObject.Find("Bullet(Clone)")) != null; n++) b.name = "Bullet(Shot)";
		return n;
	}

	[Fact]
	public void FlowerShootsWhileThePlayerIsNearUntilItLeavesOrDies()
	{
		W.Level();
		Animation animation = Flower(false, 6).animation;
		LevelScene.Box(W.Build(() => LevelScene.Add<DeathStatic>(W.Obj("FlowerDeath", 63)).gameObject), Vector3.one, true);
		W.MoveTo(47);
		Host.Frame();
		GameObject shot = GameObject.Find("Bullet(Clone)");
		// The bullet leaves with -10 along x and the flower's height speed of 6 along y.
		Assert.Equal(new Vector3(-10, 6, 0), shot.rigidbody.velocity);
		// After one 0.02 s step from the shooting point: 54 - 10 * 0.02 = 53.8 and 1.5 + 6 * 0.02
		// = 1.62.
		Assert.Equal(new Vector3(54, 1.5f, 0) + new Vector3(-10, 6, 0) * 0.02f, shot.transform.position);
		Assert.Equal("shooting", animation.playing);
		Host.Run(1);
		// The first bullet was only found, not renamed, so the count of 2 includes it plus one
		// more shot during the following second.
		Assert.Equal(2, Shots());

		W.MoveTo(38);
		Assert.False(animation.isPlaying);
		Host.Run(2);
		// Moving the runner to x 38 stops the animation, and no bullets appear for 2 s.
		Assert.Equal(0, Shots());

		W.MoveTo(47);
		Host.Run(0.5f);
		Assert.Equal(1, Shots());
		W.MoveTo(63);   // dies, still near: the current shot ends, no more follow
		Host.Run(0.4f);
		// After the runner reaches FlowerDeath at x 63, the shooting animation still runs at 0.4 s
		// and has stopped by 1.1 s, with no further bullets.
		Assert.True(animation.isPlaying);
		Host.Run(0.7f);
		Assert.False(animation.isPlaying);
		Assert.Equal(0, Shots());
	}

	static void AssertExploded(GameObject bullet)
	{
		// A spent bullet hides its core, disables its collider, loses its rigidbody and stops the
		// main particles while the explosion particles play.
		Assert.False(bullet.transform.Find("BulletCore").gameObject.renderer.enabled);
		Assert.False(bullet.collider.enabled);
		Assert.Null(bullet.rigidbody);
		ParticleSystem main = bullet.transform.Find("BulletParticle").GetComponent<ParticleSystem>();
		ParticleSystem secondary = bullet.transform.Find("BulletExplosion").GetComponent<ParticleSystem>();
		Assert.False(main.enableEmission);
		Assert.True(secondary.enableEmission && secondary.isPlaying);
	}

	[Fact]
	public void BulletExplodesOnThePlayerOrGroundButNotOnLayerTwoOrItsNearTrigger()
	{
		W.Level();
		Flower(true, 0);
		// A box on layer 2 at x 52 lies in the bullet's path; the falling bullet passes it intact,
		// as the core still renders beyond x 51.
		W.Build(() => LevelScene.Box(W.Obj("IgnoredLayer", 52), new Vector3(1, 4, 4), false)).gameObject.layer = 2;
		W.MoveTo(60);
		Host.Frame();
		GameObject bullet = GameObject.Find("Bullet(Clone)");
		bullet.name = "FirstBullet";
		Host.Run(0.3f);   // past the layer-2 box, still in the near trigger
		Assert.True(bullet.transform.Find("BulletCore").gameObject.renderer.enabled);
		Assert.True(bullet.transform.position.x < 51);
		Host.Run(0.5f);   // landed on the ground
		AssertExploded(bullet);

		W.Level();
		// Without gravity the bullet flies level and, with the runner at x 47, it has exploded
		// within 0.8 s.
		Flower(false, 0);
		W.MoveTo(47);
		Host.Run(0.8f);
		AssertExploded(GameObject.Find("Bullet(Clone)"));
	}

	[Fact]
	public void FlyingEnemyAndArmsMoveOnlyWhileVisible()
	{
		W.Level();
		GameObject body = null, armsBody = null, master = null, arms = null;
		Host.Build(() =>
		{
			master = W.Obj("FlyingEnemy", 30, 5);
			LevelScene.Add<FollowCharacter>(master);
			body = W.Obj("FlyingEnemyBody", 30, 5, master);
			LevelScene.Add<Renderer>(body);
			VisibleByCamera visible = LevelScene.Add<VisibleByCamera>(body);
			FlappingWings right = LevelScene.Add<FlappingWings>(visible.rightWing = W.Obj("RightWing", 30, 5, body));
			FlappingWings left = LevelScene.Add<FlappingWings>(visible.leftWing = W.Obj("LeftWing", 30, 5, body));
			left.opposite = true;
			right.speed = left.speed = 100;
			right.maxAngle = left.maxAngle = 40;
			OpenCloseJaw jaw = LevelScene.Add<OpenCloseJaw>(visible.jaw = W.Obj("Jaw", 30, 5, body));
			jaw.speed = 50;
			jaw.maxAngle = 30;
			visible.masterTransformObject = master;

			arms = W.Obj("ArmsEnemy", 40, 3);
			for (int i = 1; i <= 8; i++) W.Obj("arms_" + i, 40, 3, arms);
			EnemyArmsMoveRotate armsMove = LevelScene.Add<EnemyArmsMoveRotate>(arms);
			armsMove.speed = 100;
			armsMove.maxAngle = 30;
			armsBody = W.Obj("ArmsEnemyBody", 40, 3, arms);
			LevelScene.Add<Renderer>(armsBody);
			LevelScene.Add<VisibleByCamera_Enemy_2>(armsBody).armsGlobal = arms;
		});
		Host.Run(0.2f);
		// Before the camera reaches them, the wing has no x rotation and the arms have not turned.
		Assert.Equal(0, GameObject.Find("RightWing").transform.localEulerAngles.x);
		Assert.Equal(0, arms.transform.eulerAngles.y);
		W.MoveTo(35);
		Host.Run(0.6f);   // the camera follows the runner: both come into its view
		Assert.NotEqual(0, GameObject.Find("RightWing").transform.localEulerAngles.x);
		Assert.NotEqual(0, GameObject.Find("LeftWing").transform.localEulerAngles.x);
		Assert.NotEqual(0, GameObject.Find("Jaw").transform.localEulerAngles.z);
		Vector3 toPlayer = (W.Runner.transform.position - master.transform.position).normalized;
		// Once visible, the flying enemy's forward axis points exactly along the normalized
		// direction to the runner.
		Assert.Equal(toPlayer, master.transform.TransformDirection(Vector3.forward));
		Assert.NotEqual(0, arms.transform.eulerAngles.y);
		// The last arm segment's local x angle must lie between 60 and 90.
		Assert.InRange(arms.transform.Find("arms_8").localEulerAngles.x, 60, 90);

		W.MoveTo(0);
		Host.Run(1);      // out of the camera's view
		W.Die();
		Vector3 wing = GameObject.Find("RightWing").transform.localEulerAngles, turn = arms.transform.eulerAngles;
		Host.Run(0.2f);
		// Out of view, wing angles and arm turn are the same after 0.2 s as before.
		Assert.Equal(wing, GameObject.Find("RightWing").transform.localEulerAngles);
		Assert.Equal(turn, arms.transform.eulerAngles);
		Host.Run(2);   // ResetCharacter: the arms start again
		Assert.NotEqual(turn, arms.transform.eulerAngles);
	}
}
