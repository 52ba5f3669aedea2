/*
 * Builds the game's scene in code under one root that is kept inactive while the menus, the
 * prefabs, the track, the player and the controllers are wired together. It then turns the root
 * on, so the Awake and OnEnable calls of the visible parts run in one pass before the first frame.
 * Afterwards it drives the game from outside: Tap, Back and Wait each advance it by frames of
 * fixed length, and Describe reports what is shown. Queries here only see objects in active
 * hierarchies, so hidden menus and the two prefabs are left out.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part: builds the scene in code, as the scene file would hold it, and plays it.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// Every frame the host runs gets this fixed length; at a target rate of 30 it is about 0.033
	/// seconds.
	/// </summary>
	public static float frameLength
	{
		get { return 1.0f / Application.targetFrameRate; }
	}

	/// <summary>
	/// Builds the scene inactive and then activates it, so every Awake runs before the first
	/// frame, and runs that frame.
	/// </summary>
	public static void Build()
	{
		GameObject scene = new GameObject("Scene");
		// While the root is off, AddComponent on anything below it runs no Awake, so every field
		// set below is in place before any Awake reads it.
		scene.SetActive(false);
		GameObject camera = Child("Camera", scene);
		GameObject level = Child("Level", scene);

		GameObject gui = Child("GUI", scene);
		// The second argument is the control the back key stands for, and the rest become buttons;
		// "quit" is only a back control here and gets no button.
		GameObject main = Menu(gui, "main_menu", "quit", "start", "highscore", "settings", "credits", "remove_ads");
		GameObject game = Menu(gui, "game_menu", "pause", "pause");
		// No keys are given, so this label's text comes only through GUIController.GetControlText.
		Label(game, "distance");
		GameObject credits = Menu(gui, "credits_menu", "back", "more_games", "back");
		GameObject settings = Menu(gui, "settings_menu", "back", "restore_purchases", "sound", "music", "back");
		GameObject difficulty = Menu(gui, "difficulty_menu", "back", "easy", "normal", "hard", "back");
		GameObject pause = Menu(gui, "pause_menu", "menu", "sound", "music", "menu", "resume");
		GameObject gameOver = Menu(gui, "gameover_menu", "menu", "restart", "menu");
		Label(gameOver, "score");
		Label(gameOver, "best_score");
		// Hangs under the main menu, so it is shown and hidden with it.
		tk2dSlicedSprite background = Child("background", main).AddComponent<tk2dSlicedSprite>();

		GUIController guic = gui.AddComponent<GUIController>();
		guic.m_MainMenu = main;
		guic.m_GameMenu = game;
		guic.m_CreditsMenu = credits;
		guic.m_SettingsMenu = settings;
		guic.m_DificultyMenu = difficulty;
		guic.m_PauseMenu = pause;
		guic.m_GameOverMenu = gameOver;

		// A prefab lies outside the scene, so its components never wake; only the copies the track
		// makes do.
		GameObject car = Host.Prefab("Car");
		// Made as a root and then moved under the car, which drops it from the roots; from then on
		// it is inactive with the prefab and is copied along with it.
		GameObject shadow = new GameObject("Shadow");
		shadow.transform.parent = car.transform;
		car.AddComponent<tk2dSprite>();
		car.AddComponent<BoxCollider2D>().size = new Vector2(3, 6);
		// Instantiate maps this reference to each copy's own shadow sprite, since both lie in the
		// copied hierarchy.
		car.AddComponent<BlockCarController>().m_ShadowSprite = shadow.AddComponent<tk2dSprite>();
		GameObject tree = Host.Prefab("Tree");
		tree.AddComponent<SideObjectController>();

		TrackController track = Child("Track", scene).AddComponent<TrackController>();
		track.m_LevelContainer = level.transform;
		track.m_RoadMaterial = new Material();
		track.m_CarPrefab = car;
		track.m_SideObjectPrefab = tree;

		GameObject player = Child("Player", scene);
		player.AddComponent<tk2dSprite>().SetSprite("Player");
		player.AddComponent<BoxCollider2D>().size = new Vector2(3, 6);
		PlayerController pc = player.AddComponent<PlayerController>();
		pc.m_Speeds = new float[] { 20, 30, 40 };
		pc.m_SteeringSpeed = 12;
		pc.m_Camera = camera.transform;

		GameObject controllers = Child("Controllers", scene);
		GameLocalization loc = controllers.AddComponent<GameLocalization>();
		loc.m_DefaultLanguage = SystemLanguage.English;
		loc.m_AutoSelectLanguage = true;
		// The table must sit in the program's base directory; File.ReadAllLines throws if it is
		// missing.
		loc.m_GameLoc = LoadTable(Path.Combine(AppContext.BaseDirectory, "Localization.txt"));
		controllers.AddComponent<GameController>();
		controllers.AddComponent<MusicController>();
		controllers.AddComponent<SoundController>();
		controllers.AddComponent<StoreController>();
		AppController app = controllers.AddComponent<AppController>();
		// Find looks only at direct children and gives null if none matches.
		app.m_RemoveAdsButton = Find(main, "remove_ads");
		app.m_RestorePurchasesButton = Find(settings, "restore_purchases");
		app.m_PauseButton = Find(game, "pause");
		app.m_DistanceLabel = Find(game, "distance");
		app.m_MainMenuBackground = background;
		AdBannerController ads = controllers.AddComponent<AdBannerController>();
		ads.m_AndroidPublisherID = "publisher";
		ads.m_AndroidAdUnitID = "banner";
		ads.m_AndroidBannerType = AdMobAndroidAd.smartBanner;
		ads.m_AndroidBannerPosition = AdMobAdPlacement.BottomCenter;
		ads.m_AndroidTestDevices = new string[0];
		GameServiceController services = controllers.AddComponent<GameServiceController>();
		services.m_AndroidLeaderboards = new string[] { "board_easy", "board_normal", "board_hard" };

		// Activation runs Awake and OnEnable depth first from the root and stops at each menu that
		// is still off.
		scene.SetActive(true);
		// Host.Frame calls every pending Start before any Update.
		Host.Frame(frameLength);
	}

	private static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// The first direct child with that name wins; grandchildren are not searched.
	/// </summary>
	private static GameObject Find(GameObject parent, string name)
	{
		foreach (Transform child in parent.transform)
		{
			if (child.gameObject.name == name)
			{
				return child.gameObject;
			}
		}
		return null;
	}

	// A menu root, inactive at first, with its buttons; each label's key is its control name, and
	// the sound and music labels have an off key and an on key.
	private static GameObject Menu(GameObject gui, string screen, string backCtrl, params string[] buttons)
	{
		GameObject menu = Child(screen, gui);
		// A menu that is off keeps its buttons and labels out of FindObjectsOfType until something
		// turns it on.
		menu.SetActive(false);
		ScreenController sc = menu.AddComponent<ScreenController>();
		sc.m_ScreenName = screen;
		sc.m_BackCtrlName = backCtrl;
		foreach (string ctrl in buttons)
		{
			GameObject go = Child(ctrl, menu);
			go.AddComponent<tk2dUIItem>();
			go.AddComponent<tk2dSlicedSprite>();
			ButtonController bc = go.AddComponent<ButtonController>();
			bc.m_ScreenName = screen;
			bc.m_CtrlName = ctrl;
			bc.m_DownColor = new Color(0.5f, 0.5f, 0.5f);
			bool toggle = ctrl == "sound" || ctrl == "music";
			bc.m_TextController = Label(go, ctrl, toggle ? new string[] { ctrl + "_off", ctrl + "_on" } : new string[] { ctrl });
			// Label took its screen name from its parent, here the button, so it is set again to
			// the menu's screen.
			bc.m_TextController.m_ScreenName = screen;
		}
		return menu;
	}

	private static TextController Label(GameObject parent, string ctrl, params string[] keys)
	{
		GameObject go = Child(ctrl, parent);
		go.AddComponent<tk2dTextMesh>();
		TextController tc = go.AddComponent<TextController>();
		tc.m_ScreenName = parent.name;
		tc.m_CtrlName = ctrl;
		tc.m_Keys = keys;
		return tc;
	}

	// The table is tab-separated: a row of languages, a row of their names, then a key and its
	// strings on each row.
	private static GameLoc LoadTable(string path)
	{
		// A header "Key\tEnglish\tGerman" makes English list 0 and German list 1, and a row
		// "start\tStart\tStarten" adds key "start" with "Start" to English and "Starten" to
		// German.
		string[] lines = File.ReadAllLines(path);
		string[] languages = lines[0].Split('\t');
		string[] names = lines[1].Split('\t');
		GameLoc loc = new GameLoc();
		// Column 0 holds the keys, so languages start at column 1; Enum.Parse throws on a name
		// that is not a SystemLanguage.
		for (int c = 1; c < languages.Length; c++)
		{
			LocStrings strings = new LocStrings();
			strings.m_Language = Enum.Parse<SystemLanguage>(languages[c]);
			strings.m_LanguageName = names[c];
			loc.m_LocStrings.Add(strings);
		}
		for (int r = 2; r < lines.Length; r++)
		{
			string[] row = lines[r].Split('\t');
			loc.m_Keys.Add(row[0]);
			// Each row is expected to have one cell per language, so that every list stays aligned
			// by index with m_Keys.
			for (int c = 1; c < row.Length; c++)
			{
				loc.m_LocStrings[c - 1].m_Strings.Add(row[c]);
			}
		}
		return loc;
	}

	/// <summary>
	/// Taps the visible button with that control name and runs a frame; false where there is none.
	/// </summary>
	public static bool Tap(string ctrl)
	{
		// Buttons on hidden menus are not found, and the first match in scene order is tapped.
		foreach (ButtonController bc in UnityEngine.Object.FindObjectsOfType<ButtonController>())
		{
			if (bc.m_CtrlName == ctrl)
			{
				bc.GetComponent<tk2dUIItem>().Tap();
				Host.Frame(frameLength);
				return true;
			}
		}
		return false;
	}

	public static void Back()
	{
		// The frame that follows runs each visible ScreenController's Update, which is where the
		// back key is read.
		Input.PressBack();
		Host.Frame(frameLength);
	}

	public static void Wait(float seconds)
	{
		// At 60 frames a second, 1 second gives 60 frames and 0.005 seconds rounds to 0; a
		// negative time runs none.
		for (int frames = (int)Math.Round(seconds / frameLength); frames > 0; frames--)
		{
			Host.Frame(frameLength);
		}
	}

	public static string screen
	{
		get
		{
			ScreenController[] screens = UnityEngine.Object.FindObjectsOfType<ScreenController>();
			// The first active screen in scene order is reported, and "none" when no menu is
			// shown.
			return screens.Length > 0 ? screens[0].m_ScreenName : "none";
		}
	}

	public static int CountOnRoad<T>() where T : class
	{
		// The prefabs lie outside the scene, so only their copies are counted.
		return UnityEngine.Object.FindObjectsOfType<T>().Length;
	}

	/// <summary>
	/// What the screen shows: the menu and its texts, the distance and what lies on the road.
	/// </summary>
	public static string Describe()
	{
		// Texts are listed in scene order, then the distance with one decimal, so 12.345 shows as
		// 12.3.
		StringBuilder sb = new StringBuilder("[" + screen + "]");
		foreach (tk2dTextMesh text in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
		{
			sb.Append(" | " + text.text);
		}
		sb.AppendFormat(" | distance {0:F1}, cars {1}, scenery {2}", TrackController.distance, CountOnRoad<BlockCarController>(), CountOnRoad<SideObjectController>());
		return sb.ToString();
	}
}
