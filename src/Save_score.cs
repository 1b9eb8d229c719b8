/*
 * The one shared save, on a DontDestroyOnLoad object that every script reaches through its saves
 * field. The lasting part (money, owned cars, unlocked levels and best scores per area, the
 * gangster squad, bought flashbacks and skips, the counters the achievements read) is kept in
 * PlayerPrefs under the field names: load_game reads it, save_on_android writes it, and every
 * change of money saves at once. The rest is the state of the running game: pause, level done or
 * failed, score, stars, the car velocity kept over a pause, the building a menu works on.
 * It also takes the billing plug-in's answers: a completed purchase pays the salecoins stored
 * before it and hands out what the pack holds.
 */
using UnityEngine;

public class Save_score : MonoBehaviour {
	
	//STORE
	public string BundleIndentifier;
	public string AdmobAdCode;
	
	//PLAYER (saved)
	public int Money;
	public int SelectedCar;
	public string LicensePlate = "";
	public bool CustomLicensePlate;		// the license plate is bought
	public bool FirstSpend;				// set on the first buy, cleared once GoogleScript gave its achievement
	public bool Bought_Car_1, Bought_Car_2, Bought_Car_3, Bought_Car_4, Bought_Car_5, Bought_Car_6, Bought_Car_7, Bought_Car_8;
	public bool Bought_Car_9, Bought_Car_10, Bought_Car_11, Bought_Car_12, Bought_Car_13, Bought_Car_14, Bought_Car_15, Bought_Car_16;
	public bool Bought_Car_17, Bought_Car_18, Bought_Car_19, Bought_Car_20, Bought_Car_21, Bought_Car_22, Bought_Car_23, Bought_Car_24;
	public bool Bought_Car_25, Bought_Car_26, Bought_Car_27, Bought_Car_28, Bought_Car_29, Bought_Car_30, Bought_Car_31, Bought_Car_32;
	public bool Bought_Car_33, Bought_Car_34, Bought_Car_35, Bought_Car_36, Bought_Car_37, Bought_Car_38, Bought_Car_39, Bought_Car_40;
	
	//LEVELS (saved)
	public int PlayArea;				// area 1 to 4 being played
	public int current_lvl;				// level being played
	public int Area_1_LevelsUnlocked, Area_2_LevelsUnlocked, Area_3_LevelsUnlocked, Area_4_LevelsUnlocked;
	public int Area_1_Level_1_Score, Area_1_Level_2_Score, Area_1_Level_3_Score, Area_1_Level_4_Score, Area_1_Level_5_Score;
	public int Area_1_Level_6_Score, Area_1_Level_7_Score, Area_1_Level_8_Score, Area_1_Level_9_Score, Area_1_Level_10_Score;
	public int Area_1_Level_11_Score, Area_1_Level_12_Score, Area_1_Level_13_Score, Area_1_Level_14_Score, Area_1_Level_15_Score;
	public int Area_1_Level_16_Score, Area_1_Level_17_Score, Area_1_Level_18_Score, Area_1_Level_19_Score, Area_1_Level_20_Score;
	public int Area_1_Level_21_Score, Area_1_Level_22_Score, Area_1_Level_23_Score, Area_1_Level_24_Score, Area_1_Level_25_Score;
	public int Area_2_Level_1_Score, Area_2_Level_2_Score, Area_2_Level_3_Score, Area_2_Level_4_Score, Area_2_Level_5_Score;
	public int Area_2_Level_6_Score, Area_2_Level_7_Score, Area_2_Level_8_Score, Area_2_Level_9_Score, Area_2_Level_10_Score;
	public int Area_2_Level_11_Score, Area_2_Level_12_Score, Area_2_Level_13_Score, Area_2_Level_14_Score, Area_2_Level_15_Score;
	public int Area_2_Level_16_Score, Area_2_Level_17_Score, Area_2_Level_18_Score, Area_2_Level_19_Score, Area_2_Level_20_Score;
	public int Area_2_Level_21_Score, Area_2_Level_22_Score, Area_2_Level_23_Score, Area_2_Level_24_Score, Area_2_Level_25_Score;
	public int Area_3_Level_1_Score, Area_3_Level_2_Score, Area_3_Level_3_Score, Area_3_Level_4_Score, Area_3_Level_5_Score;
	public int Area_3_Level_6_Score, Area_3_Level_7_Score, Area_3_Level_8_Score, Area_3_Level_9_Score, Area_3_Level_10_Score;
	public int Area_3_Level_11_Score, Area_3_Level_12_Score, Area_3_Level_13_Score, Area_3_Level_14_Score, Area_3_Level_15_Score;
	public int Area_3_Level_16_Score, Area_3_Level_17_Score, Area_3_Level_18_Score, Area_3_Level_19_Score, Area_3_Level_20_Score;
	public int Area_3_Level_21_Score, Area_3_Level_22_Score, Area_3_Level_23_Score, Area_3_Level_24_Score, Area_3_Level_25_Score;
	public int Area_4_Level_1_Score, Area_4_Level_2_Score, Area_4_Level_3_Score, Area_4_Level_4_Score, Area_4_Level_5_Score;
	public int Area_4_Level_6_Score, Area_4_Level_7_Score, Area_4_Level_8_Score, Area_4_Level_9_Score, Area_4_Level_10_Score;
	public int Area_4_Level_11_Score, Area_4_Level_12_Score, Area_4_Level_13_Score, Area_4_Level_14_Score, Area_4_Level_15_Score;
	public int Area_4_Level_16_Score, Area_4_Level_17_Score, Area_4_Level_18_Score, Area_4_Level_19_Score, Area_4_Level_20_Score;
	public int Area_4_Level_21_Score, Area_4_Level_22_Score, Area_4_Level_23_Score, Area_4_Level_24_Score, Area_4_Level_25_Score;
	
