/*
 * Keeps one PlayerPrefs-backed credits achievement flag: Awake reads whether the key exists, and
 * ReadAllCreditsInfo writes it only once.
 */
using System;
using UnityEngine;

[Serializable]
public class AchievementManagerMenu : MonoBehaviour
{
	private bool readAllCreditsInfo;

	public virtual void Awake()
	{
		readAllCreditsInfo = PlayerPrefs.HasKey("ReadAllCreditsInfo");
	}

	public virtual void ReadAllCreditsInfo()
	{
		if (!readAllCreditsInfo)
		{
			readAllCreditsInfo = true;
			PlayerPrefs.SetInt("ReadAllCreditsInfo", 1);
		}
	}

	public virtual void Main()
	{
	}
}
