// Stand-in for the AdMob ads plug-in: calls are accepted, no ad is loaded or shown.
using UnityEngine;

public class AdmobAd {

	static AdmobAd instance;

	public static AdmobAd Instance() {
		if (instance == null) instance = new AdmobAd();
		return instance;
	}

	public void Init(string adUnitId) {
	}

	public void LoadInterstitialAd() {
	}
}
