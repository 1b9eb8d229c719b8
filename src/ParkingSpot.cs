/*
 * Runs the parking and mission flow for the player's vehicle. Trigger contacts with named markers
 * set flags, and when HIT1, HIT2 and the current level's next spot have all been entered, Update
 * runs a three-second countdown while the car is nearly stopped. The countdown then calls
 * CarParked, which advances MCS.TimesParked and either completes the level through
 * CheckFinalParking or moves on through CheckNextParkingSpot. The same contacts also handle coin
 * scoring, dealer and garage drop-offs, delayed taxi mission start and finish, and trailer camera
 * views. A crash comes from a non-ignored collision or from health running out, and it is always
 * delayed one second by CrashTimerBool. State is shared through saves, PlayerPrefs keys and scene
 * objects looked up by name in Start.
 */
using UnityEngine;
using System.Xml.Serialization;

public class ParkingSpot : MonoBehaviour
{
	/// <summary>
	/// Current health. When the health bar is enabled, Start overwrites it from GameSettings;
	/// DamageCar subtracts from it and schedules a crash once it reaches zero or below.
	/// </summary>
	public int HealthAmmount = 1;
	/// <summary>
	/// Starting health, used as the divisor that turns damage into a pixel share of the health bar.
	/// </summary>
	[HideInInspector]
	public int HealthOriginal = 1;

	/// <summary>
	/// Full pixel width of the health bar texture, captured in Start. It stays 1 when the health
	/// bar is disabled.
	/// </summary>
	private float HealthXScale = 1;
	/// <summary>
	/// Seconds left on the parking countdown. Update puts it back to 3 whenever the car is neither
	/// TempParked nor ObjectParked.
	/// </summary>
	public float targetTime = 3.0f;

	public Save_score saves;
	private MainCarScript MCS;
	[HideInInspector]
	public MenuSettings MS;

	public int StarsFound = 1;
	public int CoinsCollected;

	private GameObject HealthBar;
	private GameObject HealthBarText;
	private GameObject HealthBarObject;

	public bool Crashed = false;
	public bool OnTrailer = false;




	[HideInInspector]
	public GameObject[] CoinArray;

	/// <summary>
	/// True while the car has completed the HIT1, HIT2 and spot contacts. It gates the countdown
	/// and is cleared on leaving that trigger, on a flashback, or by CarParked.
	/// </summary>
	private bool TempParked = false;

	/// <summary>
	/// Whichever trigger completed the parking condition. OnTriggerExit matches on its name to
	/// cancel TempParked.
	/// </summary>
	private GameObject TempParkingSpot;

	public GameObject wheel_obj;

	private GameObject PickupShowObject;
	private GameObject UI_target;

	private UISprite yourSprite;

	private bool CarParkedFinal = false;
	/// <summary>
	/// Latch that makes CarParked run only once per expired countdown. Update clears it only after
	/// both parked flags are false again.
	/// </summary>
	private bool AddParkedSwitch = false;

	/// <summary>
	/// hit1 and hit2 follow entry into and exit from the HIT1 and HIT2 triggers. Both are required
	/// for parking and for garage storage.
	/// </summary>
	private bool hit1 = false;
	private bool hit2 = false;
	/// <summary>
	/// Set when the car enters the spot whose name matches the current level and the next park
	/// index.
	/// </summary>
	private bool hitspot = false;

	private bool GarageParkingSpot = false;

	private GameObject GameSettings;

	/// <summary>
	/// When set, Update counts one second and then calls Crash, so the crash is delayed rather than
	/// immediate.
	/// </summary>
	private bool CrashTimerBool = false;
	private float CrashTimer;

	private GameObject CountdownLabel;

	[HideInInspector]
	public bool InsideTrailer = false;

	[HideInInspector]
	public bool ObjectParked = false;

	[HideInInspector]
	public bool ForkLiftCarryingPackage = false;

	private HUD_CameraScript HCS;
	private GameObject UIROOT;

	/// <summary>
	/// Shared by both the mission-start delay and the mission-finish delay; each path resets it to
	/// 0 when it fires.
	/// </summary>
	[HideInInspector]
	public float FinishTimer;

