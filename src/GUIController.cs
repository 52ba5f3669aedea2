/*
 * Acts as the single menu router for the UI. ScreenController, ButtonController and TextController
 * objects call its static entry points, which forward to the instance registered in Awake. Each
 * call is dispatched first on the screen name, then on the control name. One menu GameObject at a
 * time is tracked in m_CurrentMenu and switched only through GoToMenu, and menu moves are paired
 * with GameController calls that start, pause, resume or cancel play. Toggle buttons flip the
 * sound and music settings and mirror the new value into their label's text index.
 */
using UnityEngine;

public class GUIController : MonoBehaviour {
	public GameObject m_MainMenu;
	public GameObject m_GameMenu;
	public GameObject m_CreditsMenu;
	public GameObject m_SettingsMenu;
	public GameObject m_DificultyMenu;
	public GameObject m_PauseMenu;
	public GameObject m_GameOverMenu;
	
	/// <summary>
	/// Set in Awake. Every static entry point dereferences it, so calling any of them before this
	/// object's Awake has run throws a NullReferenceException.
	/// </summary>
	private static GUIController s_Instance;
	
	/// <summary>
	/// The menu currently shown, or null when no menu is active, as after GameOver.
	/// </summary>
	private GameObject m_CurrentMenu;
	
	void Awake(){
		s_Instance = this;
	}
	
	void Start(){
		// Begins on the main menu. Any other menu left active in the scene is not hidden here,
		// because m_CurrentMenu is still null at this point.
		GoToMenu(m_MainMenu);
	}
	
	public static void GameOver(){
		s_Instance._GameOver();
	}
	
	/// <summary>
	/// Hides the current menu and shows none, so play has no overlay until EndGame brings up the
	/// game-over menu.
	/// </summary>
	private void _GameOver(){
		GoToMenu(null);
	}
	
	public static void EndGame(){
		s_Instance._EndGame();
	}

	private void _EndGame(){
		GoToMenu(m_GameOverMenu);
	}
	
	/// <summary>
	/// Deactivates the previous menu before activating the new one, and passing null just hides the
	/// current one. Passing the menu that is already current deactivates and then reactivates it,
	/// which re-runs its components' OnDisable and OnEnable.
	/// </summary>
	private void GoToMenu(GameObject newmenu){
		if(m_CurrentMenu != null){
			m_CurrentMenu.SetActive(false);
		}
		
		m_CurrentMenu = newmenu;
		
		if(m_CurrentMenu != null){
			m_CurrentMenu.SetActive(true);
		}
	}
	
	
	public static void ScreenKeyEvent(ScreenController sc, string ctrl){
		s_Instance._ScreenKeyEvent(sc, ctrl);
	}
	
	/// <summary>
	/// Screen names that match no case are ignored, as are unknown control names in each handler
	/// below.
	/// </summary>
	private void _ScreenKeyEvent(ScreenController sc, string ctrl){
		switch(sc.m_ScreenName){
		case "main_menu":
			MainMenuKeyEvent(sc, ctrl);
			break;
		case "game_menu":
			GameMenuKeyEvent(sc, ctrl);
			break;
		case "credits_menu":
			CreditsMenuKeyEvent(sc, ctrl);
			break;
		case "settings_menu":
			SettingsMenuKeyEvent(sc, ctrl);
			break;
		case "difficulty_menu":
			DificultyMenuKeyEvent(sc, ctrl);
			break;
		case "pause_menu":
			PauseMenuKeyEvent(sc, ctrl);
			break;
		case "gameover_menu":
			GameOverMenuKeyEvent(sc, ctrl);
			break;
		}
	}

	private void MainMenuKeyEvent(ScreenController sc, string ctrl){
		switch(ctrl){
		case "quit":
			Application.Quit();
			break;
		}
	}

	private void GameMenuKeyEvent(ScreenController sc, string ctrl){
		switch(ctrl){
		case "pause":
			GoToMenu(m_PauseMenu);
			GameController.PauseGame();
			break;
		}
	}

