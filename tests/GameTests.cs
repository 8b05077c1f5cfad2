/*
 * Drives the game through Program's commands and the engine, then checks the panels shown,
 * PlayerPrefs values and console lines that result. Each test clears PlayerPrefs, sends the
 * console to Log and builds a fresh game scene. Count can then tally the lines printed for sounds,
 * ads, analytics and opened pages. Program.Do runs 1.5 s of frames after each command, so effects
 * such as a falling fruit are over when its screen string returns. Tests that need finer timing
 * call DropFruit, Frames or RunFrame directly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static: one test at a time, each on a fresh game scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	private readonly StringWriter Log = new StringWriter();

	private readonly GameManager GM;

	private readonly SmoothieManager SmM;

	public GameTests()
	{
		// Output is redirected before anything runs, so Log holds every line. Prefs are cleared
		// before the scene loads, so its scripts start from zeros.
		System.Console.SetOut(Log);
		PlayerPrefs.DeleteAll();
		Scenes.Register();
		SceneManager.LoadScene(1);
		// Half a second (30 frames) lets every Start run before a test begins.
		Program.Frames(0.5f);
		GM = Object.FindObjectOfType<GameManager>();
		SmM = GM.GetComponent<SmoothieManager>();
	}

	private int Count(string text)
	{
		// n non-overlapping occurrences split the log into n + 1 pieces, so two Sound: Click lines
		// give 3 - 1 = 2.
		return Log.ToString().Split(text).Length - 1;
	}

	private string Finish()
	{
		string screen = "";
		// Copied first because each landed fruit leaves the list. Each Do runs 1.5 s, enough for
		// one fruit to fall, so the fruits land one by one and the last screen is returned.
		foreach (SmoothieManager.Fruits fruit in SmM.SmoothieRequriedFruits.ToArray())
		{
			screen = Program.Do("drop " + (int)fruit);
		}
		return screen;
	}

	[Fact]
	public void StartFadesTheSplashAndOpensThePausedMainMenu()
	{
		PlayerPrefs.SetInt("SelectedMaterial", 2);
		PlayerPrefs.SetInt("InventoryID", 3);
		SceneManager.LoadScene(0);
		// 0.05 s is 3 frames, partway through the splash fade.
		Program.Frames(0.05f);
		Assert.InRange(Object.FindObjectOfType<ScreenFader>().Fader.color.a, 0.1f, 0.9f);
		Program.Frames(2.5f);
		Assert.True((bool)Object.FindObjectOfType<MoveToGameScene>());
		Program.Frames(1.5f);
		GameManager gm = Object.FindObjectOfType<GameManager>();
		Assert.True(gm.PauseGame && gm.UI_MainMenu.activeSelf && !gm.UI_InGame.activeSelf);
		// The saved choices 2 and 3 come back, and skin 0 and inventory 0 end up marked unlocked.
		Assert.Equal((2, 3, 1, 1), (gm.SelectedMaterial, gm.InventoryID, PlayerPrefs.GetInt("VendingMachineSkin_0_Unlocked"), PlayerPrefs.GetInt("Inventory_0_Unlocked")));
	}

	[Fact]
	public void PlayShowsTheTutorialUpToLevelThreeAndAnOrderWithPointers()
	{
		// CurrentLevel 3 gets no tutorial; CurrentLevel 2 does.
		GM.CurrentLevel = 3;
		Assert.StartsWith("screen: UI_InGame UI_RotatingBG |", Program.Do("play"));
		GM.CurrentLevel = 2;
		Assert.StartsWith("screen: UI_InGame UI_Tutorial UI_Tut_1 UI_RotatingBG |", Program.Do("play"));
		Assert.False(GM.PauseGame);
		Assert.InRange(SmM.SmoothieOrder.Count, 2, 10);
		// One pointer is shown per distinct fruit, so an order of Apple, Apple, Kiwi shows two.
		Assert.Equal(SmM.SmoothieOrder.Distinct().Count(), SmM.Pointers.Count((GameObject p) => p.activeSelf));
		Assert.All(SmM.SmoothieOrder, (SmoothieManager.Fruits f) => Assert.True(SmM.Pointers[(int)f].activeSelf));
		Assert.Contains("Ad: banner shown", Log.ToString());
	}

	[Fact]
	public void EndlessModeIsLevelZeroUnlocksNothingAndContinues()
	{
		GM.CurrentLevel = 5;
		// Endless runs as CurrentLevel 0 and shows the tutorial. A finished order then offers
		// Continue without raising Game_LevelsUnlocked above 1.
		Assert.Contains("UI_Tutorial", Program.Do("endless"));
		Assert.Equal(0, GM.CurrentLevel);
		Assert.Contains("\"Continue\"", Finish());
		Assert.Equal(1, PlayerPrefs.GetInt("Game_LevelsUnlocked"));
		Assert.Contains("Finished_EndlessMode", Log.ToString());
	}

	[Fact]
	public void TutorialStepsForTheMatchingTutorialintAndTurnsAPageEveryThreeSeconds()
	{
		Program.Do("play");
		// The first call moves from page 1 to page 2. The second, with tutorialint unchanged,
		// stays on page 2; each later call advances only once tutorialint is set to the matching
		// step.
		GM.NextTutorial();
		Assert.True(GM.UI_Tut_2.activeSelf && !GM.UI_Tut_1.activeSelf);
		GM.NextTutorial();
		Assert.True(GM.UI_Tut_2.activeSelf);
		GM.tutorialint = 1;
		GM.NextTutorial();
		Assert.True(GM.UI_Tut_3.activeSelf && !GM.UI_Tut_2.activeSelf);
		GM.tutorialint = 2;
		GM.NextTutorial();
		Assert.False(GM.UI_Tutorial.activeSelf);
		Program.Do("play");
		foreach (GameObject page in new[] { GM.UI_Tut_1, GM.UI_Tut_2, GM.UI_Tut_3 })
		{
			Assert.True(GM.UI_Tutorial.activeSelf && page.activeSelf);
			// Each page stays 3 s (180 frames), so after the third the panel is gone.
			Program.Frames(3f);
		}
		Assert.False(GM.UI_Tutorial.activeSelf);
	}

	[Fact]
	public void DroppedFruitFallsIntoTheBlenderAndLeavesTheOrder()
	{
		Program.Do("play");
		SmoothieManager.Fruits fruit = SmM.SmoothieRequriedFruits[0];
		int left = SmM.SmoothieRequriedFruits.Count;
		SmM.DropFruit((int)fruit);
		// After 15 frames the fruit is still falling (FallTime is 0.5 s, 30 frames); after 45 it
		// has landed and left the order.
		Program.Frames(0.25f);
		Assert.Equal(left, SmM.SmoothieRequriedFruits.Count);
		Program.Frames(0.5f);
		Assert.Equal(left - 1, SmM.SmoothieRequriedFruits.Count);
		Assert.Equal(new[] { fruit }, SmM.FruitsInSmoothie);
		Assert.Equal(SmM.SmoothieRequriedFruits.Distinct().Count(), SmM.Pointers.Count((GameObject p) => p.activeSelf));
		Assert.True(SmM.CurrentSmoothieColor.b < 0.6f && SmM.SmoothieMat.color.a == 0.8f);
		Assert.True(Count("Sound: Click") == 1 && Count("Sound: Blend") == 1);
	}

	[Fact]
	public void DropIsIgnoredWhilePausedOrWhileAFruitFalls()
	{
		Program.Do("play");
		int fruit = (int)SmM.SmoothieRequriedFruits[0];
		SmM.DropFruit(fruit);
		// This drop comes while the first fruit falls and is ignored, as is the drop while paused,
		// so one fruit ends in the smoothie.
		SmM.DropFruit(fruit);
		Program.Frames(1f);
		Program.Do("pause");
		Program.Do("drop " + fruit);
		Assert.Single(SmM.FruitsInSmoothie);
		Assert.Equal(3, Count("Sound: Click"));
	}

	[Fact]
	public void FinishedOrderUnlocksTheNextLevelAndShowsTheSmoothie()
	{
		Program.Do("play");
		// Nine seconds let the three 3-second tutorial pages run out, so the finished screen shows
		// no tutorial.
		Program.Frames(9f);
		string screen = Finish();
		Assert.StartsWith("screen: UI_LevelFinished UI_RotatingBG \"Next Level\" FinishedSmoothie |", screen);
		Assert.Equal(2, PlayerPrefs.GetInt("Game_LevelsUnlocked"));
		Assert.Equal(SmM.CurrentSmoothieColor, SmM.FinishedSmoothieMat.color);
		Assert.True(Count("Sound: Finish") == 1 && Count("Analytics: Gameplay / Level / Finished: 0") == 1);
	}

	[Fact]
	public void FinishesCountTowardsInterstitialAndRatingExceptOnCurrentLevelThree()
	{
		GM.CurrentLevel = 3;
		Program.Do("play");
		Finish();
		// On CurrentLevel 3 a finish shows interstitial 0 through vg_interstitial, leaves both
		// counters at 0 and raises the unlocked count to 5.
		Assert.Equal((1, 0, 0, 5), (Count("Ad: interstitial 0 shown"), PlayerPrefs.GetInt("ShowAdNow"), PlayerPrefs.GetInt("ShowRateMe"), PlayerPrefs.GetInt("Game_LevelsUnlocked")));
		GM.CurrentLevel = 0;
		Program.Do("play");
		Finish();
		// This finish sets ShowAdNow and ShowRateMe to 1, and Game_LevelsUnlocked stays 5. The
		// text Ad: interstitial shown does not match the numbered line printed earlier.
		Assert.Equal((0, 1, 1, 5), (Count("Ad: interstitial shown"), PlayerPrefs.GetInt("ShowAdNow"), PlayerPrefs.GetInt("ShowRateMe"), PlayerPrefs.GetInt("Game_LevelsUnlocked")));
		Program.Do("next");
		Finish();
		// The next finish shows the interstitial and resets ShowAdNow; ShowRateMe reaches 2, with
		// no page opened yet.
		Assert.Equal((1, 0, 2, 0), (Count("Ad: interstitial shown"), PlayerPrefs.GetInt("ShowAdNow"), PlayerPrefs.GetInt("ShowRateMe"), Count("Open URL")));
		Program.Do("next");
		Finish();
		// The third finish opens the store page through the rating prompt. Afterwards ShowRateMe
		// reads 1 and ShowAdNow is back at 1.
		Assert.Equal((1, 0, 1), (Count("Open URL: market://"), PlayerPrefs.GetInt("ShowRateMe"), PlayerPrefs.GetInt("ShowAdNow")));
	}

	[Fact]
	public void WrongFruitFailsTheLevel()
	{
		Program.Do("play");
		// Kiwi is taken out of the order, so drop 5 (Kiwi) is a wrong fruit.
		SmM.SmoothieRequriedFruits.RemoveAll((SmoothieManager.Fruits f) => f == SmoothieManager.Fruits.Kiwi);
		Assert.StartsWith("screen: UI_LevelFailed", Program.Do("drop 5"));
		Assert.Equal((1, 1, 1), (Count("Sound: GameOver"), Count("Analytics: Gameplay / Level / GameOver"), PlayerPrefs.GetInt("ShowAdNow")));
	}

	[Fact]
	public void TapOnTheFinishedSmoothieCollectsItUnlessPaused()
	{
		Program.Do("play");
		SmM.FinishedSmoothie.SetActive(true);
		// The box spans x 140 to 180 and y 210 to 270. So 100 100 misses, 160 240 hits but comes
		// while paused, and 175 265 hits near a corner.
		Program.Do("tap 100 100");
		Program.Do("pause");
		Program.Do("tap 160 240");
		Assert.True(SmM.FinishedSmoothie.activeSelf);
		Program.Do("pause");
		Program.Do("tap 175 265");
		Assert.False(SmM.FinishedSmoothie.activeSelf);
		Assert.Equal(1, Count("Sound: Buyitem"));
	}

	[Fact]
	public void NextLevelAdvancesUpToTheLastLevel()
	{
		Program.Do("play");
		Assert.StartsWith("screen: UI_InGame", Program.Do("next"));
		Assert.True(GM.CurrentLevel == 1 && !GM.PauseGame && SmM.SmoothieRequriedFruits.Count >= 2);
		// Index 9 is the last of the 10 levels, so next leaves CurrentLevel there.
		GM.CurrentLevel = 9;
		Program.Do("next");
		Assert.Equal(9, GM.CurrentLevel);
		// One banner comes from play and one from each next.
		Assert.Equal(3, Count("Ad: banner shown"));
	}

	[Fact]
	public void ReplayMakesANewOrderAndShowsAnInterstitialEverySecondTime()
	{
		Program.Do("play");
		// Cleared so that a non-empty list afterwards shows that replay made a new order.
		SmM.SmoothieRequriedFruits.Clear();
		Assert.StartsWith("screen: UI_InGame", Program.Do("replay"));
		Assert.NotEmpty(SmM.SmoothieRequriedFruits);
		Assert.Equal((1, 0, 1), (PlayerPrefs.GetInt("ShowAdNow"), Count("Ad: interstitial shown"), Count("Replay game")));
		Program.Do("replay");
		// ShowAdNow goes to 1 after the first replay and back to 0 on the second, which shows the
		// interstitial.
		Assert.Equal((0, 1), (PlayerPrefs.GetInt("ShowAdNow"), Count("Ad: interstitial shown")));
	}

	[Fact]
	public void BackToMainMenuPausesAndHidesTheBanner()
	{
		Program.Do("play");
		Assert.StartsWith("screen: UI_MainMenu", Program.Do("menu"));
		Assert.True(GM.PauseGame);
		Assert.Contains("Ad: banner hidden", Log.ToString());
	}

	[Fact]
	public void PauseAndEscapeToggleOnlyDuringPlay()
	{
		Program.Do("play");
		Assert.StartsWith("screen: UI_PauseMenu", Program.Do("pause"));
		Assert.True(GM.PauseGame && Count("Ad: banner hidden") == 1);
		Assert.StartsWith("screen: UI_InGame", Program.Do("esc"));
		Assert.False(GM.PauseGame);
		// While the failed panel is up, pause and esc leave the game unpaused.
		GM.UI_LevelFailed.SetActive(true);
		Program.Do("pause");
		Assert.False(GM.PauseGame);
		Program.Do("esc");
		Assert.False(GM.PauseGame);
		foreach (string menu in new[] { "menu", "levels", "skins", "inventories" })
		{
			string screen = Program.Do(menu);
			bool paused = GM.PauseGame;
			// In each of these menus, esc changes neither the screen nor the pause state.
			Assert.Equal(screen, Program.Do("esc"));
			Assert.Equal(paused, GM.PauseGame);
		}
	}

	[Fact]
	public void LevelButtonsStartOnlyUnlockedLevels()
	{
		PlayerPrefs.SetInt("Game_LevelsUnlocked", 3);
		Program.Do("levels");
		Transform buttons = GM.UI_LevelSelection.transform;
		// With 3 levels unlocked, only Level 4's lock shows.
		Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(1, 4).Select((int i) => buttons.Find("Level " + i).Find("LevelLock").gameObject.activeSelf));
		Program.Do("level 4");
		Assert.True(GM.UI_LevelSelection.activeSelf);
		Assert.Equal(0, Count("Sound: Click"));
		Assert.StartsWith("screen: UI_InGame", Program.Do("level 3"));
		// Button Level 3 sets CurrentLevel 2, so CurrentLevel counts from 0; pressing a locked
		// button plays no click.
		Assert.True(GM.CurrentLevel == 2 && Count("Sound: Click") == 1);
	}

	[Fact]
	public void LockedSkinUnlocksThroughAVideoAndAllSkinsHideTheHint()
	{
		Program.Do("skins");
		// Skin 2 is locked. The ad handler counts the video as watched, which unlocks, selects and
		// saves the skin, so the machine shows Skin 2.
		Assert.EndsWith("machine: Skin 2", Program.Do("skin 2"));
		Assert.Equal((1, 2), (PlayerPrefs.GetInt("VendingMachineSkin_2_Unlocked"), PlayerPrefs.GetInt("SelectedMaterial")));
		Assert.EndsWith("machine: Skin 0", Program.Do("skin 0"));
		Program.Do("skin 1");
		Assert.True(GM.NewSkinsTextObject.activeSelf);
		Program.Do("skin 3");
		Assert.False(GM.NewSkinsTextObject.activeSelf);
		// Skins 1, 2 and 3 each take a video, while skin 0 is free. With all four unlocked, the
		// hint object is hidden.
		Assert.Equal(3, Count("Ad: reward video shown"));
		Assert.StartsWith("screen: UI_InGame", Program.Do("close"));
		Assert.False(GM.PauseGame);
	}

	[Fact]
	public void LockedInventoryUnlocksThroughAVideo()
	{
		Program.Do("inventories");
		Program.Do("inventory 2");
		Assert.Equal((1, 2, 2), (PlayerPrefs.GetInt("Inventory_2_Unlocked"), GM.InventoryID, PlayerPrefs.GetInt("InventoryID")));
		Program.Do("inventory 0");
		// Inventory 0 is already unlocked, so choosing it needs no second video.
		Assert.Equal((0, 1), (GM.InventoryID, Count("Ad: reward video shown")));
	}

	[Fact]
	public void InstantCashAddsAHundredCentsAfterTheVideo()
	{
		Program.Do("cash");
		Program.Do("cash");
		Assert.Equal(200, PlayerPrefs.GetInt("Cash"));
		// Two videos give 100 cents each, and 200 cents print as $:02,00.
		Assert.Contains("Cash: $:02,00", Log.ToString());
	}

	[Fact]
	public void SocialsOpenTheirPagesAndQuitEndsTheGame()
	{
		foreach (string command in new[] { "moregames", "rate", "facebook", "twitter", "quit" })
		{
			Program.Do(command);
		}
		// Four of the five commands open a page; quit sets Application.quitRequested instead.
		Assert.Equal((4, 1, 1), (Count("Open URL: "), Count("facebook.com"), Count("twitter.com")));
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void CentsToStringAndCombineColors()
	{
		// Cents become at least two whole digits and two cent digits, joined by a comma after $:.
		// So 5 gives $:00,05 and 12345 gives $:123,45.
		Assert.Equal(new[] { "$:12,34", "$:00,05", "$:123,45" }, new[] { 1234, 5, 12345 }.Select(GM.CentsToString));
		// White and red combine to their channel average: (1+1)/2, (1+0)/2, (1+0)/2 and alpha 1.
		Assert.Equal(new Color(1f, 0.5f, 0.5f, 1f), SmoothieManager.CombineColors(Color.white, Color.red));
	}

	[Fact]
	public void ScreenFaderFadesInAndOutAndShowsAnInterstitial()
	{
		ScreenFader sf = Object.FindObjectOfType<ScreenFader>();
		sf.StartFadeIn();
		Program.Frames(0.5f);
		// Half a second is enough for a full fade in. After it the fader image stays on and the
		// ScreenFader disables itself; 0.2 s then completes the fade out.
		Assert.True(sf.FadingInDone && sf.Fader.color.a >= 1f && sf.Fader.enabled && !sf.enabled);
		sf.StartFadeOut();
		Program.Frames(0.2f);
		Assert.True(sf.FadingOutDone && !sf.Fader.enabled);
		sf.StartFadeIn();
		Program.Frames(0.1f);
		sf.SetAlphaZero();
		Assert.True(sf.Fader.color.a == 0f && !sf.enabled);
		sf.ShowAdvertisement();
		Assert.Equal((1, 1), (Count("Ad: interstitial shown"), Count("Analytics: Ads / Interstitial / Called")));
	}

	[Fact]
	public void SceneMotionRotatesPulsesAndPlacesTheTrees()
	{
		Transform background = GM.UI_RotatingBG.transform;
		float y = background.eulerAngles.y;
		ObjectRotater waiting = new GameObject("Rotater").AddComponent<ObjectRotater>();
		waiting.Zaxis = true;
		Program.Frames(0.1f);
		// In 6 frames the background turns 35 degrees. The new rotater, left with its default
		// setting, stays at 0 until it is enabled.
		Assert.Equal((y + 35f) % 360f, background.eulerAngles.y, 2);
		Assert.Equal(0f, waiting.transform.eulerAngles.z);
		waiting.enabled = true;
		Program.Frames(0.1f);
		Assert.Equal(35f, waiting.transform.eulerAngles.z, 2);
		Transform houseAd = GM.UI_MainMenu.transform.Find("HouseAd");
		float scaler = 0f;
		float houseAdMax = 0f;
		float houseAdStep = 0f;
		for (int i = 0; i < 80; i++)
		{
			float before = houseAd.localScale.x;
			SceneManager.RunFrame();
			// Over 80 frames the pulse peaks are taken: about 1.2 for the hint text and 1.1 for
			// the house ad, which changes by 0.001 to 0.005 a frame.
			scaler = System.Math.Max(scaler, GM.NewSkinsTextObject.transform.localScale.x);
			houseAdMax = System.Math.Max(houseAdMax, houseAd.localScale.x);
			houseAdStep = System.Math.Max(houseAdStep, System.Math.Abs(houseAd.localScale.x - before));
		}
		Assert.Equal((1.2f, 1.1f), (System.MathF.Round(scaler, 1), System.MathF.Round(houseAdMax, 1)));
		Assert.InRange(houseAdStep, 0.001f, 0.005f);
		RandomRotation trees = Object.FindObjectOfType<RandomRotation>();
		// Skip(1) leaves out TreeList's first entry; of the rest, exactly one tree is active.
		Assert.Equal(1, trees.TreeList.Skip(1).Count((Transform t) => t.gameObject.activeSelf));
		// The group is placed with x and z each at -1 or 0.
		Assert.Contains(trees.transform.localPosition.x, new[] { -1f, 0f });
		Assert.Contains(trees.transform.localPosition.z, new[] { -1f, 0f });
	}
}
