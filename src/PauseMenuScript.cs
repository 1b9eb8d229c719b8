/*
 * Routes clicks for the pause, mission-finish, mission-info and shop menus. While the component is
 * enabled, each left mouse click casts a ray from the camera named "UICamera", and the code acts
 * on the name of the transform the ray hits. Start disables the component and hides three menus,
 * so another script must enable it before clicks are handled. The resume and shop buttons disable
 * it again. Scene changes store a "LoadSceneNumber" in PlayerPrefs and then call OpenClose(2) on
 * the LoadingScreen component.
 */
using UnityEngine;
using System.Collections;

public class PauseMenuScript : MonoBehaviour
{
	public Save_score saves;

	/// <summary>
	/// Copied from MainCarScript.TempCar by every resume button, but only when the player is not on
	/// foot.
	/// </summary>
	private GameObject TempCar;

	public GameObject PauseMenu;

	public GameObject MissionFinishMenu;
	public GameObject MissionInfoMenu;
	public GameObject SettingsMenu;
	public GameObject ShopMenu;

	/// <summary>
	/// Confirmation panel for the level skip. AYS_Yes does nothing unless SkipButtonPressed is
	/// true. NotOwned decides whether that click skips the level or starts a purchase. AYS_No
	/// clears both flags.
	/// </summary>
	public GameObject AYS;
	bool SkipButtonPressed;
	bool NotOwned;

	/// <summary>
	/// Settings toggles whose UITexture alpha SetSettingsButtons sets for HighQualityCars (S1),
	/// MuteSound (S2) and MuteMusic (S3).
	/// </summary>
	public GameObject S1;
	public GameObject S2;
	public GameObject S3;
	
	private Camera MyCam;
	
	// Use this for initialization
	void Start () 
	{
		// With the component disabled, Update does not run, so no clicks are routed until
		// something sets enabled to true.
		enabled = false;
		PauseMenu.SetActive(false);
		MissionFinishMenu.SetActive(false);
		MissionInfoMenu.SetActive(false);
	}
		