	private bool FinishingMissionNow;

	[HideInInspector]
	public bool StartMissionNow = false;

	/// <summary>
	/// Disabling the component here keeps Start and Update from running in the listed menu and
	/// loading scenes.
	/// </summary>
	void Awake()
	{
		if((Application.loadedLevelName == "CustomizeMenu") || (Application.loadedLevelName == "LoadingScene") || (Application.loadedLevelName == "LoadingSceneUp") || (Application.loadedLevelName == "menu"))
		{
			enabled = false;
		}
	}

	void Start()
	{
		if(Analytics.gua != null)
		{
			if(Application.loadedLevelName != "CustomizeMenu")
			{
				if(Analytics.gua != null)
				{
					Analytics.gua.sendEventHit("Levels",saves.PlayArea + "_" + saves.current_lvl, "Start", 0);
				}
			}
		}

		// These objects are looked up by exact name. A missing one makes the following
		// GetComponent calls throw.
		CountdownLabel = GameObject.Find("TimeLabel");
		GameSettings = GameObject.Find("GAME_SETTINGS");
		MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();
		MCS = GameObject.Find("Car").GetComponent<MainCarScript>();

		UIROOT = GameObject.Find("UI Root");
		HCS = UIROOT.GetComponent<HUD_CameraScript>();


		// Seeds the per-level PlayerPrefs values, so the radar starts enabled and the all-coins
		// flag starts cleared.
		PlayerPrefs.SetInt("TimesParked",MCS.TimesParked);
		PlayerPrefs.SetInt("EnableRadar",1);
		PlayerPrefs.SetInt("AllCoinsCollected",0);
		PlayerPrefs.SetInt("current_lvl",saves.current_lvl);

		if(GameSettings.GetComponent<GameSettings>().ChangeItemWhenParked == true)
			saves.PickupShowObject_on = false;

		HealthBar = GameObject.Find("HealthBar");
		HealthBarText = GameObject.Find("HealthText");

		// In health mode, health and full bar width are captured here for ChangeHealthBarWidth.
		// Otherwise the bar and its text are hidden when present.
		if((GameSettings.GetComponent<GameSettings>().HealthBar == true))
		{
			HealthAmmount = GameSettings.GetComponent<GameSettings>().HealthAmmount;
			HealthOriginal = HealthAmmount;
			HealthXScale = HealthBar.GetComponent<UITexture>().width;
		}
		else if(HealthBar != null)
		{
			HealthBar.gameObject.SetActive(false);
			HealthBarText.gameObject.SetActive(false);
		}
		CountdownLabel.GetComponent<UILabel>().text = string.Empty;
	}

	void Update()
	{
		// Set by entering StartMission_3 with no mission taken. After more than one second without
		// leaving (OnTriggerExit cancels it), mission type 3 is set up, the info menu is shown and
		// the game pauses.
		if(StartMissionNow)
		{
			FinishTimer += Time.deltaTime;

			if(FinishTimer > 1)
			{
				MCS.MissionCarInRange = false;
				MCS.HasPackage = false;
				MCS.MissionTaken = true;
				MCS.CurrentMissionType = 3;
				MCS.MissionFinishSet = false;
				MCS.DisableAllMissions();
				MCS.EnableMissionFinish();
				GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionInfoMenu.SetActive(true);
				GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionInfoMenu.transform.Find("InfoLabel").GetComponent<UILabel>().text = "New mission! Bring the passenger to his destination!\nDrive towards the dollar indicator to get paid!";
				GameObject.Find("UI Root").GetComponent<PauseMenuScript>().enabled = true;
				saves.Pause = true;
				StartMissionNow = false;
				FinishTimer = 0f;
			}
		}

			// The finishing counterpart: staying in StartMission_3 for over a second with a
			// mission taken calls MCS.FinishMission.
			if(FinishingMissionNow)
			{
				FinishTimer += Time.deltaTime;
			
				if(FinishTimer > 1)
				{
					MCS.FinishMission();
					FinishingMissionNow = false;
					FinishTimer = 0f;
				}
			}

			// A flashback cancels a pending park, so the countdown stops and its value is reset in
			// the check further down.
			if((MCS != null) && (MCS.ActivateFlashBack == true))
			{
				TempParked = false;
			}
			// CrashTimer adds up frame time. Example: with frames of 0.02 s, Crash fires on the
			// 51st frame after the flag is set, and FlashBackCrash is then cleared.
			if(CrashTimerBool == true)
			{
				CrashTimer += Time.deltaTime;
			
				if(CrashTimer > 1)
				{
					CrashTimer = 0f;
					CrashTimerBool = false;
					Crash ();
					MCS.FlashBackCrash = false;
				}
			}
			// Parking progress is only evaluated while the level is neither completed nor failed,
			// so a crash (which sets level_failed) stops it.
			if((saves.level_comp == false) && (saves.level_failed == false))
			{
		
				if((ObjectParked == true) && (ForkLiftCarryingPackage == false))
				{
					if(saves.Pause == false)
					ParkingCountDownFunction();
				}
				// The countdown only advances below a speed of 1 and while unpaused. Driving
				// faster keeps the current targetTime instead of resetting it, so the count
				// resumes once the car slows again.
				if(TempParked)
				{
					if(rigidbody.velocity.magnitude < 1)
					{
						if(saves.Pause == false)
							ParkingCountDownFunction();
					}
				}
				// Only when both parked states are gone does the countdown restart at 3 and the
				// CarParked latch reopen.
				if((TempParked == false) && (ObjectParked == false))
				{
					targetTime = 3f;
					AddParkedSwitch = false;
				}
			}
	}

