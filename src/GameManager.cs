/*
 * Runs the game's flow: menus, pause, the fade-covered moves into a level, replay, failure and
 * completion, plus skin and inventory choices kept in PlayerPrefs. Level setup is handed to a
 * SmoothieManager on the same GameObject, which calls back into GameOver and LevelFinished as
 * coroutines. PauseGame is the shared gate: Update ignores input while it is true, and each
 * transition sets it before switching panels. The coroutines fade a ScreenFader until it fully
 * covers the screen, swap panels and state out of sight, then fade back out. They also share a
 * PlayerPrefs counter that requests an interstitial on every second transition.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public bool EndlessMode;

	public Socials S;

	public GameObject UI_LevelFinished;

	public GameObject UI_LevelFailed;

	public GameObject UI_PauseMenu;

	public GameObject UI_MainMenu;

	public GameObject UI_InGame;

	public GameObject UI_Tutorial;

	public GameObject UI_RotatingBG;

	public GameObject UI_LevelSelection;

	public GameObject UI_SkinsMenu;

	public GameObject UI_InventoryMenu;

	public GameObject UI_Tut_1;

	public GameObject UI_Tut_2;

	public GameObject UI_Tut_3;

	public GameObject NewSkinsTextObject;

	/// <summary>
	/// While true, Update returns before click handling, the game timer and tutorial paging.
	/// </summary>
	public bool PauseGame;

	/// <summary>
	/// Index of the tutorial page on screen, 0 to 2; NextTutorial only turns a page when this
	/// matches the visible one.
	/// </summary>
	public int tutorialint;

	/// <summary>
	/// Zero-based index into Levels; level buttons store their one-based number minus one here.
	/// </summary>
	public int CurrentLevel;

	public int SelectedMaterial;

	/// <summary>
	/// Start overwrites this with the stored InventoryID, which reads 0 when nothing was saved, so
	/// the initial 1 does not survive Start.
	/// </summary>
	public int InventoryID = 1;

	public int[] Levels;

	public MeshRenderer VendingMachineRenderer;

	public Text NextContinueLevelButton;

	public Material[] VendingMachineMaterials;

	public LayerMask RowMask;

	public LayerMask ItemMask;

	public SoundManager SM;

	private float GameTimer;

	private float TutorialTimer;

	private int TutorialObjectprice;

	private SmoothieManager SmoothieMan;

	private void Start()
	{
		// SmoothieManager must sit on this same GameObject, because GetComponent does not search
		// children.
		SmoothieMan = GetComponent<SmoothieManager>();
		CloseAllMenus_UI();
		UI_MainMenu.SetActive(true);
		PauseGame = true;
		// Skin 0 and inventory 0 are marked unlocked on every launch, so the defaults read back as
		// 0 when nothing was saved always name an owned item.
		PlayerPrefs.SetInt("VendingMachineSkin_0_Unlocked", 1);
		SelectedMaterial = PlayerPrefs.GetInt("SelectedMaterial");
		PlayerPrefs.SetInt("Inventory_0_Unlocked", 1);
		InventoryID = PlayerPrefs.GetInt("InventoryID");
		Debug.Log("SelectedMaterial: " + SelectedMaterial);
		Debug.Log("Selected Inventory: " + InventoryID);
	}

	private void Update()
	{
		// Escape only toggles pause during play; any end, selection, main, skins or inventory
		// panel blocks it.
		if (Input.GetKeyDown(KeyCode.Escape) && !UI_LevelFinished.activeSelf && !UI_LevelFailed.activeSelf && !UI_LevelSelection.activeSelf && !UI_MainMenu.active && !UI_SkinsMenu.activeSelf && !UI_InventoryMenu.activeSelf)
		{
			SM.ClickSound();
			PauseTheGame();
		}
		if (PauseGame)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;
			// A click on a finished smoothie within 500 units hides it; no layer mask is passed,
			// so the nearest collider on any layer decides.
			if (Physics.Raycast(ray, out hitInfo, 500f) && hitInfo.transform.CompareTag("FinishedSmoothie"))
			{
				hitInfo.transform.gameObject.SetActive(false);
				SM.BuyitemSound();
			}
		}
		GameTimer += Time.deltaTime;
		// TutorialTimer at 1 or more means the tutorial is running; every 3 seconds from 1 it turns
		// to the next page, and after the third it closes the tutorial and resets to 0.
		if (TutorialTimer >= 1f)
		{
			TutorialTimer += Time.deltaTime;
			if (!(TutorialTimer > 4f))
			{
				return;
			}
			// NextTutorial reads tutorialint before the increment, so its page check matches the
			// page being left.
			NextTutorial();
			tutorialint++;
			TutorialTimer = 1f;
			if (tutorialint > 2)
			{
				TutorialTimer = 0f;
				UI_Tutorial.SetActive(false);
			}
		}
	}

	/// <summary>
	/// A page is hidden only when tutorialint matches it, and the third branch closes the whole
	/// tutorial panel.
	/// </summary>
	public void NextTutorial()
	{
		if (UI_Tut_1.activeSelf && tutorialint == 0)
		{
			UI_Tut_1.SetActive(false);
			UI_Tut_2.SetActive(true);
		}
		else if (UI_Tut_2.activeSelf && tutorialint == 1)
		{
			UI_Tut_2.SetActive(false);
			UI_Tut_3.SetActive(true);
		}
		else if (UI_Tut_3.activeSelf && tutorialint == 2)
		{
			UI_Tut_3.SetActive(false);
			UI_Tutorial.SetActive(false);
		}
	}

	/// <summary>
	/// Hides every main panel except the tutorial, so each caller follows it by showing the one
	/// panel it wants.
	/// </summary>
	private void CloseAllMenus_UI()
	{
		UI_LevelFinished.SetActive(false);
		UI_LevelFailed.SetActive(false);
		UI_PauseMenu.SetActive(false);
		UI_MainMenu.SetActive(false);
		UI_InGame.SetActive(false);
		UI_LevelSelection.SetActive(false);
		UI_SkinsMenu.SetActive(false);
		UI_InventoryMenu.SetActive(false);
	}

	private void ResetGameObjects()
	{
	}

	/// <summary>
	/// Clears the previous smoothie and rolls a new order for the current level.
	/// </summary>
	public void ShowLevel()
	{
		ResetGameObjects();
		SmoothieMan.ResetSmoothie();
		SmoothieMan.CreateOrder();
		if (!EndlessMode)
		{
			int num = Levels[CurrentLevel];
		}
	}

	public void NextLevel()
	{
		PauseGame = false;
		ResetGameObjects();
		CloseAllMenus_UI();
		UI_InGame.SetActive(true);
		if (!EndlessMode)
		{
			// Clamps at the last entry: with 5 Levels and CurrentLevel 4, the increment gives 5,
			// which is pulled back to 4, so the final level repeats. Endless mode leaves
			// CurrentLevel unchanged.
			CurrentLevel++;
			if (CurrentLevel >= Levels.Length)
			{
				CurrentLevel = Levels.Length - 1;
			}
		}
		ShowLevel();
		if ((bool)AdsHandler.Instance)
		{
			AdsHandler.Instance.ShowBanner();
		}
	}

	public void BackToMainMenu()
	{
		PauseGame = true;
		CloseAllMenus_UI();
		UI_MainMenu.SetActive(true);
		ResetGameObjects();
		if ((bool)AdsHandler.Instance)
		{
			AdsHandler.Instance.HideBanner();
		}
	}

	public void PauseTheGame()
	{
		// Does nothing while the failed or finished panel is up, so an end screen cannot be
		// toggled away by pausing.
		if (!UI_LevelFailed.activeSelf && !UI_LevelFinished.activeSelf)
		{
			PauseGame = !PauseGame;
			CloseAllMenus_UI();
			if (PauseGame)
			{
				UI_PauseMenu.SetActive(true);
				if ((bool)AdsHandler.Instance)
				{
					AdsHandler.Instance.HideBanner();
				}
			}
			if (!PauseGame)
			{
				UI_InGame.SetActive(true);
				if ((bool)AdsHandler.Instance)
				{
					AdsHandler.Instance.ShowBanner();
				}
			}
		}
	}

	public void ShowLevelSelection()
	{
		CloseAllMenus_UI();
		UI_LevelSelection.SetActive(true);
	}

	public void ShowSkinsMenu()
	{
		if ((bool)AdsHandler.Instance)
		{
			AdsHandler.Instance.HideBanner();
		}
		PauseGame = true;
		CloseAllMenus_UI();
		UI_SkinsMenu.SetActive(true);
	}

	public void ShowInventoryMenu()
	{
		if ((bool)AdsHandler.Instance)
		{
			AdsHandler.Instance.HideBanner();
		}
		PauseGame = true;
		CloseAllMenus_UI();
		UI_InventoryMenu.SetActive(true);
	}

	public void CloseSkinsMenu()
	{
		PauseGame = false;
		CloseAllMenus_UI();
		UI_InGame.SetActive(true);
		if ((bool)AdsHandler.Instance)
		{
			AdsHandler.Instance.ShowBanner();
		}
	}

	public void StartGame(bool EndlessModeSelected = false)
	{
		StartCoroutine(StartgameIE(EndlessModeSelected));
	}

	/// <summary>
	/// Waits until the screen is fully covered, so the level swap, tutorial setup and panel change
	/// happen out of sight; PauseGame stays true until just before the fade out.
	/// </summary>
	public IEnumerator StartgameIE(bool EndlessModeSelected = false)
	{
		EndlessMode = EndlessModeSelected;
		PauseGame = true;
		ScreenFader Sf = FindObjectOfType<ScreenFader>();
		Sf.StartFadeIn();
		while (!Sf.FadingInDone)
		{
			yield return null;
		}
		if ((bool)AdsHandler.Instance)
		{
			AdsHandler.Instance.ShowBanner();
		}
		if (EndlessMode)
		{
			// Endless mode always plays from level index 0.
			CurrentLevel = 0;
		}
		// The tutorial runs for level indices 0 to 2 and on every endless start; setting
		// TutorialTimer to 1 hands paging over to Update.
		if (CurrentLevel <= 2 || EndlessMode)
		{
			UI_Tutorial.SetActive(true);
			TutorialTimer = 1f;
			tutorialint = 0;
			UI_Tut_1.SetActive(true);
			UI_Tut_2.SetActive(false);
			UI_Tut_3.SetActive(false);
		}
		ShowLevel();
		CloseAllMenus_UI();
		UI_InGame.SetActive(true);
		PauseGame = false;
		Sf.StartFadeOut();
	}

	public void ReplayLevel()
	{
		StartCoroutine(ReplayIE());
	}

	/// <summary>
	/// Uses the same fade pattern as StartgameIE but keeps CurrentLevel and only rebuilds the
	/// smoothie order.
	/// </summary>
	public IEnumerator ReplayIE()
	{
		PauseGame = true;
		ScreenFader Sf = FindObjectOfType<ScreenFader>();
		Sf.StartFadeIn();
		while (!Sf.FadingInDone)
		{
			yield return null;
		}
		if ((bool)AdsHandler.Instance)
		{
			AdsHandler.Instance.ShowBanner();
		}
		// ShowAdNow persists across sessions and is shared with GameOver and LevelFinished: it
		// counts 1, then 2, and at 2 it resets to 0 and requests an interstitial.
		PlayerPrefs.SetInt("ShowAdNow", PlayerPrefs.GetInt("ShowAdNow") + 1);
		if (PlayerPrefs.GetInt("ShowAdNow") >= 2)
		{
			PlayerPrefs.SetInt("ShowAdNow", 0);
			Sf.ShowAdvertisement();
		}
		yield return new WaitForSeconds(0.1f);
		PauseGame = false;
		ResetGameObjects();
		CloseAllMenus_UI();
		UI_InGame.SetActive(true);
		SmoothieMan.ResetSmoothie();
		SmoothieMan.CreateOrder();
		if ((bool)GoogleAnalyticsV4.instance)
		{
			GoogleAnalyticsV4.instance.LogEvent("Gameplay", "Level", "Replay game ", 1L);
		}
		Sf.StartFadeOut();
	}

	/// <summary>
	/// Ends on the failed panel with PauseGame still true, so only that panel's buttons move the
	/// game on.
	/// </summary>
	public IEnumerator GameOver()
	{
		SM.GameOverSound();
		PauseGame = true;
		ScreenFader Sf = FindObjectOfType<ScreenFader>();
		Sf.StartFadeIn();
		while (!Sf.FadingInDone)
		{
			yield return null;
		}
		if ((bool)AdsHandler.Instance)
		{
			AdsHandler.Instance.HideBanner();
		}
		PlayerPrefs.SetInt("ShowAdNow", PlayerPrefs.GetInt("ShowAdNow") + 1);
		if (PlayerPrefs.GetInt("ShowAdNow") >= 2)
		{
			PlayerPrefs.SetInt("ShowAdNow", 0);
			Sf.ShowAdvertisement();
		}
		yield return new WaitForSeconds(0.1f);
		CloseAllMenus_UI();
		UI_LevelFailed.SetActive(true);
		if ((bool)GoogleAnalyticsV4.instance)
		{
			GoogleAnalyticsV4.instance.LogEvent("Gameplay", "Level", "GameOver", 1L);
		}
		Sf.StartFadeOut();
	}

	public IEnumerator LevelFinished()
	{
		SM.FinishSound();
		PauseGame = true;
		if (EndlessMode)
		{
			if ((bool)GoogleAnalyticsV4.instance)
			{
				GoogleAnalyticsV4.instance.LogEvent("Gameplay", "Level", "Finished_EndlessMode", 1L);
			}
		}
		else
		{
			// Game_LevelsUnlocked counts levels from 1 while CurrentLevel counts from 0. Finishing
			// index 0 with 1 unlocked gives 1 >= 1 and stores 2, opening level 2. Replaying an
			// earlier level never lowers the count.
			if (CurrentLevel + 1 >= PlayerPrefs.GetInt("Game_LevelsUnlocked"))
			{
				PlayerPrefs.SetInt("Game_LevelsUnlocked", CurrentLevel + 2);
			}
			if ((bool)GoogleAnalyticsV4.instance)
			{
				GoogleAnalyticsV4.instance.LogEvent("Gameplay", "Level", "Finished: " + CurrentLevel, 1L);
			}
		}
		ScreenFader Sf = FindObjectOfType<ScreenFader>();
		Sf.StartFadeIn();
		while (!Sf.FadingInDone)
		{
			yield return null;
		}
		if ((bool)AdsHandler.Instance)
		{
			AdsHandler.Instance.HideBanner();
		}
		// On level index 3 this other interstitial path runs instead, and neither the ShowAdNow
		// nor the ShowRateMe counter advances.
		if (CurrentLevel == 3)
		{
			FindObjectOfType<vg_interstitial>().StartCoroutine(FindObjectOfType<vg_interstitial>().loadbanner(0));
		}
		else
		{
			PlayerPrefs.SetInt("ShowAdNow", PlayerPrefs.GetInt("ShowAdNow") + 1);
			if (PlayerPrefs.GetInt("ShowAdNow") >= 2)
			{
				PlayerPrefs.SetInt("ShowAdNow", 0);
				Sf.ShowAdvertisement();
			}
			PlayerPrefs.SetInt("ShowRateMe", PlayerPrefs.GetInt("ShowRateMe") + 1);
			// The rating prompt appears on every third counted finish, and the counter then resets
			// to 0.
			if (PlayerPrefs.GetInt("ShowRateMe") >= 3)
			{
				PlayerPrefs.SetInt("ShowRateMe", 0);
				S.RateGame();
			}
		}
		yield return new WaitForSeconds(0.1f);
		CloseAllMenus_UI();
		UI_LevelFinished.SetActive(true);
		if (EndlessMode)
		{
			// NextLevel leaves CurrentLevel alone in endless mode, so Continue just starts another
			// order.
			NextContinueLevelButton.text = "Continue";
		}
		else
		{
			NextContinueLevelButton.text = "Next Level";
		}
		Sf.StartFadeOut();
	}

	public void InstantCash()
	{
		// Stores 2 in RewardVideoReward before the rewarded video; the skin and inventory paths
		// store 1 and 3 under the same key.
		PlayerPrefs.SetInt("RewardVideoReward", 2);
		VideoAdHandler.instance.ShowAdvertisement();
		if ((bool)GoogleAnalyticsV4.instance)
		{
			GoogleAnalyticsV4.instance.LogEvent("Ads", "Reward video", "Called: Instant cash", 1L);
		}
	}

	public void SelectOrUnlockVendingMachineSkin(int ID)
	{
		// SelectedMaterial takes the ID even when the skin is locked, but only an unlocked skin is
		// saved and applied.
		SelectedMaterial = ID;
		if (PlayerPrefs.GetInt("VendingMachineSkin_" + ID + "_Unlocked") == 1)
		{
			Debug.Log("Selected skin: " + ID);
			PlayerPrefs.SetInt("SelectedMaterial", SelectedMaterial);
			// Renderer.materials returns a copy of the array, so slot 0 is changed on the copy and
			// the whole array is assigned back.
			Material[] materials = VendingMachineRenderer.materials;
			materials[0] = VendingMachineMaterials[SelectedMaterial];
			VendingMachineRenderer.materials = materials;
		}
		else
		{
			PlayerPrefs.SetInt("RewardVideoReward", 1);
			VideoAdHandler.instance.ShowAdvertisement();
			if ((bool)GoogleAnalyticsV4.instance)
			{
				GoogleAnalyticsV4.instance.LogEvent("Ads", "Reward video", "Called: Skin", 1L);
			}
		}
		// Any skin index with a stored 0, or with no key at all, keeps the new-skins notice
		// showing; otherwise the notice is hidden.
		bool allSkinsUnlocked = true;
		for (int i = 0; i < VendingMachineMaterials.Length; i++)
		{
			if (PlayerPrefs.GetInt("VendingMachineSkin_" + i + "_Unlocked") == 0)
			{
				allSkinsUnlocked = false;
			}
		}
		if (allSkinsUnlocked)
		{
			NewSkinsTextObject.SetActive(false);
		}
	}

	public void SelectOrUnlockInventory(int ID)
	{
		if (PlayerPrefs.GetInt("Inventory_" + ID + "_Unlocked") == 1)
		{
			Debug.Log("Selected Inventory: " + ID);
			InventoryID = ID;
			PlayerPrefs.SetInt("InventoryID", InventoryID);
			return;
		}
		// A locked inventory is not selected here; its ID is kept in TempInventoryID while the
		// rewarded video plays.
		PlayerPrefs.SetInt("TempInventoryID", ID);
		PlayerPrefs.SetInt("RewardVideoReward", 3);
		VideoAdHandler.instance.ShowAdvertisement();
		if ((bool)GoogleAnalyticsV4.instance)
		{
			GoogleAnalyticsV4.instance.LogEvent("Ads", "Reward video", "Called: Inventory", 1L);
		}
	}

	/// <summary>
	/// Formats cents as $:units,cents with at least two digits in each part: 1205 gives units 12
	/// and cents 5, so $:12,05, and 50 gives $:00,50. Zero or negative input gives $:00,00, because
	/// the loop never runs and both parts fall to 00. Units above 99 keep all their digits.
	/// </summary>
	public string CentsToString(int cents)
	{
		int units = 0;
		while (cents >= 100)
		{
			cents -= 100;
			units++;
		}
		string unitsText = units.ToString();
		string centsText = cents.ToString();
		if (units < 10)
		{
			unitsText = "0" + units;
		}
		if (units <= 0)
		{
			unitsText = "00";
		}
		if (cents < 10)
		{
			centsText = "0" + cents;
		}
		if (cents <= 0)
		{
			centsText = "00";
		}
		return "$:" + unitsText + "," + centsText;
	}
}
