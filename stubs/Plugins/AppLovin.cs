// Stand-in for the AppLovin interstitial ads plug-in: no ad is shown. Its events go by name, as
// onAppLovinEventReceived(string), to the listener object named in SetUnityAdListener.
using UnityEngine;

public static class AppLovin {

	static string listenerName;

	public static void InitializeSdk() {
	}

	public static void SetUnityAdListener(string objectName) {
		listenerName = objectName;
	}

	public static void ShowInterstitial() {
		Debug.Log("AppLovin: show interstitial");
		Send("DISPLAYEDINTER");
		Send("HIDDENINTER");
	}

	public static void PreloadInterstitial() {
		Debug.Log("AppLovin: preload interstitial");
		Send("LOADEDINTER");
	}

	static void Send(string ev) {
		if (listenerName == null) return;
		GameObject listener = GameObject.Find(listenerName);
		if (listener != null) listener.SendMessage("onAppLovinEventReceived", ev);
	}
}