	private void CreditsMenuKeyEvent(ScreenController sc, string ctrl){
		switch(ctrl){
		case "back":
			GoToMenu(m_MainMenu);
			break;
		}
	}

	private void SettingsMenuKeyEvent(ScreenController sc, string ctrl){
		switch(ctrl){
		case "back":
			GoToMenu(m_MainMenu);
			break;
		}
	}

	private void DificultyMenuKeyEvent(ScreenController sc, string ctrl){
		switch(ctrl){
		case "back":
			GoToMenu(m_MainMenu);
			break;
		}
	}

	private void PauseMenuKeyEvent(ScreenController sc, string ctrl){
		switch(ctrl){
		case "menu":
			// CancelGame ends the game through GameController._EndGame, which calls
			// GUIController.EndGame and shows the game-over menu. The GoToMenu call after it
			// replaces that with the main menu, so these two lines must stay in this order.
			GameController.CancelGame();
			GoToMenu(m_MainMenu);
			break;
		}
	}

	private void GameOverMenuKeyEvent(ScreenController sc, string ctrl){
		switch(ctrl){
		case "menu":
			GoToMenu(m_MainMenu);
			break;
		}
	}


	public static void ButtonClick(ButtonController bc){
		s_Instance._ButtonClick(bc);
	}

	/// <summary>
	/// Dispatches on the button's screen name the same way _ScreenKeyEvent does; each handler then
	/// switches on m_CtrlName.
	/// </summary>
	private void _ButtonClick(ButtonController bc){
		switch(bc.m_ScreenName){
		case "main_menu":
			MainMenuButtonClick(bc);
			break;
		case "game_menu":
			GameMenuButtonClick(bc);
			break;
		case "credits_menu":
			CreditsMenuButtonClick(bc);
			break;
		case "settings_menu":
			SettingsMenuButtonClick(bc);
			break;
		case "difficulty_menu":
			DificultyMenuButtonClick(bc);
			break;
		case "pause_menu":
			PauseMenuButtonClick(bc);
			break;
		case "gameover_menu":
			GameOverMenuButtonClick(bc);
			break;
		}
	}

	private void MainMenuButtonClick(ButtonController bc){
		switch(bc.m_CtrlName){
		case "start":
			GoToMenu(m_DificultyMenu);
			break;
		case "highscore":
			// Only opens the leaderboard UI. No menu change happens, so the main menu stays shown.
			GameServiceController.ShowHighscores();
			break;
		case "settings":
			GoToMenu(m_SettingsMenu);
			break;
		case "credits":
			GoToMenu(m_CreditsMenu);
			break;
		case "remove_ads":
			StoreController.Purchase("removeads");
			break;
		}
	}

	private void GameMenuButtonClick(ButtonController bc){
		switch(bc.m_CtrlName){
		case "pause":
			GoToMenu(m_PauseMenu);
			GameController.PauseGame();
			break;
		}
	}

	private void CreditsMenuButtonClick(ButtonController bc){
		switch(bc.m_CtrlName){
		case "more_games":
			ShowMoreGames();
			break;
		case "back":
			GoToMenu(m_MainMenu);
			break;
		}
	}

	private void SettingsMenuButtonClick(ButtonController bc){
		switch(bc.m_CtrlName){
		case "restore_purchases":
			StoreController.RestorePurchases();
			break;
		case "sound":
			// Flips the setting and sets the label index to 1 when on and 0 when off.
			// GetSettingsMenuControlText uses the same mapping, so the label stays in step with
			// the stored value.
			SoundController.SoundOn = !SoundController.SoundOn;
			bc.m_TextController.textIndex = SoundController.SoundOn ? 1 : 0;
			break;
		case "music":
			MusicController.MusicOn = !MusicController.MusicOn;
			bc.m_TextController.textIndex = MusicController.MusicOn ? 1 : 0;
			break;
		case "back":
			GoToMenu(m_MainMenu);
			break;
		}
	}

