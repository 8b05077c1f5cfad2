/*
 * Ties a level-selection button to the level number in its GameObject name, hides its lock once
 * that level is unlocked, and starts the level when pressed.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class Game_LevelButton : MonoBehaviour
{
	private int Num;
	private GameManager GM;

	private void Awake()
	{
		GM = FindObjectOfType<GameManager>();
		// A missing key reads 0, so this keeps at least level 1 open.
		if (PlayerPrefs.GetInt("Game_LevelsUnlocked") == 0)
		{
			PlayerPrefs.SetInt("Game_LevelsUnlocked", 1);
		}
	}

	private void OnEnable()
	{
		// Num ends as the number in the last piece; a name that ends in non-digits leaves an empty
		// last piece, which TryParse turns into 0.
		string[] parts = Regex.Split(base.transform.name, "\\D+");
		foreach (string part in parts)
		{
			int.TryParse(part, out Num);
		}
		if (Num <= PlayerPrefs.GetInt("Game_LevelsUnlocked"))
		{
			base.transform.Find("LevelLock").gameObject.SetActive(false);
		}
	}

	public void LevelButtonPressed()
	{
		if (Num <= PlayerPrefs.GetInt("Game_LevelsUnlocked"))
		{
			// Num counts from 1, while CurrentLevel counts from 0.
			GM.CurrentLevel = Num - 1;
			GM.StartGame(false);
			GM.SM.ClickSound();
		}
	}
}
