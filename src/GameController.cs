/*
 * Runs the game's lifecycle. NewGame resets state and starts the track and player. GameOver scores
 * the run and, after a two-second delay counted in Update, calls _EndGame; CancelGame scores the
 * run and ends it at once. Best scores are kept per difficulty in a three-slot array that is
 * loaded from PlayerPrefs in Start and written back whenever a run beats its slot.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	private static GameController s_Instance;

	private bool m_GameOver;
	private float m_GameOverTimer;
	
	private int m_Difficulty;
	private int m_Score;
	/// <summary>
	/// One best score per difficulty: 0 is easy, 1 is normal, 2 is hard. Any difficulty outside
	/// 0..2 makes the indexing throw.
	/// </summary>
	private int[] m_BestScores = new int[3];
	
	public static int score{
		get{
			return s_Instance.m_Score;
		}
	}
	
	public static int bestScore{
		get{
			return s_Instance.m_BestScores[s_Instance.m_Difficulty];
		}
	}

	void Awake(){
		s_Instance = this;
		
		Application.targetFrameRate = 60;
	}
	
	public static void NewGame(int difficulty){
		s_Instance._NewGame(difficulty);
	}

	public void _NewGame(int difficulty){
		Apsalar.SendEvent(string.Format("start_game_{0}", difficulty));
		
		m_Difficulty = difficulty;
		m_GameOver = false;
				
		TrackController.NewGame(difficulty);
		PlayerController.NewGame(difficulty);

		SoundController.StartHumming();
	}
	
	public static void RestartGame(){
		s_Instance._NewGame(s_Instance.m_Difficulty);
	}
	
	public static void GameOver(){
		s_Instance._GameOver();
	}
	
	public void _GameOver(){
		// While the delay runs, m_GameOver turns repeated calls into no-ops, so the score is taken
		// and posted once per run.
		if(!m_GameOver){
			PlayerController.GameOver();
			GUIController.GameOver();
			
			// The score is the floored track distance, so 57.8 gives 57. PlayerPrefs is written
			// only when the run sets a new best.
			m_Score = Mathf.FloorToInt(TrackController.distance);
			if(m_BestScores[m_Difficulty] < m_Score){
				m_BestScores[m_Difficulty] = m_Score;
				StoreData();
			}
			
			GameServiceController.PostHighScore(m_Difficulty, m_Score);
			
			m_GameOver = true;
			// Seconds before Update calls _EndGame, which shows the game-over menu.
			m_GameOverTimer = 2.0f;
		}
	}
	
	public static void CancelGame(){
		s_Instance._CancelGame();
	}
	
	public void _CancelGame(){
		PlayerController.GameOver();
		GUIController.GameOver();
		
		m_Score = Mathf.FloorToInt(TrackController.distance);
		if(m_BestScores[m_Difficulty] < m_Score){
			m_BestScores[m_Difficulty] = m_Score;
			StoreData();
		}
				
		_EndGame();
	}
	
	public static void PauseGame(){
		s_Instance._PauseGame();
	}
	
	public void _PauseGame(){
		PlayerController.PauseGame();
		
		SoundController.StopHumming();
	}
	
	public static void ResumeGame(){
		s_Instance._ResumeGame();
	}
	
	public void _ResumeGame(){
		PlayerController.ResumeGame();
		
		SoundController.StartHumming();
	}
	
	public static void EndGame(){
		s_Instance._EndGame();
	}

	public void _EndGame(){
		TrackController.EndGame();
		PlayerController.EndGame();
		GUIController.EndGame();

		SoundController.StopHumming();
	}
	
	void Update(){
		if(m_GameOver){
			m_GameOverTimer -= Time.deltaTime;
			if(m_GameOverTimer <= 0.0f){
				_EndGame();
				
				m_GameOver = false;
			}
		}
	}
	
	void Start(){
		RestoreData();
	}
	
	void RestoreData(){
		m_BestScores[0] = PlayerPrefs.GetInt("BestScoreEasy", 0);
		m_BestScores[1] = PlayerPrefs.GetInt("BestScoreNormal", 0);
		m_BestScores[2] = PlayerPrefs.GetInt("BestScoreHard", 0);
	}
	
	void StoreData(){
		PlayerPrefs.SetInt("BestScoreEasy", m_BestScores[0]);
		PlayerPrefs.SetInt("BestScoreNormal", m_BestScores[1]);
		PlayerPrefs.SetInt("BestScoreHard", m_BestScores[2]);
	}
}
