/*
 * Every frame, shows the GameManager's collected and total soul shard counts in a hidden GUIText
 * placed 25 pixels up from the lower left corner. The GUIText is created whenever it is missing
 * and destroyed when the component is disabled.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class ShowSoulShard : MonoBehaviour
{
	private GUIText gui;

	private bool trigger;

	public GameObject manager;

	private GameManager gameManager;

	public virtual void Start()
	{
		// manager must be assigned and must carry a GameManager, because Update reads gameManager
		// every frame with no check.
		gameManager = (GameManager)manager.GetComponent(typeof(GameManager));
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
		if (!gui)
		{
			GameObject go = new GameObject("FPS Display", typeof(GUIText));
			go.hideFlags = HideFlags.HideAndDontSave;
			go.transform.position = new Vector3(0f, 0f, 0f);
			gui = go.guiText;
			gui.pixelOffset = new Vector2(5f, 25f);
		}
		gui.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("collcted", gameManager.collectedSoulShard.ToString()), "      "), "total"), gameManager.totalCollectedSoulShard.ToString());
		gui.fontSize = 25;
	}

	public virtual void Main()
	{
	}
}
