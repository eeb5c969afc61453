/*
 * In Awake, finds the object named targetPanelName and makes this object a child of its UIPanel.
 */
using UnityEngine;

public class GlobalParentToPanel : MonoBehaviour {

	public string targetPanelName;

	void Awake () {
		
		UIPanel targetPanel = (UIPanel)GameObject.Find( targetPanelName ).GetComponent(typeof(UIPanel));
		targetPanel.MakeChild(gameObject);

	}

}
