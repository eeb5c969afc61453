/*
 * While enabled, shows Time.time with two decimals in large text through a hidden GUIText object
 * that it creates when missing. The shown value freezes once the Player enters this trigger, and
 * disabling the component destroys the display object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class ShowPassedTime : MonoBehaviour
{
	private GUIText gui;

	private bool trigger;

	public virtual void Start()
	{
		trigger = true;
	}

	public virtual void OnDisable()
	{
		if (gui)
		{
			UnityEngine.Object.DestroyImmediate(gui.gameObject);
		}
	}

	public virtual void Update()
	{
		if (trigger)
		{
			if (!gui)
			{
				GameObject go = new GameObject("FPS Display", typeof(GUIText));
				// HideAndDontSave keeps the object out of the hierarchy and out of saved scenes,
				// so OnDisable has to destroy it explicitly.
				go.hideFlags = HideFlags.HideAndDontSave;
				go.transform.position = new Vector3(0f, 0f, 0f);
				gui = go.guiText;
				gui.pixelOffset = new Vector2(5f, Screen.height);
			}
			gui.text = Time.time.ToString("f2");
			gui.fontSize = 100;
		}
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
		{
			trigger = false;
		}
	}

	public virtual void Main()
	{
	}
}