	//GANGSTERS AND ITEMS (saved)
	public int AttackSquadMembers;		// hired gangsters, 0 to 5
	public int AttackSquadLevel;		// squad level, 1 to 4
	public int Bought_FlashBack;
	public int Bought_SkipLevel;
	
	//COUNTERS (saved)
	public int TotalStarsCollected;
	public int StarsCollectedForFreeSpin;
	public int TotalCarCrash;
	public int TotalFinishedLevels;
	public int TotalLevelsPlayed;
	public int TotalUsedFlashback;
	public int TotalUsedLevelSkip;
	
	//RUNNING GAME (not saved)
	public bool Pause;					// the level world stands still while a menu or popup is open
	public bool level_comp;				// the level is done (set by save_progress)
	public bool level_failed;			// the car crashed or time ran out
	public bool FirstTimePlaying;		// first launch, set by the menu
	public bool FlashBackUsed;
	public bool TutorialFinished;		// tutorial done and its achievement not given yet
	public bool PickupShowObject_on = true;
	public int current_score;			// score of the level being played
	public int StarsCollected;			// stars picked up in this level
	public int TotalStars;				// stars in this level
	public int SelectedWeaponToBuy;
	public int CurrentBuildingID;		// building shown by the building, attack and result menus
	public int CheckedBuilingID;		// building found by AreaManager.CheckForBuildingType
	public Vector3 CarVel;				// car velocity kept while the game is paused
	public string game_mode = "high";	// scores are sent to the leaderboard in "high" mode
	
	private const int CarCount = 40;
	private const int LevelsPerArea = 25;
	
	// Plain int and bool fields saved under their own names; cars and scores are added in the loops.
	private static readonly string[] IntFields = {
		"Money", "SelectedCar", "PlayArea", "current_lvl",
		"Area_1_LevelsUnlocked", "Area_2_LevelsUnlocked", "Area_3_LevelsUnlocked", "Area_4_LevelsUnlocked",
		"AttackSquadMembers", "AttackSquadLevel", "Bought_FlashBack", "Bought_SkipLevel",
		"TotalStarsCollected", "StarsCollectedForFreeSpin", "TotalCarCrash", "TotalFinishedLevels",
		"TotalLevelsPlayed", "TotalUsedFlashback", "TotalUsedLevelSkip"
	};
	private static readonly string[] BoolFields = { "CustomLicensePlate", "FirstSpend" };
	
	
	void Awake () {
		Unibiller.onPurchaseCompleteEvent += PurchaseCompleted;
		Unibiller.onPurchaseFailed += PurchaseFailed;
	}
	
