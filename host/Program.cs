// The start: plays the engine's part (loads scene 0, runs frames) and passes the player's clicks on
// as typed commands, one a line, printing the screen after each.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	private const string Commands = "commands: play, endless, levels, level N, drop N (0 Melon, 1 Apple, 2 Orange, 3 Lemon, 4 Banana, 5 Kiwi), tutorial, pause, esc, next, replay, menu, skins, skin N, inventories, inventory N, close, cash, rate, moregames, facebook, twitter, quit, tap X Y, wait S";

	/// <summary>
	/// Scene 0 is the splash. Frames run a second at a time until a GameManager is found and
	/// paused, which is when the main menu is up, and only then is the first screen printed.
	/// Reading stops at the end of input or once Application.quitRequested is set, which the quit
	/// command does.
	/// </summary>
	public static void Main()
	{
		Scenes.Register();
		SceneManager.LoadScene(0);
		GameManager GM;
		do
		{
			Frames(1f);
			GM = UnityEngine.Object.FindObjectOfType<GameManager>();
		}
		while (!(bool)GM || !GM.PauseGame);
		Console.WriteLine(Screen());
		Console.WriteLine(Commands);
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine(Do(line));
		}
	}

	public static void Frames(float seconds)
	{
		// The count is rounded to the nearest whole frame at 60 a second: 1.5 s gives 90 frames,
		// and 0.05 s gives (int)3.5 = 3.
		for (int i = 0; i < (int)(seconds * 60f + 0.5f); i++)
		{
			SceneManager.RunFrame();
		}
	}

	// Calls what the scene's button for the command calls, then runs a second and a half of frames.
	public static string Do(string line)
	{
		GameManager GM = UnityEngine.Object.FindObjectOfType<GameManager>();
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			// The number is read as a float and truncated, so drop 2.9 drops fruit 2. A bad number
			// throws FormatException, and an empty line or a tap with one coordinate throws
			// IndexOutOfRangeException; both are answered with the command list below.
			int n = (words.Length > 1) ? (int)float.Parse(words[1], CultureInfo.InvariantCulture) : 0;
			switch (words[0])
			{
			case "play": GM.StartGame(false); break;
			case "endless": GM.StartGame(true); break;
			case "levels": GM.ShowLevelSelection(); break;
			case "level":
				if (GM.UI_LevelSelection.activeSelf)
				{
					// An unknown level name gives null from Find, and ?. then skips the rest of
					// the chain.
					GM.UI_LevelSelection.transform.Find("Level " + n)?.GetComponent<Game_LevelButton>().LevelButtonPressed();
				}
				break;
			case "drop": GM.GetComponent<SmoothieManager>().DropFruit(n); break;
			case "tutorial": GM.NextTutorial(); break;
			case "pause": GM.PauseTheGame(); break;
			// The key, like a tap's click, lasts only for the next frame, which the Frames call
			// below runs.
			case "esc": Input.Press(KeyCode.Escape); break;
			case "next": GM.NextLevel(); break;
			case "replay": GM.ReplayLevel(); break;
			case "menu": GM.BackToMainMenu(); break;
			case "skins": GM.ShowSkinsMenu(); break;
			case "skin": GM.SelectOrUnlockVendingMachineSkin(n); break;
			case "inventories": GM.ShowInventoryMenu(); break;
			case "inventory": GM.SelectOrUnlockInventory(n); break;
			case "close": GM.CloseSkinsMenu(); break;
			case "cash": GM.InstantCash(); break;
			case "rate": GM.S.RateGame(); break;
			case "moregames": GM.S.MoreGames(); break;
			case "facebook": GM.S.OpenFacebook(); break;
			case "twitter": GM.S.OpenTwitter(); break;
			case "quit": GM.S.QuitGame(); break;
			case "tap": Input.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
			case "wait": Frames(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			default: return Commands;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			return Commands;
		}
		// The 1.5 s lets a dropped fruit land (it falls for 0.5 s) and lets fades and waiting
		// coroutines move on before the screen is read.
		Frames(1.5f);
		return Screen();
	}

	// The panels shown, the fruits that the order still needs and the vending machine's material.
	public static string Screen()
	{
		GameManager GM = UnityEngine.Object.FindObjectOfType<GameManager>();
		SmoothieManager SmM = GM.GetComponent<SmoothieManager>();
		// For example: screen: UI_InGame UI_RotatingBG | order: Apple Kiwi | machine: Skin 0,
		// where the order is listed by enum names.
		return "screen:" + Shown(Scenes.Canvas) + (GM.UI_LevelFinished.activeSelf ? " \"" + GM.NextContinueLevelButton.text + "\"" : "") + (SmM.FinishedSmoothie.activeSelf ? " FinishedSmoothie" : "") + " | order: " + string.Join(" ", SmM.SmoothieRequriedFruits) + " | machine: " + GM.VendingMachineRenderer.materials[0].name;
	}

	/// <summary>
	/// Walks active objects depth first and names only those starting with UI_, so a panel's pages
	/// follow it, as in UI_Tutorial UI_Tut_1. An inactive object is skipped together with all its
	/// children.
	/// </summary>
	private static string Shown(Transform parent)
	{
		string shown = "";
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				shown += (child.name.StartsWith("UI_") ? " " + child.name : "") + Shown(child);
			}
		}
		return shown;
	}
}
