/*
 * Plays the game through its public surface, much as a player would: taps, the back key, tilt and
 * waiting. Each test builds the scene, drives the session, and then checks four things: the screen
 * text from GameScene.Describe, the shared static state, the saved PlayerPrefs, and the console
 * log collected in m_Log. Lateral and Segment read positions off the road's meshes, so the cars
 * and trees can be checked against the road.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each part of the game, played as a player does: taps, the back key, the tilt and time.
/// </summary>
public class PlayTests : GameTest
{
	[Fact]
	public void StartShowsMainMenuWithMusicBannerAndSilentSignIn()
	{
		GameScene.Build();

		// The whole main menu is a single string: the screen name, each visible button in order,
		// then the distance and how many cars and scenery objects exist.
		Assert.Equal("[main_menu] | Start | Highscores | Settings | Credits | Remove ads | distance 0.0, cars 0, scenery 0", GameScene.Describe());
		Assert.Equal(SystemLanguage.English, GameLocalization.language);
		Assert.True(AudioController.IsPlaying("music"));
		Assert.True(AdMobAndroid.bannerShown);
		Assert.Contains("silent sign-in", m_Log.ToString());
		Assert.False(PlayGameServices.isSignedIn());
	}

	[Fact]
	public void RunDrivesTheCarAndCountsTheDistance()
	{
		GameScene.Build();
		StartRun("normal");
		GameScene.Wait(1);

		Assert.Equal("game_menu", GameScene.screen);
		Assert.True(TrackController.IsActive());
		// One second of normal play covers between 30 and 31 units of distance.
		Assert.InRange(TrackController.distance, 30, 31);
		// The displayed distance is rounded down after taking away half a unit, so a distance of
		// 30.7 shows as 30.
		Assert.Contains("| " + Mathf.FloorToInt(TrackController.distance - 0.5f) + " |", GameScene.Describe());
		Assert.True(AudioController.IsPlaying("hum"));
		Assert.Contains("Apsalar: start_game_1", m_Log.ToString());
	}

	[Fact]
	public void RoadIsRegeneratedAndFilledInLanesWhileTiltSteersClear()
	{
		GameScene.Build();
		StartRun("hard");
		Input.acceleration = new Vector3(-1, 0, 0);
		// The meshes named TrackMesh_4 and TrackMesh_16 are captured before the run, so the test
		// can later show that both were rebuilt.
		Mesh front = Segment(4), back = Segment(16);
		Vector3[] frontStart = front.vertices, backStart = back.vertices;
		HashSet<float> rightLane = new HashSet<float>(), leftLane = new HashSet<float>();

		for (int i = 0; i < 60; i++)
		{
			GameScene.Wait(0.5f);
			foreach (BlockCarController car in Object.FindObjectsOfType<BlockCarController>())
			{
				float side = Lateral(car.transform.position);
				// Every car must sit within 0.3 of one of the six listed offsets from the centre
				// line. The message gives the offset that failed.
				Assert.True(new float[] { -8, -4, 2.5f, 4, 8, 9.5f }.Any(lane => System.Math.Abs(side - lane) < 0.3f), "car at " + side);
				(side > 0 ? rightLane : leftLane).Add(Mathf.FloorToInt(side + 0.5f));
			}
			foreach (SideObjectController tree in Object.FindObjectsOfType<SideObjectController>())
			{
				// Trees and other roadside objects must stay between 13.7 and 19.3 right of the
				// centre line.
				Assert.InRange(Lateral(tree.transform.position), 13.7f, 19.3f);
			}
		}

		// Tilted fully left, the car runs clear of both lanes the whole way round.
		Assert.Equal("game_menu", GameScene.screen);
		// The 60 waits of 0.5 seconds make 30 seconds of hard play.
		Assert.InRange(TrackController.distance, 1200, 1201);
		// Offsets are rounded to the nearest whole number before they go into the sets. For
		// example, 2.5, 4, 8 and 9.5 become 3, 4, 8 and 10. The left side must show exactly -8 and
		// -4.
		Assert.True(rightLane.Count >= 3 && leftLane.Count == 2);
		Assert.NotEqual(backStart, back.vertices);
		Assert.NotEqual(frontStart, front.vertices);
		// No car may still carry the name Car_0 at the end of the run.
		Assert.DoesNotContain(Object.FindObjectsOfType<BlockCarController>(), car => car.gameObject.name == "Car_0");
		Assert.InRange(Object.FindObjectsOfType<BlockCarController>().Length, 5, 40);
	}

	private static Mesh Segment(int idx)
	{
		return Object.FindObjectsOfType<MeshFilter>().Single(f => f.sharedMesh.name == "TrackMesh_" + idx).sharedMesh;
	}

	// How far right of the road's centre line a point lies, read off the road's meshes: each quad
	// starts with the right and the left edge of the road.
	private static float Lateral(Vector3 pos)
	{
		// The z of every point is fixed before distances are compared, so the depth of the point
		// does not affect which quad is nearest.
		pos.z = 2;
		float best = float.MaxValue, side = 0;
		foreach (MeshFilter filter in Object.FindObjectsOfType<MeshFilter>())
		{
			Vector3[] v = filter.sharedMesh.vertices;
			// Each quad uses six vertices. Only the first two are read: the right edge and the
			// left edge.
			for (int i = 0; i < v.Length; i += 6)
			{
				Vector3 centre = 0.5f * (v[i] + v[i + 1]);
				if ((pos - centre).magnitude < best)
				{
					best = (pos - centre).magnitude;
					// The offset from the quad's centre is projected onto the edge-to-edge vector
					// divided by 24. A point lying exactly on the right edge gives the squared
					// length of that vector divided by 48.
					side = Vector3.Dot(pos - centre, (v[i] - v[i + 1]) / 24);
				}
			}
		}
		return side;
	}

	[Fact]
	public void CrashEndsTheRunWithScoreBestAndPost()
	{
		GameScene.Build();
		GameScene.Tap("highscore");
		List<string> posted = new List<string>();
		// Records each posted board together with the score in its report, so the test can show
		// that exactly one post was made.
		GPGManager.submitScoreSucceededEvent += (board, report) => posted.Add(board + " " + report["score"]);
		StartRun("normal");
		Crash();
		int score = Mathf.FloorToInt(TrackController.distance);

		// At least one car has been switched to a CarCrash_ sprite.
		Assert.Contains(Object.FindObjectsOfType<BlockCarController>(), car => car.GetComponent<tk2dSprite>().spriteName.StartsWith("CarCrash_"));
		Assert.Equal(new[] { "board_normal " + score }, posted);
		Assert.Equal(score, PlayerPrefs.GetInt("BestScoreNormal", 0));
		// The game-over menu appears between 1.9 and 2.1 seconds after the crash. This is why
		// other tests wait 2.1 seconds.
		GameScene.Wait(1.9f);
		Assert.Equal("none", GameScene.screen);
		GameScene.Wait(0.2f);
		Assert.StartsWith("[gameover_menu] | Restart | Menu | Score: " + score + " | Best: " + score + " | distance", GameScene.Describe());
		// Once the menu is shown, no car is left on the road.
		Assert.Equal(0, GameScene.CountOnRoad<BlockCarController>());
		Assert.False(AudioController.IsPlaying("hum"));
	}

	[Fact]
	public void GameOverMenuRestartsAtTheSameDifficultyOrGoesToTheMenu()
	{
		GameScene.Build();
		StartRun("hard");
		Crash();
		GameScene.Wait(2.1f);
		GameScene.Tap("restart");

		Assert.Equal("game_menu", GameScene.screen);
		// Counts the occurrences of start_game_2 in the log: one from the first run and one from
		// the restart.
		Assert.Equal(2, m_Log.ToString().Split("start_game_2").Length - 1);
		Crash();
		GameScene.Wait(2.1f);
		GameScene.Tap("menu");
		Assert.Equal("main_menu", GameScene.screen);
	}

	[Fact]
	public void PauseStopsTheRunAndMenuCancelsItWithoutPosting()
	{
		GameScene.Build();
		// The first Highscores tap signs in, so a score could be posted here. The handler below
		// fails the test if anything is posted.
		GameScene.Tap("highscore");
		GPGManager.submitScoreSucceededEvent += (board, report) => Assert.Fail("posted " + board);
		StartRun("easy");
		GameScene.Wait(1);
		GameScene.Tap("pause");
		float distance = TrackController.distance;
		GameScene.Wait(1);

		// While the game is paused, the distance does not move.
		Assert.Equal(distance, TrackController.distance);
		Assert.False(AudioController.IsPlaying("hum"));
		GameScene.Tap("sound");
		GameScene.Tap("music");
		Assert.Contains("Sound: off | Music: off", GameScene.Describe());
		Assert.False(AudioController.IsPlaying("music"));
		GameScene.Tap("resume");
		GameScene.Wait(1);
		Assert.InRange(TrackController.distance, distance + 19, distance + 21);
		// The hum stays silent after resuming because sound was switched off on the pause menu.
		Assert.False(AudioController.IsPlaying("hum"));
		// Pressing back during a run pauses the game rather than leaving it.
		GameScene.Back();
		Assert.Equal("pause_menu", GameScene.screen);
		GameScene.Tap("menu");

		Assert.Equal("main_menu", GameScene.screen);
		Assert.False(TrackController.IsActive());
		// Going to the menu posts nothing, but the distance reached, rounded down, is still saved
		// as the easy best score.
		Assert.Equal(Mathf.FloorToInt(TrackController.distance), PlayerPrefs.GetInt("BestScoreEasy", 0));
	}

	[Fact]
	public void SettingsToggleSoundAndMusicAndKeepThem()
	{
		GameScene.Build();
		GameScene.Tap("settings");
		Assert.Equal("[settings_menu] | Sound: on | Music: on | Back | distance 0.0, cars 0, scenery 0", GameScene.Describe());
		GameScene.Tap("sound");
		GameScene.Tap("music");

		Assert.Contains("Sound: off | Music: off", GameScene.Describe());
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOn", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("MusicOn", 1));
		Assert.False(AudioController.IsPlaying("music"));
		GameScene.Tap("music");
		Assert.True(AudioController.IsPlaying("music"));
		GameScene.Tap("back");
		Assert.Equal("main_menu", GameScene.screen);
	}

	[Fact]
	public void CreditsOpenTheStorePage()
	{
		GameScene.Build();
		GameScene.Tap("credits");
		GameScene.Tap("more_games");

		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", m_Log.ToString());
		GameScene.Tap("back");
		Assert.Equal("main_menu", GameScene.screen);
	}

	[Fact]
	public void HighscoresSignInFirstThenShowTheLeaderboards()
	{
		GameScene.Build();
		GameScene.Tap("highscore");

		Assert.True(PlayGameServices.isSignedIn());
		// The first tap only signs in. The leaderboards appear on the second tap.
		Assert.DoesNotContain("leaderboards", m_Log.ToString());
		GameScene.Tap("highscore");
		Assert.Contains("PlayGameServices: leaderboards", m_Log.ToString());
	}

	[Fact]
	public void RemoveAdsIsRefusedUnpaidAndAnOwnedProductGivesThePaidLayout()
	{
		GameScene.Build();
		GameScene.Tap("remove_ads");

		Assert.Contains("refused", m_Log.ToString());
		Assert.True(AdMobAndroid.bannerShown);
		Assert.True(Button("remove_ads").gameObject.activeSelf);
		// Marking the product as owned and restoring purchases hides the banner, and the Remove
		// ads tap now returns false.
		Billing.MarkOwned("removeads");
		StoreController.RestorePurchases();
		Assert.False(AdMobAndroid.bannerShown);
		Assert.False(GameScene.Tap("remove_ads"));

		Host.Reset();
		// After Host.Reset the product is marked owned again before Build, so the menu is built
		// without the button from the start.
		Billing.MarkOwned("removeads");
		GameScene.Build();
		Assert.False(AdMobAndroid.bannerShown);
		Assert.Equal("[main_menu] | Start | Highscores | Settings | Credits | distance 0.0, cars 0, scenery 0", GameScene.Describe());
		// In the paid layout the menu background is 170 high.
		Assert.Equal(170, Object.FindObjectsOfType<tk2dSlicedSprite>().Single(s => s.gameObject.name == "background").dimensions.y);
	}

	[Fact]
	public void BackKeyQuitsGoesBackPausesAndLeaves()
	{
		GameScene.Build();
		// From settings, credits and the difficulty choice, back returns to the main menu.
		foreach (string menu in new[] { "settings", "credits", "start" })
		{
			GameScene.Tap(menu);
			GameScene.Back();
			Assert.Equal("main_menu", GameScene.screen);
		}
		StartRun("easy");
		GameScene.Back();
		Assert.Equal("pause_menu", GameScene.screen);
		GameScene.Back();
		Assert.Equal("main_menu", GameScene.screen);
		StartRun("easy");
		Crash();
		GameScene.Wait(2.1f);
		GameScene.Back();
		Assert.Equal("main_menu", GameScene.screen);

		// Back on the main menu is the only press in this test that requests a quit.
		Assert.False(Application.quitRequested);
		GameScene.Back();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void BestScoresAndSettingsAreRestoredAtTheNextStart()
	{
		// The values are saved before Build, so they are read at start.
		PlayerPrefs.SetInt("BestScoreEasy", 100000);
		PlayerPrefs.SetInt("SoundOn", 0);
		PlayerPrefs.SetInt("MusicOn", 0);
		GameScene.Build();

		Assert.False(AudioController.IsPlaying("music"));
		StartRun("easy");
		Assert.False(AudioController.IsPlaying("hum"));
		Crash();
		GameScene.Wait(2.1f);
		// The easy run scores below 100000, so the stored best is shown and is not overwritten.
		Assert.Contains("Best: 100000", GameScene.Describe());
		Assert.Equal(100000, PlayerPrefs.GetInt("BestScoreEasy", 0));
	}

	[Fact]
	public void LocalizationFollowsTheSystemLanguage()
	{
		System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("ru-RU");
		GameScene.Build();

		Assert.Equal(SystemLanguage.Russian, GameLocalization.language);
		Assert.Equal("Русский", GameLocalization.languageName);
		Assert.StartsWith("[main_menu] | Старт | Рекорды", GameScene.Describe());
		Assert.Equal("Счёт: 7", GameLocalization.GetString("gameover_menu_score", 7));
	}

	[Fact]
	public void ButtonsTintWhileHeldAndClick()
	{
		GameScene.Build();
		ButtonController start = Button("start");
		tk2dSlicedSprite sprite = start.GetComponent<tk2dSlicedSprite>();
		tk2dUIItem item = start.GetComponent<tk2dUIItem>();
		List<Color> seen = new List<Color>();
		item.OnDown += () => seen.Add(sprite.color);
		item.OnRelease += () => seen.Add(sprite.color);
		GameScene.Tap("start");

		// While held, the button shows m_DownColor. On release it returns to white.
		Assert.Equal(new[] { start.m_DownColor, Color.white }, seen);
		Assert.Equal(Color.white, sprite.color);
		Assert.Contains("AudioController: play click", m_Log.ToString());
	}
}
