/*
 * Builds a small level by hand: a spawn point, a tagged player carrying the runner, character
 * controller and respawn parts, its animated mesh, and a GameManager pointing at that player. The
 * test then posts a checkpoint and a death through NotificationCenter only. After the death,
 * spiritCount reads 2 and the runner is dead. Two seconds later the runner stands at the
 * checkpoint's x, facing the checkpoint's direction.
 */
using UnityEngine;
using Xunit;

public class MessagingTests
{
	// A level's GameManager, respawn and runner joined only by NotificationCenter.
	[Fact]
	public void CheckpointDeathAndRespawnTravelAsNotifications()
	{
		Host.Reset();
		GameManager gameManager = null;
		Host.Build(() =>
		{
			new GameObject("SpawnPoint").tag = "spawnPoint";
			GameObject player = Host.MakePrefab("Character");
			player.tag = "Player";
			player.AddComponent<CharacterController>();
			player.AddComponent<RunnerController>();
			player.AddComponent<CharacterReSpawn>();
			GameObject mesh = Host.MakePrefab("Mesh");
			mesh.tag = "characterMesh";
			mesh.AddComponent<Animation>();
			mesh.transform.parent = player.transform;
			GameObject manager = new GameObject("_GameManager");
			manager.tag = "gameManager";
			gameManager = manager.AddComponent<GameManager>();
			gameManager.character = player;
			gameManager.achievementManager = Host.MakePrefab("AchievementManager");
		});
		Host.Frame();
		RunnerController runner = (RunnerController)GameObject.FindWithTag("Player").GetComponent(typeof(RunnerController));
		Transform checkPoint = new GameObject("CheckPoint").transform;
		checkPoint.position = new Vector3(30, 5, 0);

		// The array carries the checkpoint transform and the direction -1, which later shows up as
		// rotationDirection.
		NotificationCenter.DefaultCenter().PostNotification(runner, "CheckPointReached", new UnityScript.Lang.Array(checkPoint, -1));
		NotificationCenter.DefaultCenter().PostNotification(runner, "CharacterIsDeath");
		Assert.Equal(2, gameManager.spiritCount);
		Assert.True(runner.isDeath);

		// A little over two seconds after the death, the runner sits at x 30 and is not stopping,
		// yet isDeath only clears after a further 0.1 s.
		Host.Run(2.02f);
		Assert.Equal(30f, runner.transform.position.x, 0);
		Assert.Equal(-1, runner.rotationDirection);
		Assert.False(runner.stopping);
		Host.Run(0.1f);
		Assert.False(runner.isDeath);
	}
}