	/// <summary>
	/// Called once per expired countdown. It counts the park, clears contact and parked flags so
	/// the next spot starts fresh, hides spots, and then either finishes the level or shows the
	/// next spot.
	/// </summary>
	public void CarParked()
	{
		MCS.TimesParked++;
		TempParked = false;
		hit1 = false;
		hit2 = false;

		ObjectParked = false;
		ForkLiftCarryingPackage = false;
		PlayerPrefs.SetInt("TimesParked",MCS.TimesParked);
		PlayerPrefs.SetInt("EnableRadar",1);

		GameObject.Find("Arrow").GetComponent<DirectionalArrow>().Target = null;

		MCS.HideParkingSpots();

		if(CheckFinalParking() == false)
		{
			CheckNextParkingSpot();
		}
	}

	/// <summary>
	/// For scripted levels, the vehicle is read from StartAsVehicle[current_lvl -
	/// 1].v[TimesParked]. Example: on level 2 after the first park, it reads StartAsVehicle[1].v[1]
	/// and calls EnterVehicle only if that differs from CarMode. Random levels switch to vehicle 2
	/// after the first park and to vehicle 1 after the second.
	/// </summary>
	public void CheckNextParkingSpot()
	{
		MCS.ShowParkingSpot();

		if((MS.RandomLevels == false) && (saves.current_lvl - 1 < GameSettings.GetComponent<GameSettings>().StartAsVehicle.Count))
		{
			if(GameSettings.GetComponent<GameSettings>().StartAsVehicle[saves.current_lvl - 1].v[MCS.TimesParked] != MCS.CarMode)
			{
			//Change Vehicle
				MCS.EnterVehicle(GameSettings.GetComponent<GameSettings>().StartAsVehicle[saves.current_lvl - 1].v[MCS.TimesParked]);
			}
		}

		if((MS.RandomLevels == true) && (MCS.TimesParked == 1))
		{
			MCS.EnterVehicle(2);
		}
		if((MS.RandomLevels == true) && (MCS.TimesParked == 2))
		{
			MCS.EnterVehicle(1);
		}
	}