	void OnDestroy () {
		Unibiller.onPurchaseCompleteEvent -= PurchaseCompleted;
		Unibiller.onPurchaseFailed -= PurchaseFailed;
	}
	
	
	//SAVE
	
	/// <summary>
	/// New save: car 1 owned and selected, level 1 of area 1 unlocked, squad level 1. Every car
	/// saves its customization on its first start, and the first-play achievement and the daily
	/// bonus start from today. Ends with a save, so the load that follows keeps all this.
	/// </summary>
	public void assign_vars () {
		Bought_Car_1 = true;
		SelectedCar = 1;
		PlayArea = 1;
		current_lvl = 1;
		Area_1_LevelsUnlocked = 1;
		AttackSquadLevel = 1;
		
		for (int i = 1; i <= CarCount; i++) {
			PlayerPrefs.SetInt("Car_" + i + "_FirstSave", 1);
		}
		PlayerPrefs.SetInt("FirstPlay", 1);
		PlayerPrefs.SetInt("FirstDay", System.DateTime.Now.DayOfYear);
		
		save_on_android();
	}
	
	public void load_game () {
		foreach (string Field in IntFields) { LoadInt(Field); }
		foreach (string Field in BoolFields) { LoadBool(Field); }
		for (int i = 1; i <= CarCount; i++) { LoadBool("Bought_Car_" + i); }
		for (int a = 1; a <= 4; a++) {
			for (int l = 1; l <= LevelsPerArea; l++) { LoadInt(ScoreField(a, l)); }
		}
		LicensePlate = PlayerPrefs.GetString("LicensePlate");
		
		// The tutorial keeps this key itself, so it is only read here: writing the flag back after
		// GoogleScript clears it would start the tutorial again.
		TutorialFinished = PlayerPrefs.GetInt("TutorialFinished") == 1;
	}
	
	public void save_on_android () {
		foreach (string Field in IntFields) { SaveInt(Field); }
		foreach (string Field in BoolFields) { SaveBool(Field); }
		for (int i = 1; i <= CarCount; i++) { SaveBool("Bought_Car_" + i); }
		for (int a = 1; a <= 4; a++) {
			for (int l = 1; l <= LevelsPerArea; l++) { SaveInt(ScoreField(a, l)); }
		}
		PlayerPrefs.SetString("LicensePlate", LicensePlate);
	}
	
	void LoadInt (string Field) {
		GetType().GetField(Field).SetValue(this, PlayerPrefs.GetInt(Field));
	}
	
	void LoadBool (string Field) {
		GetType().GetField(Field).SetValue(this, PlayerPrefs.GetInt(Field) == 1);
	}
	
	void SaveInt (string Field) {
		PlayerPrefs.SetInt(Field, (int)GetType().GetField(Field).GetValue(this));
	}
	
	void SaveBool (string Field) {
		PlayerPrefs.SetInt(Field, (bool)GetType().GetField(Field).GetValue(this) ? 1 : 0);
	}
	
	string ScoreField (int Area, int Level) {
		return "Area_" + Area + "_Level_" + Level + "_Score";
	}
	
	
	//MONEY AND ITEMS
	
	public void AddMoney (int Amount) {
		Money += Amount;
		save_on_android();
	}
	
	public void DecreaseMoney (int Amount) {
		Money -= Amount;
		save_on_android();
	}
	
	/// <summary>
	/// A star picked up in the level also counts for the achievements and the free casino spin.
	/// </summary>
	public void AddStar (int Amount) {
		StarsCollected += Amount;
		TotalStarsCollected += Amount;
		StarsCollectedForFreeSpin += Amount;
		save_on_android();
	}
	
	/// <summary>
	/// Type "Car" marks car ID as bought; "LicensePlate" unlocks the custom plate, which all cars
	/// share. The caller saves.
	/// </summary>
	public void UnlockItem (string Type, int ID, int CarID) {
		if (Type == "Car") {
			GetType().GetField("Bought_Car_" + ID).SetValue(this, true);
		}
		if (Type == "LicensePlate") {
			CustomLicensePlate = true;
		}
	}
	
	
	//LEVELS
	