	private void DificultyMenuButtonClick(ButtonController bc){
		switch(bc.m_CtrlName){
		case "easy":
			// Difficulty values 0, 1 and 2 index GameController's three best-score slots and the
			// leaderboard arrays, so any new level here needs a slot in both.
			GoToMenu(m_GameMenu);
			GameController.NewGame(0);
			break;
		case "normal":
			GoToMenu(m_GameMenu);
			GameController.NewGame(1);
			break;
		case "hard":
			GoToMenu(m_GameMenu);
			GameController.NewGame(2);
			break;
		case "back":
			GoToMenu(m_MainMenu);
			break;
		}
	}

	private void PauseMenuButtonClick(ButtonController bc){
		switch(bc.m_CtrlName){
		case "sound":
			SoundController.SoundOn = !SoundController.SoundOn;
			bc.m_TextController.textIndex = SoundController.SoundOn ? 1 : 0;
			break;
		case "music":
			MusicController.MusicOn = !MusicController.MusicOn;
			bc.m_TextController.textIndex = MusicController.MusicOn ? 1 : 0;
			break;
		case "menu":
			// Same cancel-then-main-menu order as the pause menu key handler: this GoToMenu
			// overrides the game-over menu that CancelGame shows.
			GameController.CancelGame();
			GoToMenu(m_MainMenu);
			break;
		case "resume":
			// ResumeGame restarts the humming sound that PauseGame stopped.
			GoToMenu(m_GameMenu);
			GameController.ResumeGame();
			break;
		}
	}

	private void GameOverMenuButtonClick(ButtonController bc){
		switch(bc.m_CtrlName){
		case "restart":
			// RestartGame reuses the difficulty of the game that just ended.
			GoToMenu(m_GameMenu);
			GameController.RestartGame();
			break;
		case "menu":
			GoToMenu(m_MainMenu);
			break;
		}
	}

	private void ShowMoreGames(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}
	
	
	public static void GetControlText(TextController tc){
		s_Instance._GetControlText(tc);
	}
	
	/// <summary>
	/// Called to fill a TextController's text or index. Screens other than these four leave the
	/// controller unchanged.
	/// </summary>
	public void _GetControlText(TextController tc){
		switch(tc.m_ScreenName){
			case "settings_menu":
				GetSettingsMenuControlText(tc);
				break;
			case "pause_menu":
				GetPauseMenuControlText(tc);
				break;
			case "game_menu":
				GetGameMenuControlText(tc);
				break;
			case "gameover_menu":
				GetGameOverMenuControlText(tc);
				break;
		}
	}

	public void GetSettingsMenuControlText(TextController tc){
		switch(tc.m_CtrlName){
		case "sound":
			tc.textIndex = SoundController.SoundOn ? 1 : 0;
			break;
		case "music":
			tc.textIndex = MusicController.MusicOn ? 1 : 0;
			break;
		}
	}

	public void GetPauseMenuControlText(TextController tc){
		switch(tc.m_CtrlName){
		case "sound":
			tc.textIndex = SoundController.SoundOn ? 1 : 0;
			break;
		case "music":
			tc.textIndex = MusicController.MusicOn ? 1 : 0;
			break;
		}
	}

	public void GetGameMenuControlText(TextController tc){
		switch(tc.m_CtrlName){
		case "distance":
			// The distance is floored to a whole number, so 123.9 shows as 123. This is the same
			// rounding GameController uses for the final score, so the last value shown matches
			// the score.
			tc.text = string.Format("{0}", Mathf.FloorToInt(TrackController.distance));
			break;
		}
	}

	public void GetGameOverMenuControlText(TextController tc){
		switch(tc.m_CtrlName){
		case "best_score":
			// Reads the best score for the difficulty last played, through
			// GameController.bestScore.
			tc.text = GameLocalization.GetString("gameover_menu_bestscore", GameController.bestScore);
			break;
		case "score":
			tc.text = GameLocalization.GetString("gameover_menu_score", GameController.score);
			break;
		}
	}
}
