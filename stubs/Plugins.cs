// Stand-ins for the outside services the game talks to. Social is the Google Play Games sign-in and
// leaderboard service's: it keeps the scores and achievements reported and prints them. UniRate (the rating
// plug-in) and adPlugin (the ad services) keep their objects across scenes, as the plug-ins do, and print
// what they are asked to show. None of them reaches a server.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine {
public static class Social {
	public static readonly List<string> reported = new List<string>();

	static void Report (string line, Action<bool> callback) {
		reported.Add(line);
		Engine.Log(line);
		callback?.Invoke(true);
	}

	public static void ReportScore (long score, string board, Action<bool> callback) => Report("score " + board + " " + score, callback);
	public static void ReportProgress (string achievementID, double progress, Action<bool> callback) => Report("achievement " + achievementID + " " + progress, callback);
	public static void ShowAchievementsUI () => Engine.Log("show achievements");
	public static void ShowLeaderboardUI () => Engine.Log("show leaderboard");
}
}

public class UniRate : MonoBehaviour {
	public void Awake () { DontDestroyOnLoad(gameObject); }
	public void PromptIfNetworkAvailable () { Engine.Log("rate prompt"); }
}

public class adPlugin : MonoBehaviour {
	public void Awake () { DontDestroyOnLoad(gameObject); }
	public void showAd () { Engine.Log("ad " + name + " shown"); }
	public void startAd () { Engine.Log("ad " + name + " started"); }
}
