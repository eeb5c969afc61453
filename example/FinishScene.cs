// The host's part for finishing a level, added to LevelScene's "Level_1".."Level_30" (Unity's saved scenes are not
// in the repo): the missions board (MissionsBoardManager and the "Mission_3_Point" it hangs the first panel on) and
// the Resources "MissionsPanel/Mission_<n>_Panel" it loads, blank panels holding MissionThresholdValue, the
// "NextMissionSpawnPoint" the next panel hangs on, and a Mission_<n>_Manager child with its MissionParticleFX,
// particle point and counter texts.
using System;
using UnityEngine;

public static class FinishScene
{
	public static void Build()
	{
		Transform aligner = GameObject.Find("MissionPanelAligner").transform;
		LevelScene.Make("Mission_3_Point", "Untagged", aligner.position + new Vector3(-120, -40, 0), aligner);
		LevelScene.Add<MissionsBoardManager>(LevelScene.Make("_MissionsBoardManager", "Untagged", Vector3.zero));

		for (int n = 0; n < 8; n++)
			Host.RegisterResource("MissionsPanel/Mission_" + n + "_Panel", MissionPanel(n));
	}

	static GameObject MissionPanel(int n)
	{
		GameObject panel = LevelScene.Prefab("Mission_" + n + "_Panel", typeof(UIPanel), typeof(MissionThresholdValue));
		LevelScene.PrefabChild(panel, "NextMissionSpawnPoint").transform.position = new Vector3(0, -60, 0);
		GameObject managerObject = LevelScene.PrefabChild(panel, "Mission_" + n + "_Manager", typeof(MissionParticleFX));
		MissionParticleFX fx = (MissionParticleFX)managerObject.GetComponent(typeof(MissionParticleFX));
		fx.particleFX = LevelScene.OneShot("Mission_" + n + "_Particle");
		fx.successIcon = LevelScene.Prefab("Mission_" + n + "_SuccessIcon", typeof(Renderer));
		fx.failIcon = LevelScene.Prefab("Mission_" + n + "_FailIcon", typeof(Renderer));
		Type type = typeof(MissionParticleFX).Assembly.GetType("Mission_" + n + "_Manager");
		Component manager = managerObject.AddComponent(type);
		Transform point = LevelScene.PrefabChild(panel, "ParticlePoint").transform;
		point.position = new Vector3(50, 0, 0);
		type.GetField("particlePoint").SetValue(manager, point);
		foreach (string text in new string[] { "spriteText", "spriteText1", "spriteText2" })
			if (type.GetField(text) != null)
				type.GetField(text).SetValue(manager, LevelScene.PrefabChild(panel, text, typeof(SpriteText)).GetComponent(typeof(SpriteText)));
		return panel;
	}
}
