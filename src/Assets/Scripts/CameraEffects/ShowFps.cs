/// Put this script on the main camera to show an FPS counter at runtime.

using System;
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class ShowFps : MonoBehaviour {
	private float updateInterval = 1f;
	private double lastInterval;
	private int frames;
	private GUIText gui;
	
	public void Start () {
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}
	
	/// <summary>
	/// Destroys the hidden display object, since objects flagged HideAndDontSave are not cleaned up
	/// by scene changes.
	/// </summary>
	public void OnDisable () {
		if (gui != null)
			DestroyImmediate(gui.gameObject);
	}
	
	public void Update () {
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		// Recomputes once per interval of real time, so Time.timeScale does not affect the
		// reading.
		if (timeNow > lastInterval + updateInterval) {
			if (gui == null) {
				// The display is created lazily on the first interval, hidden and left unsaved.
				GameObject go = new GameObject("FPS Display", new Type[]{typeof(GUIText)});
				go.hideFlags = HideFlags.HideAndDontSave;
				go.transform.position = new Vector3();
				gui = go.guiText;
				// Screen.height as the y offset places the text at the top-left corner.
				gui.pixelOffset = new Vector2(5, Screen.height);
			}
			// Example: 58 frames over 1.02 s gives 56.86, shown with two decimals.
			float fps = (float)(frames / (timeNow - lastInterval));
			float ms = 1000f / Mathf.Max(fps, 0.00001f);
			gui.text = fps.ToString("f2");
			gui.fontSize = 25;
			frames = 0;
			lastInterval = timeNow;
		}
	}
}
