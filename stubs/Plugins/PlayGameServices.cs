// Stand-in for the Play Game Services sign-in plug-in: authenticate never signs in, so the player
// is never signed in; the other calls print what they were asked.
using UnityEngine;

public static class PlayGameServices {

	public static void enableDebugLog(bool enable) {
	}

	public static void init(string clientId, bool requestAppState, bool fetchMetadata, bool pauseWhileShowing) {
		Debug.Log("PlayGameServices: init asked");
	}

	public static bool isSignedIn() {
		return false;
	}

	public static void authenticate() {
		Debug.Log("PlayGameServices: sign-in asked, not signed in");
	}

	public static void signOut() {
		Debug.Log("PlayGameServices: sign-out asked");
	}

	public static void showAchievements() {
		Debug.Log("PlayGameServices: show achievements asked");
	}

	public static void showLeaderboards() {
		Debug.Log("PlayGameServices: show leaderboards asked");
	}

	public static void submitScore(string leaderboardId, long score) {
		Debug.Log("PlayGameServices: submit score " + score + " to " + leaderboardId);
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) {
		Debug.Log("PlayGameServices: unlock achievement " + achievementId);
	}
}
