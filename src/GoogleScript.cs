/*
 * Links the game's saved progress to the PlayGameServices plugin for sign-in, leaderboard scores
 * and achievements. Awake keeps one persistent manager object and starts the plugin. Start copies
 * the inspector codes into the numbered LB_ and ACH_ fields. Update turns request flags and clicks
 * on named UI colliders into plugin calls. SendScoresNow and UnlockAchievementNow find those
 * numbered fields by reflection, so the IDs used in CheckAchievements must match the order in
 * SetAllCodes. Every plugin call is gated on UseGoogleServices, which is read from the
 * MENU_SETTINGS object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoogleScript : MonoBehaviour {

	public Save_score saves;
	
	public MenuSettings MS;
	
	private GameObject TempCar;
	
	/// <summary>
	/// SendScoresNow reads these by reflection as "LB_"+PlayArea, so the names must keep exactly
	/// this pattern. SetAllCodes fills only LB_1 to LB_4, and the rest stay empty strings.
	/// </summary>
	[HideInInspector]public string LB_1 = "";
	[HideInInspector]public string LB_2 = "";
	[HideInInspector]public string LB_3 = "";
	[HideInInspector]public string LB_4 = "";
	[HideInInspector]public string LB_5 = "";
	[HideInInspector]public string LB_6 = "";
	[HideInInspector]public string LB_7 = "";
	[HideInInspector]public string LB_8 = "";
	[HideInInspector]public string LB_9 = "";
	[HideInInspector]public string LB_10 = "";
	[HideInInspector]public string LB_11 = "";
	[HideInInspector]public string LB_12 = "";
	[HideInInspector]public string LB_13 = "";
	[HideInInspector]public string LB_14 = "";
	[HideInInspector]public string LB_15 = "";
	[HideInInspector]public string LB_16 = "";
	[HideInInspector]public string LB_17 = "";
	[HideInInspector]public string LB_18 = "";
	[HideInInspector]public string LB_19 = "";
	[HideInInspector]public string LB_20 = "";
	
	/// <summary>
	/// UnlockAchievementNow reads these by reflection as "ACH_"+ID. SetAllCodes fills all 46 from
	/// GoogleServicesSet; for example, ACH_5 gets Stars50.
	/// </summary>
	[HideInInspector]public string ACH_1 = "";
	[HideInInspector]public string ACH_2 = "";
	[HideInInspector]public string ACH_3 = "";
	[HideInInspector]public string ACH_4 = "";
	[HideInInspector]public string ACH_5 = "";
	[HideInInspector]public string ACH_6 = "";
	[HideInInspector]public string ACH_7 = "";
	[HideInInspector]public string ACH_8 = "";
	[HideInInspector]public string ACH_9 = "";
	[HideInInspector]public string ACH_10 = "";
	[HideInInspector]public string ACH_11 = "";
	[HideInInspector]public string ACH_12 = "";
	[HideInInspector]public string ACH_13 = "";
	[HideInInspector]public string ACH_14 = "";
	[HideInInspector]public string ACH_15 = "";
	[HideInInspector]public string ACH_16 = "";
	[HideInInspector]public string ACH_17 = "";
	[HideInInspector]public string ACH_18 = "";
	[HideInInspector]public string ACH_19 = "";
	[HideInInspector]public string ACH_20 = "";
	[HideInInspector]public string ACH_21 = "";
	[HideInInspector]public string ACH_22 = "";
	[HideInInspector]public string ACH_23 = "";
	[HideInInspector]public string ACH_24 = "";
	[HideInInspector]public string ACH_25 = "";
	[HideInInspector]public string ACH_26 = "";
	[HideInInspector]public string ACH_27 = "";
	[HideInInspector]public string ACH_28 = "";
	[HideInInspector]public string ACH_29 = "";
	[HideInInspector]public string ACH_30 = "";
	[HideInInspector]public string ACH_31 = "";
	[HideInInspector]public string ACH_32 = "";
	[HideInInspector]public string ACH_33 = "";
	[HideInInspector]public string ACH_34 = "";
	[HideInInspector]public string ACH_35 = "";
	[HideInInspector]public string ACH_36 = "";
	[HideInInspector]public string ACH_37 = "";
	[HideInInspector]public string ACH_38 = "";
	[HideInInspector]public string ACH_39 = "";
	[HideInInspector]public string ACH_40 = "";
	[HideInInspector]public string ACH_41 = "";
	[HideInInspector]public string ACH_42 = "";
	[HideInInspector]public string ACH_43 = "";
	[HideInInspector]public string ACH_44 = "";
	[HideInInspector]public string ACH_45 = "";
	[HideInInspector]public string ACH_46 = "";
	
	/// <summary>
	/// Update polls these flags. TryLoginNow and TryLogoutNow are cleared on the first frame that
	/// sees them, whatever the sign-in state. SendScore is cleared only under the conditions of the
	/// block that submits scores.
	/// </summary>
	public bool SendScore;
	public bool UnlockAchievement;
	public int ACH_Unlock_ID;
	
	public bool TryLoginNow;
	public bool TryLogoutNow;
	
	private Camera UICam;
	
	private GameObject GameSettings;
	
	/// <summary>
	/// Copied from MenuSettings in both Awake and Start. When it is false, every plugin call in
	/// this class is skipped.
	/// </summary>
	[HideInInspector]public bool UseGoogleServices = false;
	
	//sound
	public AudioClip AchievementUnlocked;
	
	//others
	public AudioSource AchievementUnlockedSource;
	
	/// <summary>
	/// Each call adds another AudioSource to this object. The source is non-looping, does not play
	/// on awake and has no doppler. Start calls it once, for the achievement sound.
	/// </summary>
	private AudioSource  SetUpEngineAudioSource ( AudioClip clip , float vol = 0.5f )
	{
		AudioSource source = gameObject.AddComponent <AudioSource> ();
		source.clip = clip;
		source.volume = vol;
		source.loop = false;
		source.playOnAwake = false;
		source.minDistance = 5;
		source.dopplerLevel = 0;
		return source;
	}
	
	/// <summary>
	/// Runs after Awake. If services are off, the FirstLogin prompt must exist in the scene, or
	/// Find returns null and SetActive throws.
	/// </summary>
	void Start () {
		MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();
		UseGoogleServices = MS.UseGoogleServices;
		
		AchievementUnlockedSource = SetUpEngineAudioSource(AchievementUnlocked,0.5f);
		GameSettings = GameObject.Find("GAME_SETTINGS");
		UICam = GameObject.Find("UICamera").camera;
		
		// The codes are filled before anything can unlock, and any session still signed in is
		// closed, so each run starts signed out.
		if(UseGoogleServices){
			SetAllCodes();
			if(PlayGameServices.isSignedIn()){
				PlayGameServices.signOut();
			}
		}else{
			GameObject FirstLogin = GameObject.Find("FirstLogin");
			FirstLogin.SetActive(false);
		}
	}
	
	/// <summary>
	/// Only the object that Find("GoogleGamesManager") returns is kept; any other copy is
	/// destroyed. Destroy takes effect at the end of the frame, so the rest of Awake still runs for
	/// that copy. DontDestroyOnLoad keeps the survivor across scene loads.
	/// </summary>
	void Awake(){ 
		if( GameObject.Find("GoogleGamesManager") != gameObject){
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(transform.gameObject); 
		UseGoogleServices = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>().UseGoogleServices;
		if(UseGoogleServices){
			PlayGameServices.enableDebugLog( true );
			PlayGameServices.init( "YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true );
		}
	}
	
	/// <summary>
	/// Serializable so the codes can be set in the inspector. _1 only holds a heading string and is
	/// never copied.
	/// </summary>
	[System.Serializable]
	public class GoogleServicesSet
	{
		public string _1 = "Leaderboard/Achievement Codes";
		public string Leaderboard_1 = "";
		public string Leaderboard_2 = "";
		public string Leaderboard_3 = "";
		public string Leaderboard_4 = "";
		
		public string FinArea1 = "";
		public string FinArea2 = "";
		public string FinArea3 = "";
		public string FinArea4 = "";
		public string Stars50 = "";
		public string Stars100 = "";
		public string Stars150 = "";
		public string Stars200 = "";
		public string StarsAll = "";
		public string Earn10k = "";
		public string Earn20k = "";
		public string Earn40k = "";
		public string Earn60k = "";
		public string Earn80k = "";
		public string Earn100k = "";
		public string FinAllAreas = "";
		public string BuyAllCars = "";
		public string BuyAllPaint = "";
		public string BuyAllDecals = "";
		public string BuyAllGlass = "";
		public string BuyLicensePlate = "";
		public string FinTutorial = "";
		public string FirstPlay = "";
		public string SpendFirstMoney = "";
		public string Play10LVL = "";
		public string Play20LVL = "";
		public string Play40LVL = "";
		public string Play80LVL = "";
		public string FlashBack3 = "";
		public string FlashBack6 = "";
		public string FlashBack9 = "";
		public string FlashBack12 = "";
		public string SkipLevel3 = "";
		public string SkipLevel6 = "";
		public string SkipLevel9 = "";
		public string SkipLevel12 = "";
		public string Crash1 = "";
		public string Crash5 = "";
		public string Crash10 = "";
		public string Crash20 = "";
		public string Crash50 = "";
		public string Crash100 = "";
		public string Crash200 = "";
		public string Crash400 = "";
		public string Crash800 = "";
		public string Crash1000 = "";
	}
	
	[SerializeField] private GoogleServicesSet GoogleServiceSettings;
	
	void Update () {
		
		// Authenticates only if not already signed in. It stores LoginGooglePlus=1, which gates
		// both score submission and CheckAchievements. CheckAchievements unlocks nothing while the
		// session is not yet signed in.
		if(TryLoginNow){
			TryLoginNow = false;
			if(UseGoogleServices){
				if(!PlayGameServices.isSignedIn()){
					PlayGameServices.authenticate();
					PlayerPrefs.SetInt("LoginGooglePlus",1);
					CheckAchievements();
				}
			}
		}
		
		if(TryLogoutNow){
			TryLogoutNow = false;
			if(UseGoogleServices){
				if(PlayGameServices.isSignedIn()){
					PlayGameServices.signOut();
				}
			}
		}
		
		// This object outlives scene loads, so the UI camera is looked up again whenever the
		// reference has become null.
		if(UICam == null){
			UICam = GameObject.Find("UICamera").camera;
		}
		
		// The ray goes from the UI camera through the mouse position. On a left click, the name of
		// the first collider hit within 1000 units picks the action.
		Ray ray = UICam.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		
		if (Input.GetMouseButtonDown(0)){
			if (Physics.Raycast (ray, out hit, 1000)){
				if (hit.transform.name == "ach_btn"){
					if(UseGoogleServices){
						if(PlayGameServices.isSignedIn()){
							PlayGameServices.showAchievements();
						}else{
							PlayGameServices.authenticate();
							PlayerPrefs.SetInt("LoginGooglePlus",1);
							CheckAchievements();
						}
					}
				}
				
				// Only works in the "high" game mode. When signed in, it just sets SendScore,
				// which the submission block below handles in the same frame; otherwise it starts
				// sign-in.
				if (hit.transform.name == "Send_btn"){
					if(saves.game_mode == "high"){
						if(UseGoogleServices){
							if(PlayGameServices.isSignedIn()){
								SendScore = true;
							}else{
								PlayGameServices.authenticate();
								PlayerPrefs.SetInt("LoginGooglePlus",1);
								CheckAchievements();
							}
						}
					}
				}
				
				if (hit.transform.name == "Menu_Highscore_Button"){
					if(UseGoogleServices){
						if(PlayGameServices.isSignedIn()){
							PlayGameServices.showLeaderboards();
						}else{
							PlayGameServices.authenticate();
							PlayerPrefs.SetInt("LoginGooglePlus",1);
							CheckAchievements();
						}
					}
				}
				
				// LoginYes and LoginNo answer the first-login prompt, and both hide it. Only Yes
				// stores the preference and authenticates.
				if (hit.transform.name == "LoginYes"){
					if(UseGoogleServices){
						GameObject FirstLogin = GameObject.Find("FirstLogin");
						FirstLogin.SetActive(false);
						PlayerPrefs.SetInt("LoginGooglePlus",1);
						PlayGameServices.authenticate();
						CheckAchievements();
					}
				}
				
				if (hit.transform.name == "LoginNo"){
					if(UseGoogleServices){
						GameObject FirstLogin = GameObject.Find("FirstLogin");
						FirstLogin.SetActive(false);
					}
				}
			}
		}
		
		
		// Runs only when LoginGooglePlus is 1, and SendScore is cleared only inside that branch.
		// With the pref not set, the flag stays true and is checked again every frame. When not
		// signed in, it authenticates and then calls SendScoresNow in both inner branches, whether
		// or not isSignedIn is true yet.
		if(SendScore){
			if(PlayerPrefs.GetInt("LoginGooglePlus") == 1){
				if(UseGoogleServices){
					if(PlayGameServices.isSignedIn()){
						SendScoresNow();
					}else{
						PlayGameServices.authenticate();
						PlayerPrefs.SetInt("LoginGooglePlus",1);
						if(PlayGameServices.isSignedIn()){
							SendScoresNow();
						}else{
							PlayGameServices.authenticate();
							PlayerPrefs.SetInt("LoginGooglePlus",1);
							SendScoresNow();
						}
						CheckAchievements();
					}
				}
				SendScore = false;
			}	
		}
	}
	
	/// <summary>
	/// The leaderboard is picked by play area: PlayArea 3 reads LB_3 and submits current_score to
	/// it. A PlayArea with no matching LB_ field makes GetField return null, and the cast and call
	/// then throw.
	/// </summary>
	public void SendScoresNow(){
		if(UseGoogleServices){
			PlayGameServices.submitScore((string)GetType().GetField("LB_"+saves.PlayArea).GetValue(this), saves.current_score );
		}
	}
	
	/// <summary>
	/// The ID is turned into a field name; for example, 23 reads ACH_23, which SetAllCodes fills
	/// from FirstPlay. An ID outside 1–46 has no field and throws the same way.
	/// </summary>
	public void UnlockAchievementNow(int ID){
		
		if(UseGoogleServices){
			PlayGameServices.unlockAchievement((string)GetType().GetField("ACH_"+ID).GetValue(this),true);
		}
	}
	
	/// <summary>
	/// Plays the clip on the source created in Start.
	/// </summary>
	public void UnlockAchievementSound(){
		AchievementUnlockedSource.PlayOneShot(AchievementUnlocked);
	}
	
	/// <summary>
	/// Works out the achievements again from the saved state on each call, and does nothing unless
	/// the pref is 1 and the session is signed in. The threshold checks are independent: for
	/// example, 120 stars unlocks IDs 5 and 6 in one pass. Goals already reached are unlocked again
	/// on every call. Only the one-time flags FirstPlay, FirstSpend and TutorialFinished are
	/// cleared after they fire.
	/// </summary>
	public void CheckAchievements(){

		if(UseGoogleServices){
			
			if(PlayerPrefs.GetInt("LoginGooglePlus") == 1 && PlayGameServices.isSignedIn()){
				Debug.Log("Check Achievements!");
				
				// The pref is cleared and saved, so this unlock fires only once.
				if(PlayerPrefs.GetInt("FirstPlay") == 1){
					PlayerPrefs.SetInt("FirstPlay",0);
					UnlockAchievementNow(23);
					saves.save_on_android();			
				}
				
				// Purchase checks run only in the CustomizeMenu scene, because they read the
				// spawned car named "Car_"+SelectedCar+"(Clone)". If that car is absent, TempCar
				// is null and GetComponent throws.
				if(Application.loadedLevelName == "CustomizeMenu"){
					
					//unlock first spend achievement
					if(saves.FirstSpend == true){
						UnlockAchievementNow(24);
						saves.FirstSpend = false;
						saves.save_on_android();
					}
					
					//unlock buy all cars achievement
					TempCar = GameObject.Find("Car_"+saves.SelectedCar+"(Clone)");
					
					if((saves.Bought_Car_1==true)&&(saves.Bought_Car_2==true)&&(saves.Bought_Car_3==true)&&(saves.Bought_Car_4==true)&&(saves.Bought_Car_5==true)&&(saves.Bought_Car_6==true)&&(saves.Bought_Car_7==true)&&(saves.Bought_Car_8==true)&&(saves.Bought_Car_9==true)&&(saves.Bought_Car_10==true)){
						UnlockAchievementNow(17);
					}
					
					//unlock buy all body paint achievement
					bool Bought_All_Paint = true;
					// Reads Bought_Paint_1 to Bought_Paint_10 of the selected car's CarUserControl
					// by reflection; any false clears the flag. The decal loop does the same for
					// fields 1–7 and the glass loop for fields 1–10.
					for(int pi=1;pi<=10;pi++){
						if((bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Paint_"+pi).GetValue(TempCar.GetComponent<CarUserControl>()) == false){
							Bought_All_Paint = false;
						}
					}

					if(Bought_All_Paint){
						UnlockAchievementNow(18);
					}
					
					//unlock buy all body decals achievement
					bool Bought_All_Decals = true;
					for(int pi=1;pi<=7;pi++){
						if((bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Decals_"+pi).GetValue(TempCar.GetComponent<CarUserControl>()) == false){
							Bought_All_Decals = false;
						}
					}
					
					if(Bought_All_Decals){
						UnlockAchievementNow(19);
					}
					
					//unlock buy all glass achievement
					bool Bought_All_Glass = true;
					for(int pi=1;pi<=10;pi++){
						if((bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Glass_"+pi).GetValue(TempCar.GetComponent<CarUserControl>()) == false){
							Bought_All_Glass = false;
						}
					}
					
					if(Bought_All_Glass){
						UnlockAchievementNow(20);
					}
					
					//unlock buy license plate achievement
					if(saves.CustomLicensePlate){
						UnlockAchievementNow(21);
					}
				}
				
				
				// Checks tied to level progress run only when saves.level_comp is set.
				if(saves.level_comp){
					//unlock area 1,2,3,4 achievement
					if(saves.current_lvl == 25){
						UnlockAchievementNow(saves.PlayArea);
					}
					
					//unlock all areas achievement
					if(saves.Area_1_LevelsUnlocked >= 25 && saves.Area_2_LevelsUnlocked >= 25 && saves.Area_3_LevelsUnlocked >= 25 && saves.Area_4_LevelsUnlocked >= 25){
					}
					
					if(saves.Area_1_LevelsUnlocked >= 25 && saves.Area_2_LevelsUnlocked >= 25){
						UnlockAchievementNow(16);		//this achivement is for Area 1 and Area 2 completed only
					}
					
					//unlock 50,100,150,200,all stars achievement
					if(saves.TotalStarsCollected >= 50){
						UnlockAchievementNow(5);
					}
					if(saves.TotalStarsCollected >= 100){
						UnlockAchievementNow(6);
					}
					if(saves.TotalStarsCollected >= 150){
						UnlockAchievementNow(7);
					}
					if(saves.TotalStarsCollected >= 200){
						UnlockAchievementNow(8);
					}
					if(saves.TotalStarsCollected >= 300){
						UnlockAchievementNow(9);
					}
					
					//unlock earn money achievement
					if(saves.Money >= 10000){
						UnlockAchievementNow(10);
					}
					if(saves.Money >= 20000){
						UnlockAchievementNow(11);
					}
					if(saves.Money >= 40000){
						UnlockAchievementNow(12);
					}
					if(saves.Money >= 60000){
						UnlockAchievementNow(13);
					}
					if(saves.Money >= 80000){
						UnlockAchievementNow(14);
					}
					if(saves.Money >= 100000){
						UnlockAchievementNow(15);
					}
					
					//play 10 levels achievement
					if(saves.Area_1_LevelsUnlocked+saves.Area_2_LevelsUnlocked+saves.Area_3_LevelsUnlocked+saves.Area_4_LevelsUnlocked >= 10){
						UnlockAchievementNow(25);
					}
					
					//play 20 levels achievement
					if(saves.Area_1_LevelsUnlocked+saves.Area_2_LevelsUnlocked+saves.Area_3_LevelsUnlocked+saves.Area_4_LevelsUnlocked >= 20){
						UnlockAchievementNow(26);
					}
					
					//play 40 levels achievement
					if(saves.Area_1_LevelsUnlocked+saves.Area_2_LevelsUnlocked+saves.Area_3_LevelsUnlocked+saves.Area_4_LevelsUnlocked >= 40){
						UnlockAchievementNow(27);
					}
					
				}
				
				//unlock finish tutorial achievement
				if(saves.TutorialFinished == true){
					saves.TutorialFinished = false;
					UnlockAchievementNow(22);
				}
				
				//unlock FlashBack achievements
				if(saves.TotalUsedFlashback >= 3){
					UnlockAchievementNow(29);
				}
				if(saves.TotalUsedFlashback >= 6){
					UnlockAchievementNow(30);
				}
				if(saves.TotalUsedFlashback >= 9){
					UnlockAchievementNow(31);
				}
				if(saves.TotalUsedFlashback >= 12){
					UnlockAchievementNow(32);
				}
				
				//unlock Level Skip achievements
				if(saves.TotalUsedLevelSkip >= 3){
					UnlockAchievementNow(33);
				}
				if(saves.TotalUsedLevelSkip >= 6){
					UnlockAchievementNow(34);
				}
				if(saves.TotalUsedLevelSkip >= 9){
					UnlockAchievementNow(35);
				}
				if(saves.TotalUsedLevelSkip >= 12){
					UnlockAchievementNow(36);
				}
				
				//unlock car crashes achievements
				if(saves.TotalCarCrash >= 1){
					UnlockAchievementNow(37);
				}
				if(saves.TotalCarCrash >= 5){
					UnlockAchievementNow(38);
				}
				if(saves.TotalCarCrash >= 10){
					UnlockAchievementNow(39);
				}
				if(saves.TotalCarCrash >= 20){
					UnlockAchievementNow(40);
				}
				if(saves.TotalCarCrash >= 50){
					UnlockAchievementNow(41);
				}
				if(saves.TotalCarCrash >= 100){
					UnlockAchievementNow(42);
				}
				if(saves.TotalCarCrash >= 200){
					UnlockAchievementNow(43);
				}
				if(saves.TotalCarCrash >= 400){
					UnlockAchievementNow(44);
				}
				if(saves.TotalCarCrash >= 800){
					UnlockAchievementNow(45);
				}
				if(saves.TotalCarCrash >= 1000){
					UnlockAchievementNow(46);
				}
			}
		}
	}
	
	/// <summary>
	/// Copies the named inspector codes into the numbered fields in a fixed order, which is what
	/// the numeric IDs in CheckAchievements rely on. With services off, all numbered fields stay
	/// empty.
	/// </summary>
	public void SetAllCodes(){
		if(UseGoogleServices){
			LB_1 = GoogleServiceSettings.Leaderboard_1;
			LB_2 = GoogleServiceSettings.Leaderboard_2;
			LB_3 = GoogleServiceSettings.Leaderboard_3;
			LB_4 = GoogleServiceSettings.Leaderboard_4;
			
			ACH_1 = GoogleServiceSettings.FinArea1;
			ACH_2 = GoogleServiceSettings.FinArea2;
			ACH_3 = GoogleServiceSettings.FinArea3;
			ACH_4 = GoogleServiceSettings.FinArea4;
			ACH_5 = GoogleServiceSettings.Stars50;
			ACH_6 = GoogleServiceSettings.Stars100;
			ACH_7 = GoogleServiceSettings.Stars150;
			ACH_8 = GoogleServiceSettings.Stars200;
			ACH_9 = GoogleServiceSettings.StarsAll;
			ACH_10 = GoogleServiceSettings.Earn10k;
			ACH_11 = GoogleServiceSettings.Earn20k;
			ACH_12 = GoogleServiceSettings.Earn40k;
			ACH_13 = GoogleServiceSettings.Earn60k;
			ACH_14 = GoogleServiceSettings.Earn80k;
			ACH_15 = GoogleServiceSettings.Earn100k;
			ACH_16 = GoogleServiceSettings.FinAllAreas;
			ACH_17 = GoogleServiceSettings.BuyAllCars;
			ACH_18 = GoogleServiceSettings.BuyAllPaint;
			ACH_19 = GoogleServiceSettings.BuyAllDecals;
			ACH_20 = GoogleServiceSettings.BuyAllGlass;
			ACH_21 = GoogleServiceSettings.BuyLicensePlate;
			ACH_22 = GoogleServiceSettings.FinTutorial;
			ACH_23 = GoogleServiceSettings.FirstPlay;
			ACH_24 = GoogleServiceSettings.SpendFirstMoney;
			ACH_25 = GoogleServiceSettings.Play10LVL;
			ACH_26 = GoogleServiceSettings.Play20LVL;
			ACH_27 = GoogleServiceSettings.Play40LVL;
			ACH_28 = GoogleServiceSettings.Play80LVL;
			ACH_29 = GoogleServiceSettings.FlashBack3;
			ACH_30 = GoogleServiceSettings.FlashBack6;
			ACH_31 = GoogleServiceSettings.FlashBack9;
			ACH_32 = GoogleServiceSettings.FlashBack12;
			ACH_33 = GoogleServiceSettings.SkipLevel3;
			ACH_34 = GoogleServiceSettings.SkipLevel6;
			ACH_35 = GoogleServiceSettings.SkipLevel9;
			ACH_36 = GoogleServiceSettings.SkipLevel12;
			ACH_37 = GoogleServiceSettings.Crash1;
			ACH_38 = GoogleServiceSettings.Crash5;
			ACH_39 = GoogleServiceSettings.Crash10;
			ACH_40 = GoogleServiceSettings.Crash20;
			ACH_41 = GoogleServiceSettings.Crash50;
			ACH_42 = GoogleServiceSettings.Crash100;
			ACH_43 = GoogleServiceSettings.Crash200;
			ACH_44 = GoogleServiceSettings.Crash400;
			ACH_45 = GoogleServiceSettings.Crash800;
			ACH_46 = GoogleServiceSettings.Crash1000;
		}
	}
}
