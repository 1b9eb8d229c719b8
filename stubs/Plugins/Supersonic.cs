// Stand-in for the Supersonic rewarded video plug-in: init calls are accepted and no video is
// ever available.
using UnityEngine;

public static class Supersonic {

	public static void init() {
	}

	public static void initRewardedVideo(string appKey, string userId) {
	}

	public static void showRewardedVideo() {
		Debug.Log("Supersonic: no rewarded video is available");
	}
}