	/// <summary>
	/// Plays one finish sound, then returns whether the park count has reached the level's target.
	/// </summary>
	bool CheckFinalParking()
	{
		bool Result = false;

		// Random.Range with ints excludes the upper bound, so RandomSound is 0 to 3, and 3 plays
		// the same sound as 0.
		int RandomSound = Random.Range(0,4);

		if(RandomSound == 0)
		{
			HCS.FinishSoundSource1.PlayOneShot(HCS.FinishSound1);
		}
		else if(RandomSound == 1)
		{
			HCS.FinishSoundSource2.PlayOneShot(HCS.FinishSound2);
		}
		else if(RandomSound == 2)
		{
			HCS.FinishSoundSource3.PlayOneShot(HCS.FinishSound3);
		}
		else if(RandomSound == 3)
		{
			HCS.FinishSoundSource1.PlayOneShot(HCS.FinishSound1);
		}
		else{
			HCS.FinishSoundSource2.PlayOneShot(HCS.FinishSound2);
		}

		Debug.Log("saves.current_lvl: " + saves.current_lvl);
		// Random levels end after 3 parks. Otherwise the target is TimesToPark[current_lvl - 1];
		// for example, TimesToPark[0] = 2 completes level 1 on its second park.
		if(MS.RandomLevels == true)
		{
			if(MCS.TimesParked >= 3)
				Result = true;
		}
		else if(MCS.TimesParked >= GameSettings.GetComponent<GameSettings>().TimesToPark[saves.current_lvl - 1])
			Result = true;
		
		if(Result == true)
		{
			// On completion: progress is saved, an ad is shown unless DisableAds is 1, and
			// nextspecialofftime is incremented.
			saves.save_progress();
			if(PlayerPrefs.GetInt("DisableAds") != 1)
			{
			Debug.Log ("Parked car 2 Ad");
			saves.ShowAdvertisement();
			}
			
			CarParkedFinal = true;
			PlayerPrefs.SetInt("nextspecialofftime",PlayerPrefs.GetInt("nextspecialofftime")+1);
			// When nextspecialofftime passes 9 (the tenth completion), the counter resets to 0 and
			// saletime is set to sale.GetUnixTime() plus 600.
			if(PlayerPrefs.GetInt("nextspecialofftime") >9)
			{
				PlayerPrefs.SetInt("nextspecialofftime",0);
				PlayerPrefs.SetInt("saletime",sale.GetUnixTime() + 600);
			}
			if(Analytics.gua != null)
			{
				Analytics.gua.sendEventHit("Levels",saves.PlayArea + "_" + saves.current_lvl, "Completed", 20);
			}
		}

		return Result;
	}

	/// <summary>
	/// Dispatches on the other collider's name through independent checks. The hit flags are set
	/// before the combined garage and parking checks further down, so a HIT contact can complete
	/// them in the same call.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "TUTORIAL_StartMission_3")
		{
			GameObject.Find("UI Root").GetComponent<TutorialScript>().StartMission3.SetActive(false);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().DropOff3.SetActive(true);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().NextTutorialAssignment();
		}
		if(other.name == "TUTORIAL_TaxiDropOff")
		{
			GameObject.Find("UI Root").GetComponent<TutorialScript>().DropOff3.SetActive(false);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().StartMission4.SetActive(true);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().NextTutorialAssignment();
		}

		if(other.name == "TrailerCarCheck")
		{
			if(GetComponent<CarUserControl>().IsFreeRideCar == false)
			{
				GetComponent<CarUserControl>().CanEnter = false;
			}
			InsideTrailer = true;
		}

		if(other.name == "HIT1")
		{
			hit1 = true;
		}
		if(other.name == "HIT2")
		{
			hit2 = true;
		}

		// Re-finds MCS and GameSettings in case a trigger fires before Start has assigned them.
		// HCS and UIROOT are only assigned in Start.
		if(MCS == null)
		{
			MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
		}
		if(GameSettings == null)
		{
			GameSettings = GameObject.Find("GAME_SETTINGS");
		}

		// The expected name is built from the level and the next park index. For example, level 4
		// with TimesParked 1 matches "parking_spot_4_2".
		if((MCS.TimesParked >= 0)  && (other.name == "parking_spot_" + saves.current_lvl + "_" + ((MCS.TimesParked) + 1)))
		{
			hitspot = true;
		}

