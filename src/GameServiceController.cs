/*
 * Wraps Google Play Games leaderboards behind two static calls that forward to the instance
 * registered in Awake. Start attempts a silent sign-in. OnEnable and OnDisable add and remove the
 * failure and success handlers, which only log.
 */
using UnityEngine;

public class GameServiceController : MonoBehaviour {
	/// <summary>
	/// Leaderboard IDs indexed by difficulty 0..2. Only the Android array is used.
	/// </summary>
	public string[] m_iOSLeaderboards;
	public string[] m_AndroidLeaderboards;
	
	private static GameServiceController s_Instance;
	
	void Awake(){
		s_Instance = this;
	}
	
	public static void ShowHighscores(){
		s_Instance._ShowHighscores();
	}
	
	public static void PostHighScore(int difficulty, int score){
		s_Instance._PostHighScore(difficulty, score);
	}
	
	void Start ()
	{
		PlayGameServices.attemptSilentAuthentication ();
	}
	
	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps the static events from calling
		// into a disabled or destroyed instance.
		GPGManager.authenticationFailedEvent += AndroidAuthenticationFailedEvent;
		GPGManager.submitScoreFailedEvent += AndroidSubmitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent += AndroidSubmitScoreSucceededEvent;
	}
	
	void OnDisable()
	{
		GPGManager.authenticationFailedEvent -= AndroidAuthenticationFailedEvent;
		GPGManager.submitScoreFailedEvent -= AndroidSubmitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent -= AndroidSubmitScoreSucceededEvent;
	}
	
	void AndroidAuthenticationFailedEvent( string error )
	{
		Debug.Log( "AuthenticationFailedEvent " + error );
	}
	
	void AndroidSubmitScoreFailedEvent( string leaderboardId, string error )
	{
		Debug.Log( "SubmitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
	}
	
	void AndroidSubmitScoreSucceededEvent( string leaderboardId, System.Collections.Generic.Dictionary<string,object> scoreReport )
	{
		Debug.Log( "SubmitScoreSucceededEvent" );
	}
	
	/// <summary>
	/// When the player is not signed in, this starts sign-in instead and does not show the
	/// leaderboards itself.
	/// </summary>
	void _ShowHighscores(){
		if(PlayGameServices.isSignedIn()){
			PlayGameServices.showLeaderboards ();
		}else{
			PlayGameServices.authenticate ();
		}
	}
	
	/// <summary>
	/// Scores from players who are not signed in are dropped, not queued. Difficulty indexes
	/// m_AndroidLeaderboards, so that array needs one entry per difficulty.
	/// </summary>
	void _PostHighScore(int difficulty, int score){
		if(PlayGameServices.isSignedIn()){
			PlayGameServices.submitScore(m_AndroidLeaderboards[difficulty], score);
		}
	}
}
