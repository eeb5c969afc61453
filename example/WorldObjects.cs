// The host's part for the level's camera rig (Unity's saved scenes are not in the repo): the "CameraHolder" that
// follows the runner (CameraFollow, ResetCameraHolder), its CameraHover pivot, and under it the "MainCamera"-tagged
// camera (CameraShaker, RatioFixMainCamera, DisableFog). Part of LevelScene.Build.
using UnityEngine;

public static class WorldObjects
{
	public static void CameraRig()
	{
		GameObject holder = LevelScene.Make("CameraHolder", "Untagged", new Vector3(0, 3, -22));
		LevelScene.Add<CameraFollow>(holder);
		LevelScene.Add<ResetCameraHolder>(holder);
		GameObject hover = LevelScene.Make("CameraHover", "Untagged", holder.transform.position, holder.transform);
		LevelScene.Add<CameraHover>(hover);
		GameObject main = LevelScene.Make("Main Camera", "MainCamera", holder.transform.position, hover.transform);
		LevelScene.Add<Camera>(main).fieldOfView = 45;
		LevelScene.Add<CameraShaker>(main);
		LevelScene.Add<RatioFixMainCamera>(main);
		LevelScene.Add<DisableFog>(main);
	}
}
