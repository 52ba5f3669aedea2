// Stand-in for the Play Game Services plug-in (sign-in and leaderboards): no service is reached.
// Silent sign-in leaves the player signed out, authenticate signs in, and the scores are kept here.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
	private static bool s_SignedIn;
	private static Dictionary<string, long> s_Scores = new Dictionary<string, long>();

	public static void attemptSilentAuthentication()
	{
		Debug.Log("PlayGameServices: silent sign-in, signed out");
	}

	public static bool isSignedIn()
	{
		return s_SignedIn;
	}

	public static void authenticate()
	{
		s_SignedIn = true;
		Debug.Log("PlayGameServices: signed in");
	}

	public static void showLeaderboards()
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, long> score in s_Scores)
		{
			lines.Add(score.Key + " " + score.Value);
		}
		Debug.Log("PlayGameServices: leaderboards: " + string.Join(", ", lines));
	}

	// A board keeps the best score submitted to it.
	public static void submitScore(string leaderboardId, long score)
	{
		long best;
		s_Scores.TryGetValue(leaderboardId, out best);
		s_Scores[leaderboardId] = Math.Max(best, score);
		Debug.Log("PlayGameServices: score " + score + " on " + leaderboardId);
		Dictionary<string, object> report = new Dictionary<string, object>();
		report["score"] = score;
		GPGManager.submitScoreSucceededEvent?.Invoke(leaderboardId, report);
	}

	internal static void Reset()
	{
		s_SignedIn = false;
		s_Scores.Clear();
		GPGManager.authenticationFailedEvent = null;
		GPGManager.submitScoreFailedEvent = null;
		GPGManager.submitScoreSucceededEvent = null;
	}
}

public static class GPGManager
{
	public static Action<string> authenticationFailedEvent;
	public static Action<string, string> submitScoreFailedEvent;
	public static Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
}
