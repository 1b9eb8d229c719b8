/*
 * Persists across scenes and reacts to AppLovin interstitial event strings. Hiding an ad preloads
 * the next one, and a failed load switches to AdMob with saves.AdmobAdCode unless the DisableAds
 * preference is 1.
 */
using UnityEngine;
using System;

public class AppLovinAdsListener : MonoBehaviour
{

	public Save_score saves;

	void Start(){

		DontDestroyOnLoad (transform.gameObject);

		AppLovin.SetUnityAdListener("AppLovinAddListener");



	}

	private void onAppLovinEventReceived(string ev) {




		if(ev.Contains("DISPLAYEDINTER"))
		{ 

			


		}
		else if(ev.Contains("HIDDENINTER"))
		{


			AppLovin.PreloadInterstitial();


		}




		else if(ev.Contains("LOADEDINTER"))
		{

			
		}
		
		else if(String.Equals(ev, "LOADINTERFAILED"))
		{


			if (PlayerPrefs.GetInt ("DisableAds") != 1) {
			
				AdmobAd.Instance ().Init (saves.AdmobAdCode);
				AdmobAd.Instance().LoadInterstitialAd();
			}
			
		}
		
		
	}



}
