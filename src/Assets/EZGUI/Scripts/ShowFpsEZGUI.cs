/*
 * Counts frames and, once more than updateInterval seconds of real time have passed, writes the
 * average frame rate to this object's SpriteText. Start places the object at the top centre of the
 * camera tagged guiCam. Awake must run first, because Start uses the camera that Awake looks up.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ShowFpsEZGUI : MonoBehaviour
{
	private Transform goTransform;

	private SpriteText spriteText;

	private Camera guiCam;

	private float safeZPosition = 20f;

	private float updateInterval = 1f;

	private double lastInterval;

	private int frames;

	public virtual void Awake()
	{
		goTransform = gameObject.transform;
		spriteText = (SpriteText)gameObject.GetComponent(typeof(SpriteText));
		guiCam = (Camera)GameObject.FindGameObjectWithTag("guiCam").GetComponent(typeof(Camera));
	}

	public virtual void Start()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
		Vector3 topCenter = guiCam.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, safeZPosition));
		goTransform.position = topCenter;
	}

	public virtual void Update()
	{
		frames++;
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		// The rate is recomputed only after the interval has passed. For example, 61 frames over
		// 1.02 s gives 59.8 with one decimal, and then both counters restart.
		if (!(realtimeSinceStartup <= lastInterval + updateInterval))
		{
			float fps = (float)((double)frames / ((double)realtimeSinceStartup - lastInterval));
			spriteText.Text = fps.ToString("f1");
			frames = 0;
			lastInterval = realtimeSinceStartup;
		}
	}

	public virtual void Main()
	{
	}
}