		// Only CarType 2 reacts to a dealer entrance. With cars in the trailer, it opens that
		// dealer's screen and camera target, pauses, loads the car at
		// SlotNumberList[ShowingCarNumber - 1] and sets the player on foot. Otherwise the
		// DealerScript is disabled again.
		if((other.name == "parking_spot_Dealer_1_Enter") || (other.name == "parking_spot_Dealer_2_Enter"))
		{
			if(GetComponent<CarUserControl>().CarType == 2)
			{
				Debug.Log("Enter Dealer");
				DealerScript DS = UIROOT.GetComponent<DealerScript>();
			
				GarageScript GS = UIROOT.GetComponent<GarageScript>();
				DS.enabled = true;
				DS.CheckForCars();

				if(GS.CarsInTrailer > 0)
				{
					HCS.ResetToBack();

					if(other.name == "parking_spot_Dealer_1_Enter")
					{
						DS.CurrentDealer = 1;
						DS.DealerScreen1.SetActive(true);
					}
					if(other.name == "parking_spot_Dealer_2_Enter")
					{
						DS.CurrentDealer = 2;
						DS.DealerScreen2.SetActive(true);
					}

					GameObject.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 6;
					
					if(other.name == "parking_spot_Dealer_1_Enter")
					{
						GameObject.Find("Car Camera Rig1").GetComponent<AutoCam>().enabled = true;
						GameObject.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(GameObject.Find("Dealer1CarSpawnPositionGameObject").transform);
					}
					if(other.name == "parking_spot_Dealer_2_Enter")
					{
						GameObject.Find("Car Camera Rig1").GetComponent<AutoCam>().enabled = true;
						GameObject.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(GameObject.Find("Dealer2CarSpawnPositionGameObject").transform);
					}	
				
					saves.Pause = true;
					DS.LoadDealerScreen();

					//Load Car
					if(other.name == "parking_spot_Dealer_1_Enter")
					{
						DS.LoadCarFromTrailer(DS.SlotNumberList[DS.ShowingCarNumber - 1],1);
					}
					if(other.name == "parking_spot_Dealer_2_Enter")
					{
						DS.LoadCarFromTrailer(DS.SlotNumberList[DS.ShowingCarNumber - 1],2);
					}
					
					MCS.OnFoot = true;
				}
				else{
					DS.enabled = false;
				}
			}
		}
		if(other.name == "parking_spot_GarageStoreCar")
		{
			GarageParkingSpot = true;

			// A free-ride car entering the garage spot puts the player on foot into the garage and
			// destroys this car object, so nothing after this call should rely on it.
			if(GetComponent<CarUserControl>().IsFreeRideCar == true)
			{
				if((MCS != null) && (MCS.GarageHouseAds != null))
				{
					MCS.GarageHouseAds.SetActive(true);
				}
				MCS.GoWalking();
				MCS.TempCharacter.GetComponent<PlayerMovement>().EnterGarage();
				Destroy(gameObject);
			}
		}

		// Hitting any of the nine named pedestrians marks it crashed and holds its death animation
		// on the last frame.
		if((other.name == "Pedestrian_1") || (other.name == "Pedestrian_2") || (other.name == "Pedestrian_3") || (other.name == "Pedestrian_4") || (other.name == "Pedestrian_5") || (other.name == "Pedestrian_6") || (other.name == "Pedestrian_7") || (other.name == "Pedestrian_8") || (other.name == "Pedestrian_9"))
		{
			other.gameObject.GetComponent<PedestrianScript>().Crashed = true;
			other.gameObject.GetComponent<Animation>().Play("death backward");
			other.gameObject.GetComponent<Animation>().wrapMode = WrapMode.ClampForever;
		}

		if(other.name == "StartMission_3")
		{
			if(MCS.MissionTaken == false)
			{
				StartMissionNow = true;
			}
			else{
				FinishingMissionNow = true;
			}
		}