	private void Update()
	{
		// Written on every enabled frame. The resume buttons write 0 and then disable the
		// component in the same frame, so that 0 stays in place until the menu is enabled again.
		PlayerPrefs.SetInt("PopOpen", 1);
		// The camera is looked up once and then cached for later clicks.
		if(MyCam == null)
		{
			MyCam = GameObject.Find("UICamera").camera;
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit Hit;
			Ray ray = MyCam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out Hit))
			{
				// The checks below are separate ifs rather than else-ifs. Each one compares the
				// hit name, so a single click matches at most one button.
				if(Hit.transform.name == "Quit_Btn" || Hit.transform.name == "Quit_btn")
				{
					Application.Quit();
				}
				
				// Same as Resume_btn_MF, but afterwards it also opens the buy-ads-away menu unless
				// the "DisableAds" preference is 1.
				if(Hit.transform.name == "Resume_btn_MFfin")
				{
					saves.Pause = false;
					PlayerPrefs.SetInt("PopOpen", 0);
					MissionFinishMenu.SetActive(false);
					MissionInfoMenu.SetActive(false);
					enabled = false;
					
					if(!GameObject.Find("Car").GetComponent<MainCarScript>().OnFoot)
					{
						TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
					}
					
					if(PlayerPrefs.GetInt("DisableAds") != 1)
					{
						GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuyAdsAwayMenu.GetComponent<BuyAdsAwayMenu>().OpenMenu();
					}
				}
				
				
				if(Hit.transform.name == "Resume_btn_MF")
				{
					saves.Pause = false;
					PlayerPrefs.SetInt("PopOpen", 0);
					MissionFinishMenu.SetActive(false);
					MissionInfoMenu.SetActive(false);
					enabled = false;
					
					if(!GameObject.Find("Car").GetComponent<MainCarScript>().OnFoot)
					{
						TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
					}
				}
				
				
					
				if(Hit.transform.name == "Resume_btn")
				{
					saves.Pause = false;
					PlayerPrefs.SetInt("PopOpen", 0);
					PauseMenu.SetActive(false);
					enabled = false;
					
					if(!GameObject.Find("Car").GetComponent<MainCarScript>().OnFoot)
					{
						TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
					}
				}
				
				// Hides all three menus, shows the shop and enables ShopScript. This component is
				// disabled so the shop's clicks are not routed through here as well.
				if(Hit.transform.name == "OpenShop_btn")
				{
					MissionFinishMenu.SetActive(false);
					MissionInfoMenu.SetActive(false);
					PauseMenu.SetActive(false);
					
					ShopMenu.SetActive(true);
					GameObject.Find("UI Root").GetComponent<ShopScript>().enabled = true;
					enabled = false;
				}
				
				if(Hit.transform.name == "LoseCops_Btn")
				{
					// One "IAP_LoseCops" charge is spent only when a charge exists and the alarm
					// is active. With zero charges, or with no alarm, the click does nothing.
					if(PlayerPrefs.GetInt("IAP_LoseCops") > 0)
					{
						if(GameObject.Find("Car").GetComponent<MainCarScript>().AlarmActive)
						{
							GameObject.Find("Car").GetComponent<MainCarScript>().AlarmActive = false;
							PlayerPrefs.SetInt("IAP_LoseCops", PlayerPrefs.GetInt("IAP_LoseCops") - 1);
							
							
							//HALT SCORECOUNTER
							GameObject.Find("ScoreCounterScript").GetComponent<score_counter>().AmmountOfSecondsForCountDown = 300;
							// The countdown is reset to 300 and then score_counter is disabled, so
							// the countdown does not keep running.
							GameObject.Find("ScoreCounterScript").GetComponent<score_counter>().enabled = false;
						}
					}
				}
				
				if(Hit.transform.name == "AYS_Yes" && SkipButtonPressed)
				{
					if(!NotOwned)
					{
						SkipButtonPressed = false;
						AYS.SetActive(false);
						
						// The skip is counted and achievements are checked before SkipLevel runs.
						saves.TotalUsedLevelSkip++;
						
						GameObject GoogleGamesManager = GameObject.Find("GoogleGamesManager");
						GoogleGamesManager.GetComponent<GoogleScript>().CheckAchievements();
						
						GetComponent<level_complete>().SkipLevel();
					}
					else
					{
						// NotOwned is cleared while SkipButtonPressed stays true, so a later
						// AYS_Yes click takes the skip branch.
						NotOwned = false;
						GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(GetComponent<HUD_CameraScript>().BuySound);
						Unibiller.initiatePurchase("pack_8", "");
					}
				}
				
				if(Hit.transform.name == "AYS_No")
				{
					AYS.SetActive(false);
					SkipButtonPressed = false;
					NotOwned = false;
				}
				
				if(Hit.transform.name == "select_btn")
				{
					// The select, customize and replay buttons differ only in the number they
					// store. Replay also saves the current scene name as "PreviousScene".
					PlayerPrefs.SetInt("LoadSceneNumber", 2);
					GameObject LoadingScreen = GameObject.Find("NGUI_LoadingUP");
					LoadingScreen.GetComponent<LoadingScreen>().OpenClose(2);
				}
				
				if(Hit.transform.name == "more_btn")
				{
					saves.more_games_fun();
				}
				
				if(Hit.transform.name == "customize_btn")
				{
					PlayerPrefs.SetInt("LoadSceneNumber", 1);
					GameObject LoadingScreen = GameObject.Find("NGUI_LoadingUP");
					LoadingScreen.GetComponent<LoadingScreen>().OpenClose(2);
				}
				
				if(Hit.transform.name == "replay_btn")
				{
					PlayerPrefs.SetString("PreviousScene", Application.loadedLevelName);

					PlayerPrefs.SetInt("LoadSceneNumber", 4);
					GameObject LoadingScreen = GameObject.Find("NGUI_LoadingUP");
					LoadingScreen.GetComponent<LoadingScreen>().OpenClose(2);
				}
			}
		}
	}
	
	/// <summary>
	/// num selects which toggle to update: 1 for S1, 2 for S2, 3 for S3. The alpha becomes 1 when
	/// the matching preference is 1 and 0 when it is 0. For any other stored value the texture is
	/// left unchanged. Example: if MuteSound is 1 and num is 2, S2 gets alpha 1, and S1 and S3 are
	/// untouched.
	/// </summary>
	private void SetSettingsButtons(int num)
	{
		Color tempColor;
		switch(PlayerPrefs.GetInt("HighQualityCars"))
		{
			case 1:
				if(num == 1) //HighQuality
				{
					tempColor = S1.GetComponent<UITexture>().color;
					tempColor.a = 1;
					S1.GetComponent<UITexture>().color = tempColor;
				}
				break;
			case 0:
				if(num == 1) //HighQuality
				{
					tempColor = S1.GetComponent<UITexture>().color;
					tempColor.a = 0;
					S1.GetComponent<UITexture>().color = tempColor;
				}
				break;
		}
		
		switch(PlayerPrefs.GetInt("MuteSound"))
		{
			case 1:
				if(num == 2) //MuteSound
				{
					tempColor = S2.GetComponent<UITexture>().color;
					tempColor.a = 1;
					S2.GetComponent<UITexture>().color = tempColor;
				}
				break;
			case 0:
				if(num == 2) //MuteSound
				{
					tempColor = S2.GetComponent<UITexture>().color;
					tempColor.a = 0;
					S2.GetComponent<UITexture>().color = tempColor;
				}
				break;
		}
		
		switch(PlayerPrefs.GetInt("MuteMusic"))
		{
			case 1:
				if(num == 3) //MuteMusic
				{
					tempColor = S3.GetComponent<UITexture>().color;
					tempColor.a = 1;
					S3.GetComponent<UITexture>().color = tempColor;
				}
				break;
			case 0:
				if(num == 3) //MuteMusic
				{
					tempColor = S3.GetComponent<UITexture>().color;
					tempColor.a = 0;
					S3.GetComponent<UITexture>().color = tempColor;
				}
				break;
		}
	}
	
	/// <summary>
	/// Coroutine that loads a scene additively, waits until the AsyncOperation finishes, and then
	/// logs.
	/// </summary>
	private IEnumerator LoadingLevel(string Name)
	{
	    AsyncOperation async = Application.LoadLevelAdditiveAsync(Name);
	    yield return async;
	    Debug.Log("Loading complete");
	}
}
