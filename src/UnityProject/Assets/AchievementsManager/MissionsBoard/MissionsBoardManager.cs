/*
 * Builds a column of three mission panels when the scene loads. It reads star_1 to star_3 from the
 * ScoreManager on the object tagged "scoreManager" and loads the prefab named
 * "MissionsPanel/Mission_<value>_Panel" for each. Mission 3 is spawned at "Mission_3_Point",
 * mission 2 at that panel's "NextMissionSpawnPoint" child, and mission 1 at mission 2's child, so
 * each prefab must carry that child and a MissionThresholdValue component.
 */
using Boo.Lang.Runtime;
using System;

[System.Serializable]
public class MissionsBoardManager : UnityEngine.MonoBehaviour
{
	private ScoreManager scoreManager;
	
	private UnityEngine.Transform mission_1_Point;
	private UnityEngine.Transform mission_2_Point;
	private UnityEngine.Transform mission_3_Point;
	
	private UnityEngine.GameObject mission_1_Panel;
	private UnityEngine.GameObject mission_2_Panel;
	private UnityEngine.GameObject mission_3_Panel;

	public virtual void Awake ()
	{
		scoreManager = (ScoreManager) UnityEngine.GameObject.FindGameObjectWithTag("scoreManager").GetComponent(typeof(ScoreManager));
		
		int missionStar_1 = (int) scoreManager.star_1;
		int missionStar_2 = (int) scoreManager.star_2;
		int missionStar_3 = (int) scoreManager.star_3;
		
		// Concatenates the path, so a star_1 value of 4 gives "MissionsPanel/Mission_4_Panel".
		string mission_1_Path = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("MissionsPanel/", "Mission_"), missionStar_1.ToString()), "_Panel");
		string mission_2_Path = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("MissionsPanel/", "Mission_"), missionStar_2.ToString()), "_Panel");
		string mission_3_Path = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("MissionsPanel/", "Mission_"), missionStar_3.ToString()), "_Panel");
		
		// Resources.Load returns null for a path with no prefab, and the later Instantiate then
		// fails.
		mission_1_Panel = UnityEngine.Resources.Load(mission_1_Path) as UnityEngine.GameObject;
		mission_2_Panel = UnityEngine.Resources.Load(mission_2_Path) as UnityEngine.GameObject;
		mission_3_Panel = UnityEngine.Resources.Load(mission_3_Path) as UnityEngine.GameObject;
		
		UnityEngine.GameObject mission_3_Point_OBJ = UnityEngine.GameObject.Find("Mission_3_Point");
		UnityEngine.Transform mission3Transform = mission_3_Point_OBJ.transform;
		
		// Mission 3 goes first because each later panel is spawned at a child of the panel before
		// it.
		UnityEngine.Transform lastMission3_NextMissionSpawnPoint = InstantiateMissionsPanel(mission_3_Panel, mission3Transform, scoreManager.star_3_Threshold);
		
		UnityEngine.Transform mission2SpawnPoint = lastMission3_NextMissionSpawnPoint.Find("NextMissionSpawnPoint");
		
		UnityEngine.Transform lastMission2_NextMissionSpawnPoint = InstantiateMissionsPanel(mission_2_Panel, mission2SpawnPoint, scoreManager.star_2_Threshold);
		
		UnityEngine.Transform mission1SpawnPoint = lastMission2_NextMissionSpawnPoint.Find("NextMissionSpawnPoint");
		
		InstantiateMissionsPanel(mission_1_Panel, mission1SpawnPoint, scoreManager.star_1_Threshold);
	}

	/// <summary>
	/// Spawns the prefab at the given transform's position, writes thresholdVal into its
	/// MissionThresholdValue, parents it to that transform, and returns the new panel's transform
	/// so the caller can find the next spawn point.
	/// </summary>
	public virtual UnityEngine.Transform InstantiateMissionsPanel (UnityEngine.GameObject missionPanelObj, UnityEngine.Transform instantiatedTransform, int thresholdVal)
	{
		UnityEngine.GameObject instantiatedMissionPanel = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(missionPanelObj, instantiatedTransform.position, UnityEngine.Quaternion.identity);
		
		((MissionThresholdValue) instantiatedMissionPanel.GetComponent(typeof(MissionThresholdValue))).missionThresholdValue = thresholdVal;
		
		instantiatedMissionPanel.transform.parent = instantiatedTransform;
		
		return instantiatedMissionPanel.transform;
	}

	public virtual void Main ()
	{
		
	}
}