		// Garage storage needs both HIT markers inside the garage spot. A trailer car is saved
		// into the next slot only while CarsInGarage < GarageSlots (for example, 2 of 3 goes to
		// slot 3). The score timer stops in either case.
		if((hit1 == true) && (hit2 == true) && (GarageParkingSpot == true))
		{
			GarageScript GS = UIROOT.GetComponent<GarageScript>();
			MCS.HasMission = false;
			GS.enabled = true;
			GS.CheckForCars();


			if(GS.CarsInGarage < GS.GarageSlots)
			{
				if(MCS.TempCarInTrailer != null)
				{
					GS.SaveCarInGarage((GS.CarsInGarage + 1),MCS.TempCarInTrailer.GetComponent<CarUserControl>());
					Destroy(MCS.TempCarInTrailer);
					MCS.TempCarInTrailer = null;
					MCS.MissionCar = null;

					// The ad is skipped while the tutorial UI exists, and the tutorial advances
					// from screen 9 to 10.
					if(GameObject.Find("NGUI_Tutorial") == null)
					{
						if(PlayerPrefs.GetInt("DisableAds") != 1)
						{
						Debug.Log ("parked car Ad");
						saves.ShowAdvertisement();
						}
					}

					int RandomSound = Random.Range(0,4);

					if(RandomSound == 0)
					{
						HCS.FinishSoundSource1.PlayOneShot(HCS.FinishSound1);
					}
					else if(RandomSound == 1)
					{
						HCS.FinishSoundSource2.PlayOneShot(HCS.FinishSound2);
					}
					else if(RandomSound == 2)
					{
						HCS.FinishSoundSource3.PlayOneShot(HCS.FinishSound3);
					}
					else if(RandomSound == 3)
					{
						HCS.FinishSoundSource1.PlayOneShot(HCS.FinishSound1);
					}
					else{
						HCS.FinishSoundSource2.PlayOneShot(HCS.FinishSound2);
					}

					if(GameObject.Find("NGUI_Tutorial") != null)
					{
						TutorialScript TU = UIROOT.GetComponent<TutorialScript>();
						if(TU.AtScreen == 9)
						{
							TU.NextTutorialScreen(10);
						}
					}
				}
			}

			GameObject.Find("ScoreCounterScript").GetComponent<score_counter>().StopTimer();
			GS.CheckForCars();
			GS.enabled = false;
		}

		// TempParkingSpot takes whichever trigger completed the three conditions, which can be a
		// HIT marker when that one is entered last.
		if((hit1 == true) && (hit2 == true) && (hitspot == true))
		{
			hitspot = true;
			TempParked = true;
			TempParkingSpot = other.gameObject;
			PlayerPrefs.SetInt("EnableRadar",0);
		}

