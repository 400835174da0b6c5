using UnityEngine;
using smash;

/// <summary>
/// The Google Play Games object of a mode ("GooglePlay Smash" or "GooglePlay Polit"): it posts scores to its
/// leaderboard, unlocks achievements and shows both. It lasts from the start-up scene on.
/// </summary>
public class googlePlayScript : MonoBehaviour {
	
	public string leaderboard = GPGSids.leaderboard_best_distances;

	public void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	public void postScore (float score) {
		Social.ReportScore((long)score, leaderboard, (bool success) => {});
	}

	public void unlockAch (string id) {
		Social.ReportProgress(id, 100.0, (bool success) => {});
		
		// runAch counts the achievements unlocked on this device for the first time.
		if(PlayerPrefs.GetInt(id) == 0) {
			PlayerPrefs.SetInt(id, 1);
			PlayerPrefs.SetInt("runAch", PlayerPrefs.GetInt("runAch") + 1);
		}
	}

	public void showAch () {
		Social.ShowAchievementsUI();
	}

	public void showHS () {
		Social.ShowLeaderboardUI();
	}
}