	/// <summary>
	/// The last spot of the level is parked: the level is done, its score is kept if it is the
	/// best so far, and the next level opens. Levels past 25 (random and garage play) belong to
	/// no area and only set level_comp.
	/// </summary>
	public void save_progress () {
		level_comp = true;
		if (current_lvl <= LevelsPerArea) {
			KeepBestScore();
			UnlockNextLevel();
		}
		save_on_android();
	}
	
	/// <summary>
	/// Called with the final score (stars counted) once the result screen has added it up.
	/// </summary>
	public void SaveScores () {
		if (level_comp && current_lvl <= LevelsPerArea) {
			KeepBestScore();
		}
		save_on_android();
	}
	
	/// <summary>
	/// A bought skip passes the level without a score; the caller then moves on to the next one.
	/// </summary>
	public void SkippingLevel () {
		if (current_lvl <= LevelsPerArea) {
			UnlockNextLevel();
		}
		save_on_android();
	}
	
	void KeepBestScore () {
		string Field = ScoreField(PlayArea, current_lvl);
		if (current_score > (int)GetType().GetField(Field).GetValue(this)) {
			GetType().GetField(Field).SetValue(this, current_score);
		}
	}
	
	// Opens the level after this one, or level 1 of the next area after the last level.
	void UnlockNextLevel () {
		if (current_lvl < LevelsPerArea) {
			string Field = "Area_" + PlayArea + "_LevelsUnlocked";
			if ((int)GetType().GetField(Field).GetValue(this) <= current_lvl) {
				GetType().GetField(Field).SetValue(this, current_lvl + 1);
			}
		}
		else if (PlayArea < 4) {
			string Field = "Area_" + (PlayArea + 1) + "_LevelsUnlocked";
			if ((int)GetType().GetField(Field).GetValue(this) == 0) {
				GetType().GetField(Field).SetValue(this, 1);
			}
		}
	}
	
	
	//ADS, STORE, SOUND
	
	public void ShowAdvertisement () {
		if (PlayerPrefs.GetInt("DisableAds") != 1) {
			AppLovin.ShowInterstitial();
		}
	}
	
	public void more_games_fun () {
		Application.OpenURL("market://details?id=" + BundleIndentifier);
	}
	
	public void sound_fun () {
		if (PlayerPrefs.GetInt("MuteSound") == 1) {
			PlayerPrefs.SetInt("MuteSound", 0);
			AudioListener.volume = 1;
		}
		else {
			PlayerPrefs.SetInt("MuteSound", 1);
			AudioListener.volume = 0;
		}
	}
	
	
	//PURCHASES
	
	/// <summary>
	/// The buy buttons store the coins of a money pack in salecoins before they start the purchase;
	/// they are paid here and cleared. Packs 5 to 8 give one casino spin, one instant car unlock,
	/// one lose-cops, or no more ads.
	/// </summary>
	void PurchaseCompleted (string ProductID) {
		AddMoney(PlayerPrefs.GetInt("salecoins"));
		PlayerPrefs.SetInt("salecoins", 0);
		
		if (ProductID == "pack_5") {
			PlayerPrefs.SetInt("CasinoSpin", PlayerPrefs.GetInt("CasinoSpin") + 1);
		}
		if (ProductID == "pack_6") {
			PlayerPrefs.SetInt("IAP_InstantCarUnlock", PlayerPrefs.GetInt("IAP_InstantCarUnlock") + 1);
		}
		if (ProductID == "pack_7") {
			PlayerPrefs.SetInt("IAP_LoseCops", PlayerPrefs.GetInt("IAP_LoseCops") + 1);
		}
		if (ProductID == "pack_8") {
			PlayerPrefs.SetInt("DisableAds", 1);
		}
		
		Debug.Log("Purchase completed: " + ProductID);
	}
	
	// Nothing is paid; the stored coins are dropped so a later purchase cannot pay them.
	void PurchaseFailed (string ProductID) {
		PlayerPrefs.SetInt("salecoins", 0);
		
		Debug.Log("Purchase failed: " + ProductID);
	}
}