		// Each coin adds 100 score and one star and updates both score counter fields. The coin is
		// destroyed so the same coin cannot count twice.
		if((other.name == "PickUpCoin") || (other.name == "Coin"))
		{
			CoinsCollected++;
			GameObject ScoreCounter = GameObject.Find("ScoreCounterScript");

			saves.current_score = saves.current_score + 100;
			ScoreCounter.GetComponent<score_counter>().RunningScore = saves.current_score;
			ScoreCounter.GetComponent<score_counter>().current_score = saves.current_score;

			saves.AddStar(1);
			GameObject Google = GameObject.Find("GoogleGamesManager");
			if(Google != null)
			{
				Google.GetComponent<GoogleScript>().CheckAchievements();
			}
			// AllCoinsCollected is set once the count reaches CoinArray.Length. The label shows
			// saves.StarsCollected over that same length.
			if(CoinsCollected >= CoinArray.Length)
			{
				PlayerPrefs.SetInt("AllCoinsCollected",1);
			}
			HCS.StarSoundSource.PlayOneShot(HCS.StarSound);

			GameObject CollectedStars = GameObject.Find("CollectedStarsLabel");
			CollectedStars.GetComponent<UILabel>().text = saves.StarsCollected.ToString() + "/" + CoinArray.Length;

			Destroy(other.gameObject);
		}
	}

	/// <summary>
	/// Mirrors OnTriggerEnter: leaving the mission trigger cancels either pending delay, and
	/// leaving HIT markers or the recorded spot undoes the parking state.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if(other.name == "StartMission_3")
		{
			FinishTimer = 0f;
			StartMissionNow = false;
			FinishingMissionNow = false;
		}

		if(other.name == "parking_spot_GarageStoreCar")
		{
			GarageParkingSpot = false;
		}
		
		if(other.name == "TrailerCarCheck")
		{
			if(GetComponent<CarUserControl>().IsFreeRideCar == false)
			{
				GetComponent<CarUserControl>().CanEnter = true;
			}
			InsideTrailer = false;
		}

		if(other.name == "HIT1")
		{
			hit1 = false;
		}
		if(other.name == "HIT2")
		{
			hit2 = false;
		}

		// Leaving the recorded trigger cancels the park and re-enables the radar. The countdown
		// value resets in Update once ObjectParked is also false.
		if((TempParkingSpot != null) && (other.name == TempParkingSpot.name))
		{
			UI_target = GameObject.Find("TimeLabel");
			
			UI_target.GetComponent<UILabel>().text = string.Empty;
			TempParked = false;
			PlayerPrefs.SetInt("EnableRadar",1);
		}
	}

	void OnCollisionEnter(Collision other)
	{
		// Collisions are ignored while paused or before GameSettings is found.
		if((GameSettings != null) && (saves.Pause == false))
		{
			// Touching the trailer switches the HUD camera to the trailer view, unless
			// MCS.StartSwitch is set.
			if((other.gameObject.name == "Trailer_1") && (MCS.StartSwitch == false))
			{
				OnTrailer = true;
				
				HCS.GotoBack = false;
				HCS.GotoFront = false;
				HCS.GotoLeft = false;
				HCS.GotoRight = false;
				HCS.GotoTop = false;
				HCS.GotoTrailerView = true;
			}

			if(other.gameObject.name == "AI_Car")
			{
				other.gameObject.GetComponent<CarAI_Basic>().Crashed = true;
			}

			// Any collider not in this list of car clones, trailer parts, ground and static level
			// pieces counts as a crash, but only when the health bar is off. The crash then fires
			// after Update's one-second delay.
			if((other.gameObject.name != "Car_1(Clone)") && (other.gameObject.name != "Car_2(Clone)") && (other.gameObject.name != "Car_3(Clone)")
			   && (other.gameObject.name != "Car_4(Clone)") && (other.gameObject.name != "Car_5(Clone)") && (other.gameObject.name != "Car_6(Clone)")
			   && (other.gameObject.name != "Car_7(Clone)") && (other.gameObject.name != "Car_8(Clone)") && (other.gameObject.name != "Car_9(Clone)")
			   && (other.gameObject.name != "Car_10(Clone)") && (other.gameObject.name != "Car_11(Clone)") && (other.gameObject.name != "Car_12(Clone)")
			   && (other.gameObject.name != "Car_13(Clone)") && (other.gameObject.name != "Car_14(Clone)") && (other.gameObject.name != "Car_15(Clone)")
			   && (other.gameObject.name != "Car_16(Clone)") && (other.gameObject.name != "Car_17(Clone)") && (other.gameObject.name != "Car_18(Clone)")
			   && (other.gameObject.name != "Car_19(Clone)") && (other.gameObject.name != "Car_20(Clone)") && (other.gameObject.name != "Car_21(Clone)")
			   && (other.gameObject.name != "Car_22(Clone)") && (other.gameObject.name != "Car_23(Clone)") && (other.gameObject.name != "Car_24(Clone)")
			   && (other.gameObject.name != "Trailer_1") && (other.gameObject.name != "TrailerBody") && (other.gameObject.name != "Plane") && (other.gameObject.name != "Terrain")
			   && (other.gameObject.name != "platform") && (other.gameObject.name != "rack_platform") && (other.gameObject.name != "WoodCrate")
			   && (other.gameObject.name != "LevelGround") && (other.gameObject.name != "LevelGroundinvis") && (other.gameObject.name != "PlayerCrate")
			   && (other.gameObject.name != "PlayerCrate_Col") && (other.gameObject.name != "ground") && (other.gameObject.name != "Car_4(Clone)") && 
			   (other.gameObject.name != "SideWalkCollider") && (other.gameObject.name != "Quad") && (other.gameObject.name != "WallCollider") && (other.gameObject.name != "ground 2") && (other.gameObject.name != "ground_collision_b") &&
			   (other.gameObject.name != "GarageTopLayer"))
			{
				if(GameSettings.GetComponent<GameSettings>().HealthBar == false)
				{
					CrashTimerBool = true;
				
					if(MCS.FlashBackCrash == false)
					{
						MCS.FlashBackCrash = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Leaving the trailer clears every view flag and then picks one by gear: GearMode 2 selects
	/// the front view, 1 the back view, and any other value leaves none.
	/// </summary>
	void OnCollisionExit(Collision other)
	{
		if(other.gameObject.name == "Trailer_1")
		{
			OnTrailer = false;
			GetComponent<CarUserControl>().CanEnter = true;
			
			HCS.GotoBack = false;
			HCS.GotoFront = false;
			HCS.GotoLeft = false;
			HCS.GotoRight = false;
			HCS.GotoTop = false;
			HCS.GotoTrailerView = false;
			
			if(GetComponent<CarController>().GearMode == 2)
			{
				HCS.GotoFront = true;
			}
			else if(GetComponent<CarController>().GearMode == 1)
			{
				HCS.GotoBack = true;
			}
		}
	}

	/// <summary>
	/// Shrinks the bar in proportion to damage. Example: HealthXScale 200, HealthOriginal 4 and
	/// Precent 1 remove round(50) = 50 pixels. The value 123456 instead sets the bar back to its
	/// full width.
	/// </summary>
	public void ChangeHealthBarWidth(int Precent)
	{
		if(HealthBar == null)
		{
			HealthBar = GameObject.Find("HealthBar");
		}

		if(Precent == 123456)
		{
			HealthBar.GetComponent<UITexture>().width = Mathf.RoundToInt(HealthXScale);
		}
		else{
			int Ammount = Mathf.RoundToInt((HealthXScale/HealthOriginal) * (Precent) );

			HealthBar.GetComponent<UITexture>().width -= Ammount;
		}
	}

	/// <summary>
	/// Health and bar width drop by the same amount. Reaching zero or below only schedules the
	/// crash through Update's delay.
	/// </summary>
	public void DamageCar(int Precent)
	{
		HealthAmmount -= Precent;
		ChangeHealthBarWidth(Precent);

		if(HealthAmmount <= 0)
		{
			CrashTimerBool = true;
		}
	}

	/// <summary>
	/// With ads enabled, every second game over shows an ad, counted in showadgameovern. Setting
	/// level_failed and Pause stops parking checks and countdowns in Update.
	/// </summary>
	void Crash()
	{
		Debug.Log ("Crashed");
		saves.TotalCarCrash++;
			GameObject Google = GameObject.Find("GoogleGamesManager");
		if(Google != null)
		{
		Google.GetComponent<GoogleScript>().CheckAchievements();
		}
		if(PlayerPrefs.GetInt("DisableAds") != 1)
		{
		PlayerPrefs.SetInt("showadgameovern",PlayerPrefs.GetInt("showadgameovern") + 1);
		if(PlayerPrefs.GetInt("showadgameovern") >= 2)
		{
			PlayerPrefs.SetInt("showadgameovern",0);
			Debug.Log ("Game Over Ad");
			saves.ShowAdvertisement();
		}
		}
		if(Analytics.gua != null)
		{
			Analytics.gua.sendEventHit("Levels",saves.PlayArea + "_" + saves.current_lvl, "Failed", 0);
		}

		Crashed = true;
		saves.Pause = true;
		saves.level_failed = true;
	}

	void GameOver()
	{
	}
	
	/// <summary>
	/// The label reads "3" above 2 s, "2" in (1, 2], "1" in (0, 1], and blank at 0 or below. At
	/// that point CarParked runs once, guarded by AddParkedSwitch.
	/// </summary>
	void ParkingCountDownFunction()
	{
		targetTime -= Time.deltaTime;

		if(CountdownLabel == null)
		{
			CountdownLabel = GameObject.Find("TimeLabel");
		}
		if(targetTime > 2)
		{
			CountdownLabel.GetComponent<UILabel>().text = "3";	
		}
		else if((targetTime > 1) && (targetTime <= 2))
		{
			CountdownLabel.GetComponent<UILabel>().text = "2";	
		}
		else if((targetTime <= 1) && (targetTime > 0))
		{
			CountdownLabel.GetComponent<UILabel>().text = "1";	
		}
		else
		{
			CountdownLabel.GetComponent<UILabel>().text = string.Empty;
			
			if(AddParkedSwitch == false)
			{
				AddParkedSwitch = true;
				CarParked();
			}
		}
	}
}
