// The two scenes, built in code as Unity would read them from the scene files; the art is left blank
// (plain materials and colours, no files).
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Set each time Game builds the scene; Program.Screen walks it.
	/// </summary>
	public static Transform Canvas;

	public static void Register()
	{
		// The keys are the indexes given to SceneManager.LoadScene: 0 is the splash and 1 the
		// game.
		SceneManager.Builders[0] = Splash;
		SceneManager.Builders[1] = Game;
	}

	/// <summary>
	/// While a builder runs, the engine's Refresh is held off, so no Awake or OnEnable runs before
	/// the whole scene exists, whatever order these calls come in.
	/// </summary>
	private static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		gameObject.SetActive(active);
		return gameObject;
	}

	private static void Fader()
	{
		GameObject gameObject = Make("ScreenFader");
		gameObject.AddComponent<ScreenFader>().Fader = gameObject.AddComponent<Image>();
	}

	public static void Splash()
	{
		Fader();
		Make("MoveToGameScene").AddComponent<MoveToGameScene>();
	}

	/// <summary>
	/// Every game script sits on the one object named GameManager, so GetComponent on it finds
	/// SmoothieManager and the handlers.
	/// </summary>
	public static void Game()
	{
		GameObject main = Make("GameManager");
		GameManager GM = main.AddComponent<GameManager>();
		SmoothieManager SmM = main.AddComponent<SmoothieManager>();
		GM.SM = main.AddComponent<SoundManager>();
		GM.SM.Source = main.AddComponent<AudioSource>();
		// Each clip's name is what AudioSource prints as Sound: name, the text the tests count.
		GM.SM.Click = new AudioClip { name = "Click" };
		GM.SM.Buyitem = new AudioClip { name = "Buyitem" };
		GM.SM.GameOver = new AudioClip { name = "GameOver" };
		GM.SM.Finish = new AudioClip { name = "Finish" };
		GM.SM.Blend = new AudioClip { name = "Blend" };
		GM.S = main.AddComponent<Socials>();
		main.AddComponent<VideoAdHandler>();
		main.AddComponent<AdsHandler>();
		main.AddComponent<GoogleAnalyticsV4>();
		main.AddComponent<vg_interstitial>();
		// The array's length, 10, sets how many level buttons the loop below makes. They are named
		// Level 1 to Level 10 to match Program's level N command, and each gets a LevelLock child.
		GM.Levels = new int[10];
		Canvas = Make("Canvas").transform;
		GM.UI_MainMenu = Make("UI_MainMenu", Canvas);
		Make("HouseAd", GM.UI_MainMenu.transform).AddComponent<Image>().gameObject.AddComponent<HouseAdsScaler>();
		GM.NewSkinsTextObject = Make("NewSkinsTextObject", GM.UI_MainMenu.transform);
		GM.NewSkinsTextObject.AddComponent<ObjectScaler>();
		GM.UI_InGame = Make("UI_InGame", Canvas);
		GM.UI_PauseMenu = Make("UI_PauseMenu", Canvas);
		GM.UI_LevelFinished = Make("UI_LevelFinished", Canvas);
		GM.NextContinueLevelButton = Make("NextContinueLevelButton", GM.UI_LevelFinished.transform).AddComponent<Text>();
		GM.UI_LevelFailed = Make("UI_LevelFailed", Canvas);
		// Only the tutorial panel is built inactive.
		GM.UI_Tutorial = Make("UI_Tutorial", Canvas, false);
		GM.UI_Tut_1 = Make("UI_Tut_1", GM.UI_Tutorial.transform);
		GM.UI_Tut_2 = Make("UI_Tut_2", GM.UI_Tutorial.transform);
		GM.UI_Tut_3 = Make("UI_Tut_3", GM.UI_Tutorial.transform);
		GM.UI_RotatingBG = Make("UI_RotatingBG", Canvas);
		// With DeactivateOnStart false the background turns from its first frames, unlike the
		// rotater the tests add with the default setting.
		GM.UI_RotatingBG.AddComponent<ObjectRotater>().DeactivateOnStart = false;
		GM.UI_LevelSelection = Make("UI_LevelSelection", Canvas);
		for (int i = 1; i <= GM.Levels.Length; i++)
		{
			GameObject button = Make("Level " + i, GM.UI_LevelSelection.transform);
			button.AddComponent<Game_LevelButton>();
			Make("LevelLock", button.transform);
		}
		GM.UI_SkinsMenu = Make("UI_SkinsMenu", Canvas);
		GM.UI_InventoryMenu = Make("UI_InventoryMenu", Canvas);
		GM.VendingMachineMaterials = new Material[4];
		for (int i = 0; i < GM.VendingMachineMaterials.Length; i++)
		{
			// Red falls and blue rises with i: Skin 0 is (1, 1, 0) and Skin 3 is (0.25, 1, 0.75).
			// The name is what Screen prints after machine:.
			GM.VendingMachineMaterials[i] = new Material { name = "Skin " + i, color = new Color(1f - i / 4f, 1f, i / 4f) };
		}
		GM.VendingMachineRenderer = Make("VendingMachine").AddComponent<MeshRenderer>();
		GM.VendingMachineRenderer.materials = new Material[1] { GM.VendingMachineMaterials[0] };
		SmM.SmoothieMat = new Material { name = "Smoothie" };
		SmM.FinishedSmoothieMat = new Material { name = "FinishedSmoothie" };
		// One pointer and one template fruit are made for each Fruits value. Each is indexed by
		// the value's int, as drop N uses, and named after it, for example Pointer Melon and
		// Melon.
		int fruits = System.Enum.GetValues(typeof(SmoothieManager.Fruits)).Length;
		SmM.Pointers = new GameObject[fruits];
		SmM.UsedFruits = new GameObject[fruits];
		for (int i = 0; i < fruits; i++)
		{
			SmM.Pointers[i] = Make("Pointer " + (SmoothieManager.Fruits)i);
			SmM.UsedFruits[i] = Make(((SmoothieManager.Fruits)i).ToString());
			// Disabled so the templates stay put; Instantiate copies this flag into each clone.
			SmM.UsedFruits[i].AddComponent<FruitDrop>().enabled = false;
		}
		SmM.FruitSpawn = Make("FruitSpawn").transform;
		SmM.FruitSpawn.position = new Vector3(0f, 5f, 0f);
		SmM.FinishedSmoothie = Make("FinishedSmoothie");
		SmM.FinishedSmoothie.tag = "FinishedSmoothie";
		// The box spans x 140 to 180, y 210 to 270 and z -0.5 to 0.5, so a tap at 175 265 hits it
		// and one at 100 100 misses.
		SmM.FinishedSmoothie.AddComponent<BoxCollider>();
		SmM.FinishedSmoothie.transform.position = new Vector3(160f, 240f, 0f);
		SmM.FinishedSmoothie.transform.localScale = new Vector3(40f, 60f, 1f);
		GameObject trees = Make("Trees");
		for (int i = 1; i <= 3; i++)
		{
			Make("Tree " + i, trees.transform);
		}
		trees.AddComponent<RandomRotation>();
		Fader();
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// At z -10, the ray from a tap starts 9.5 units before the front of the smoothie's box.
		camera.transform.position = new Vector3(0f, 0f, -10f);
	}
}
