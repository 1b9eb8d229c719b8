/*
 * Runs one play session in a driving and parking level. It decides whether the player starts in a
 * car, a truck, a forklift or on foot, builds the scene over several frames in StartGame, and then
 * switches between driving and walking by toggling physics, wheel components, cameras and touch
 * controls. Two coroutines, started on timers from FixedUpdate, move off-screen AI cars and
 * pedestrians to waypoints around the player. Start must run CheckStartingVehicle before
 * StartGame, because StartGame reads the StartAs flags it sets. Missions, payouts and jail are
 * handled through shared public state such as TempCar, TempCharacter, CarType, OnFoot and the
 * mission flags.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MainCarScript : MonoBehaviour {
	public Save_score saves;
	public AreaManager AM;
	
	public int CarMode = 1;
	
	[HideInInspector]
	public MenuSettings MS;
	[HideInInspector]
	public GameObject[] GMs;
	public GameObject DriveCamera;
	public GameObject WalkingCamera;
	[HideInInspector]
	public GameObject CurrentGangsterMission;
	/// <summary>
	/// Number of parks already completed in this level. It indexes the per-level start table in
	/// CheckStartingVehicle and picks which spot ShowParkingSpot reveals (TimesParked + 1).
	/// </summary>
	public int TimesParked;
	public int RandomSpot;
	public bool MissionTaken;
	public GameObject PlayerCar;
	public bool HasPackage;
	/// <summary>
	/// Set only in ExitVehicle, when the car is left within 10 units of the active finish spot
	/// during mission type 2. FinishMission checks it before paying.
	/// </summary>
	public bool MissionCarInRange;
	public bool AlarmActive;
	[HideInInspector]
	public bool Picklocking;
	public bool OnFoot;
	public GameObject PicklockingScreen;
	public GameObject JailScreen;
	[HideInInspector]
	public bool MissionFinishSet;
	[HideInInspector]
	public GameObject MissionFinishGO;
	public bool InJail;
	public bool HasMission;
	public bool ActivateFlashBack;
	[HideInInspector]
	public bool FlashBackCrash;
	[HideInInspector]
	public bool FlashBackDrive;
	[HideInInspector]
	public bool FBD;
	[HideInInspector]
	public bool HasCar;
	[HideInInspector]
	public bool HasTrailer;
	[HideInInspector]
	public bool HasTruck;
	[HideInInspector]
	public bool HasForkLift;
	public Texture2D APzero;
	[HideInInspector]
	public GameObject[] ParkingSpotArray;
	[HideInInspector]
	public GameObject LevelObjects;
	/// <summary>
	/// Looked up by name in Start, and also in CheckStartingVehicle when that runs while this is
	/// still null. Most setup reads its GameSettings component, so the scene must contain an object
	/// named GAME_SETTINGS.
	/// </summary>
	private GameObject GameSettings;
	[HideInInspector]
	public bool HasGangsterMission;
	[HideInInspector]
	public GameObject TempCharacter;
	/// <summary>
	/// The vehicle being driven or last left. VehicleFunction reassigns it, and for trucks it ends
	/// up pointing at Truck_1 rather than the prefab root.
	/// </summary>
	public GameObject TempCar;
	public GameObject MissionCar;
	public GameObject MissionPackage;
	[HideInInspector]
	public GameObject TempCarInTrailer;
	private GameObject TempCarMCS;
	[HideInInspector]
	public GameObject TempTruck;
	[HideInInspector]
	public GameObject TempTrailer;
	[HideInInspector]
	public GameObject TempForkLift;
	[HideInInspector]
	public GameObject TempLevel;
	[HideInInspector]
	public GameObject TruckClosedDoor;
	[HideInInspector]
	public GameObject TruckOpenDoor;
	[HideInInspector]
	public GameObject TruckRamp;
	/// <summary>
	/// Copied from GameSettings in Start. While it is false, FixedUpdate never starts the traffic
	/// or pedestrian coroutines.
	/// </summary>
	private bool GameHasTraffic;
	[HideInInspector]
	public GameObject[] MissionsParticleList;
	private GameObject[] PackageSpawnList;
	/// <summary>
	/// Filled one second into StartGame. CheckTraffic iterates it only after WaypointList exists,
	/// and WaypointList is found later, in StartAFTERCOROUTINE.
	/// </summary>
	private GameObject[] AI_Car_List;
	private GameObject[] Pedestrian_List;
	private GameObject[] WaypointList;
	private GameObject[] WaypointListPedestrian;
	/// <summary>
	/// Camera frustum planes, recomputed at the start of each CheckTraffic or CheckPedestrians
	/// pass. The same planes are then reused for every frame that pass spans.
	/// </summary>
	private Plane[] planes;
	public bool DrivingMissionCar;
	/// <summary>
	/// Seconds counted since StartSwitch was raised. FixedUpdate hands control over once this
	/// passes 2.
	/// </summary>
	private float SecToStart;
	[HideInInspector]
	public bool StartSwitch;
	/// <summary>
	/// Only CheckStartingVehicle sets these four flags, and it never clears them. With one table
	/// value, or one GameSettings flag, at most one of them becomes true.
	/// </summary>
	private bool StartAsCar;
	private bool StartAsTruck;
	private bool StartAsForkLift;
	private bool StartAsCharacter;
	public GameObject NGUI_CasinoScreen;
	private TutorialScript TUT;
	private HUD_CameraScript HCS;
	private ProtectCameraFromWallClip PCFW;
	public GameObject GarageHouseAds;
	public GameObject PauseMenuHouseAds;
	public GameObject ShopMenuHouseAds;
	public GameObject DealerMenuHouseAds;
	/// <summary>
	/// Spawn spots tagged CarSpawnSpot_1, found in StartGame. Every RandomStart range in
	/// SpawnDrivableCar draws from this array.
	/// </summary>
	private GameObject[] CSP1;
	/// <summary>
	/// Counts fixed steps, not seconds.
	/// </summary>
	private int TaxiTimer;
	[HideInInspector]
	public bool TaxiMissionTaken;
	/// <summary>
	/// Holds the three-letter name prefix of the entered vehicle: "Car", "Tru" or "For". It decides
	/// the camera distance, whether the Rigidbody is kept, and the truck and trailer handling.
	/// </summary>
	[HideInInspector]
	public string CarType = "";
	/// <summary>
	/// Selects which gate FinishMission checks: 1 needs HasPackage, 2 needs MissionCarInRange, 3
	/// needs TaxiMissionTaken, 4 needs every target dead.
	/// </summary>
	public int CurrentMissionType = 1;
	[HideInInspector]
	public int MissionFinish = 10;
	public string CurrentMissionText = "";
	/// <summary>
	/// Start values below the thresholds of 4 and 2, so the first traffic pass comes about 1 s and
	/// the first pedestrian pass about 0.5 s after checks begin.
	/// </summary>
	private float TrafficCheckTimer = 3.0f;
	private float PedestrianCheckTimer = 1.5f;
	private bool SwitchPressed;
	
	/// <summary>
	/// GetKeyDown is true only in the frame the key goes down, and FixedUpdate may run zero or
	/// several times per frame. Latching the press in a flag keeps it until the next fixed step
	/// consumes it.
	/// </summary>
	private void Update(){
		if(Input.GetKeyDown(KeyCode.Space)){
			SwitchPressed = true;
		}
	}
	
	private void FixedUpdate(){
		
		if(SwitchPressed)
		{
			// Cleared before acting so a single press toggles only once, even if ExitVehicle
			// refuses because the car is still moving.
			SwitchPressed = false;
			Debug.Log("SWITCHING CAR MODE");
			if(!OnFoot){
				ExitVehicle();
			}
			else if(OnFoot){
					EnterVehicle();
			}
		}
		
		// No traffic or pedestrian recycling while the tutorial is active. Time.deltaTime inside
		// FixedUpdate gives the fixed step length, so these timers count real game seconds.
		if(GameHasTraffic && !TUT.TutorialIsActive){
			TrafficCheckTimer+= Time.deltaTime;
			if(TrafficCheckTimer > 4.0f){
					TrafficCheckTimer = 0.0f;
					StartCoroutine(CheckTraffic());
			}
			
			PedestrianCheckTimer+= Time.deltaTime;
			if(PedestrianCheckTimer > 2.0f){
					PedestrianCheckTimer = 0.0f;
					StartCoroutine(CheckPedestrians());
			}
		}
		
		// StartSwitch is raised at the end of StartGame. Two seconds later StartCarFunction gives
		// the player control, and it also clears the flag so this branch stops.
		if(StartSwitch){
			SecToStart+= Time.deltaTime;
			if(SecToStart>2.0f){
				StartSwitch = false;
				StartCarFunction();
			}
		}
		
		// The taxi mission counts as picked up after 10 fixed steps, which is 0.2 s at a 0.02 s
		// step. After that FinishMission type 3 pays out.
		if(MissionTaken && CurrentMissionType == 3 && !TaxiMissionTaken){
			TaxiTimer++;
			if(TaxiTimer >= 10){
					TaxiTimer = 0;
					TaxiMissionTaken = true;
			}
		}
		
	}
	
	private void Start(){
		CheckStartingVehicle();
		
		//FLASHBACK RESET
		saves.FlashBackUsed = false;
		saves.StarsCollected = 0;
		
		MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();
		
		HCS = GameObject.Find("UI Root").GetComponent<HUD_CameraScript>();
		
		// PCFW sits on the child rig. CameraFunction rewrites its originalDist on every call, so
		// it has to be found here before StartGame runs.
		PCFW = transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>();
		
		//TUT
		TUT = GameObject.Find("UI Root").GetComponent<TutorialScript>();

		UnityEngine.PlayerPrefs.SetInt("ActivateFlashBack",0);
		
		GameSettings = GameObject.Find("GAME_SETTINGS");

		LevelObjects = GameObject.Find("LevelObjects");
		ParkingSpotArray = GameObject.FindGameObjectsWithTag("ParkingSpot");
		
		
		WaypointListPedestrian = GameObject.FindGameObjectsWithTag("WaypointPedestrian");
		
		
		// Throws if GAME_SETTINGS is missing, because this and later calls dereference its
		// component without a check.
		GameHasTraffic = GameSettings.GetComponent<GameSettings>().Traffic;
		
		
		
		// Choosing a random level after CheckStartingVehicle still works, because the random-level
		// branch of that method does not read current_lvl.
		if(MS.RandomLevels){
			NewRandomLevel();
		}
		
		GameObject.Find("MenuSong").GetComponent<MenuSongScript>().SwitchToGameMusic();
		
		if(UnityEngine.PlayerPrefs.GetInt("TutorialFinished") == 0){
			Debug.Log("Starting Tutorial!");
			GameObject.Find("UI Root").GetComponent<TutorialScript>().StartTutorial();
		}
		
		// Runs across several frames, so the fields it fills (lists, TempCar, CSP1, GMs) are not
		// ready right after Start returns.
		StartCoroutine(StartGame());
		
		AppLovin.PreloadInterstitial();
	}
	
	private void StartAFTERCOROUTINE(){
		
		// Keeps the game paused until StartCarFunction clears it two seconds later, or leaves it
		// paused while the tutorial runs.
		saves.Pause = true;
		
		GameObject Money = GameObject.Find("MoneyLabel");
		Money.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
		
		
		GameObject Level = GameObject.Find("LevelLabel");
		// Pads one-digit levels to two characters, e.g. level 7 shows as "07".
		if(saves.current_lvl < 10){
			Level.GetComponent<UILabel>().text = "0"+saves.current_lvl.ToString();
		}else{
			Level.GetComponent<UILabel>().text = (saves.current_lvl)+"";
		}	
		
		
		//saves let the game know you have played another level!
		saves.TotalLevelsPlayed++;
		
		
		// Persists the incremented TotalLevelsPlayed right away.
		saves.save_on_android();
		// Waypoints are looked up only here, so CheckTraffic skips its work until StartGame has
		// finished.
		WaypointList = GameObject.FindGameObjectsWithTag("Waypoint");
		// "Start" clears every HUD camera direction, sets the wide 25-unit distance and poses the
		// pivot at HCS.StartCamPosition.
		CameraFunction("Start");
		
		
		if(!MS.ChooseLevelInGame && GameObject.Find("Arrow").GetComponent<DirectionalArrow>()){
			
			
		}
	}
	
	public void NewRandomLevel(){
		// The first five levels are played in order, e.g. TotalFinishedLevels 3 gives level 4.
		// After that a level is drawn from 6 to 199, since the integer Random.Range excludes its
		// upper bound.
		if(saves.TotalFinishedLevels < 5)
		{
			saves.current_lvl = saves.TotalFinishedLevels + 1;
		}
		else
		{
			
			saves.current_lvl = UnityEngine.Random.Range(6, 200);
		}
	}
	
	/// <summary>
	/// Reveals only the next spot, named "parking_spot_&lt;level&gt;_&lt;TimesParked+1&gt;". For
	/// example, level 12 with no parks yet shows "parking_spot_12_1" and enables its HIT1 and HIT2
	/// trigger boxes.
	/// </summary>
	public void ShowParkingSpot(){
		if(!MS.ChooseLevelInGame){
			// ParkingSpotArray was filled in Start while the spots were still active.
			// FindGameObjectsWithTag skips inactive objects, so these cached references are the
			// only way to reach spots that HideParkingSpots has turned off.
			for(int i = 0; i < ParkingSpotArray.Length;i++){
				if(ParkingSpotArray[i].name == "parking_spot_"+saves.current_lvl+"_"+(TimesParked+1) ){
					Transform ChildParkingSpot = ParkingSpotArray[i].transform.Find("HIT1");
					ChildParkingSpot.GetComponent<BoxCollider>().enabled = true;
					Transform ChildParkingSpotB = ParkingSpotArray[i].transform.Find("HIT2");
					ChildParkingSpotB.GetComponent<BoxCollider>().enabled = true;
					 
					ParkingSpotArray[i].gameObject.SetActive(true);
				}
			}
		}
	}
	
	public void HideParkingSpots(){
		if(GameSettings){
			// With MakeSpotsVisible set, every spot stays shown and clickable. Otherwise all are
			// hidden and StartGame then calls ShowParkingSpot to bring back the current one.
			if(!GameSettings.GetComponent<GameSettings>().MakeSpotsVisible){
				for(int i = 0; i < ParkingSpotArray.Length;i++){
					
					Transform ChildParkingSpot = ParkingSpotArray[i].transform.Find("HIT1");
					ChildParkingSpot.GetComponent<BoxCollider>().enabled = false;
					Transform ChildParkingSpotB = ParkingSpotArray[i].transform.Find("HIT2");
					ChildParkingSpotB.GetComponent<BoxCollider>().enabled = false;
		
					ParkingSpotArray[i].gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void AddLevelObjects(){
		if(GameSettings.GetComponent<GameSettings>().HasLevelObjects){
			if(!MS.RandomLevels){
				// Loads "Levels/Level_<PlayArea>/LevelObjects_<level>" from Resources; both
				// branches use the same path. A missing asset makes Instantiate fail on a null
				// original.
				TempLevel = (GameObject)Instantiate(Resources.Load("Levels/Level_"+saves.PlayArea+"/LevelObjects_"+saves.current_lvl, typeof(GameObject)));
			}else{
				TempLevel = (GameObject)Instantiate(Resources.Load("Levels/Level_"+saves.PlayArea+"/LevelObjects_"+saves.current_lvl, typeof(GameObject)));
			}
			TempLevel.transform.position = new Vector3(0.0f,0.0f,0.0f);
		}
	}
	
	/// <summary>
	/// Moves the starting vehicle onto the level's start spot, copying the spot's yaw but keeping
	/// the vehicle's own pitch and roll.
	/// </summary>
	private void SetCarPosition(){
		Vector3 tempr = Vector3.zero;
		
		TempCar.transform.position = GameObject.Find("parking_spot_"+saves.current_lvl+"_"+GameSettings.GetComponent<GameSettings>().StartAtSpot).transform.position;
		tempr = TempCar.transform.rotation.eulerAngles;
		tempr.y = GameObject.Find("parking_spot_"+saves.current_lvl+"_"+GameSettings.GetComponent<GameSettings>().StartAtSpot).transform.rotation.eulerAngles.y;
		TempCar.transform.eulerAngles = tempr;
		// For a truck the whole TruckTrailerPrefab is positioned first. After that, TempCar is
		// switched to the scene object named Truck_1 so later calls drive the truck itself.
		if(CarType == "Tru")
		{
			TempCar = GameObject.Find("Truck_1");
		}
	}
	
	/// <summary>
	/// Hands control from the vehicle to a freshly spawned character. VehicleFunction(false) runs
	/// first so the character can be placed beside TempCar while TempCar still points at the
	/// vehicle just left.
	/// </summary>
	public void GoWalking(){
		
		VehicleFunction(TempCar, false);
		
		WalkingCharFunction(true);
		CarControlsFunction(false);
		WalkingControlsFunction(true);
		OnFoot = true;
		GameObject.Find("MiniMap").GetComponent<UIMiniMap>().target = TempCharacter.transform;
		HCS.WorldMap.GetComponent<UIWorldMap>().target = TempCharacter.transform;
		GameObject CarCameraRig_Parent = GameObject.Find("Car Camera Rig1").transform.Find("Pivot").gameObject;
		GameObject CarCameraRig_Pivot = GameObject.Find("Car Camera Rig1").transform.Find("Pivot").transform.Find("Pivot").gameObject;
		CameraFunction("Back");
		
		// Gangster missions are fought on foot, so the weapon buttons come back and the character
		// rescans for targets on every exit.
		if(HasGangsterMission){
			HCS.Weapon_1_Btn.SetActive(true);
			HCS.Weapon_2_Btn.SetActive(true);
			HCS.Weapon_3_Btn.SetActive(true);
			HCS.FireButton.SetActive(true);
			HCS.CamBackToPlayerButton.SetActive(true);
			HCS.SwitchTargetButton.SetActive(true);
			
			TempCharacter.GetComponent<PlayerShooting>().SearchTargets();
		}
	}
	public void ExitVehicle(){
		// The player can only step out below 2 units per second. Faster than that, nothing happens
		// and OnFoot stays false.
		if(TempCar.GetComponent<Rigidbody>().velocity.magnitude < 2.0f)
		{
			
			// Proximity for mission type 2 is judged only at the moment of exit, using the 10-unit
			// radius around the current finish spot.
			if(Vector3.Distance(TempCar.transform.position, MissionsParticleList[MissionFinish].transform.position) <= 10.0f && CurrentMissionType == 2){
				MissionCarInRange = true;
			}else{
				MissionCarInRange = false;
			}
			GoWalking();
			DrivingMissionCar = false;
		}
	}
	
	/// <summary>
	/// Overide 1–3 force the car, truck or forklift path whatever the vehicle is named, and 4 sends
	/// the player straight back to walking. The default 0 picks the path from the first three
	/// letters of the vehicle name.
	/// </summary>
	public void EnterVehicle(int Overide = 0){
			GameObject[] VehicleArray = GameObject.FindGameObjectsWithTag("Player");
			// The character is re-found by its clone name because GetClosestObject measures from
			// TempCharacter.
			TempCharacter = GameObject.Find("CharacterPrefab(Clone)");
			GameObject ClosestVehicle = GetClosestObject(VehicleArray);
			if(ClosestVehicle != null)
			{
				// A locked vehicle opens the picklocking screen instead. The character stays, and
				// entry happens on a later press once UnlockCar has cleared CarLocked.
				if(ClosestVehicle.GetComponent<CarUserControl>().CarLocked)
				{
					PicklockFuction(ClosestVehicle);
				}
				else
				{
					// The character is destroyed before the vehicle is activated, so during
					// driving TempCharacter refers to a destroyed object.
					WalkingCharFunction(false);
					
					// Substring(0,3) throws for names shorter than three characters. The checks
					// are separate ifs, so a later match overwrites CarType set by an earlier one.
					if(ClosestVehicle.name.Substring(0,3) == "Car" || Overide == 1){
						CarType = "Car";
						OnFoot = false;
						VehicleFunction(ClosestVehicle, true);
					}
					if(ClosestVehicle.name.Substring(0,3) == "Tru" || Overide == 2){
						CarType = "Tru";
						OnFoot = false;
						VehicleFunction(ClosestVehicle, true);
					}
					if(ClosestVehicle.name.Substring(0,3) == "For" || Overide == 3){
						CarType = "For";
						OnFoot = false;
						VehicleFunction(ClosestVehicle, true);
					}
					
					if(Overide == 4){
						GoWalking();
					}
					else{
						CarControlsFunction(true);
						WalkingControlsFunction(false);
						OnFoot = false;
					}
				}
				
			}
	}
	
	
	/// <summary>
	/// With SET true, this spawns the player character and points the walking camera at it. With
	/// SET false, it destroys the current character if there is one.
	/// </summary>
	public void WalkingCharFunction(bool SET){
			if(SET){
				TempCharacter = (GameObject) Instantiate(Resources.Load("Cars/CharacterPrefab", typeof(GameObject)));
				if(TempCar != null){
					TempCharacter.transform.position = TempCar.transform.position;
					TempCharacter.transform.rotation = Quaternion.Euler(0,TempCar.transform.eulerAngles.y,0);
					TempCharacter.transform.Translate(Vector3.left * 2);
					TempCharacter.transform.position = new Vector3(TempCharacter.transform.position.x, 1, TempCharacter.transform.position.z);
				}
				else if(TempCar == null && StartAsCharacter){
					// With no vehicle, the spawn point follows a priority order: jail return
					// first, then garage, then an unfinished tutorial, then the default spawn.
					// StartGame clears the JailSpawn and SpawnAtGarage flags after the first load.
					if(UnityEngine.PlayerPrefs.GetInt("JailSpawn") == 1){
						TempCharacter.transform.position = new Vector3(GameObject.Find("JailPlayerSpawnPosition").transform.position.x,1,GameObject.Find("JailPlayerSpawnPosition").transform.position.z);
					}else if(UnityEngine.PlayerPrefs.GetInt("SpawnAtGarage") == 1){
						TempCharacter.transform.position = new Vector3(GameObject.Find("GarageSpawnPosition").transform.position.x,1,GameObject.Find("GarageSpawnPosition").transform.position.z);
					}else if(UnityEngine.PlayerPrefs.GetInt("TutorialFinished") == 0){
						TempCharacter.transform.position = new Vector3(GameObject.Find("TutorialPlayerSpawnPosition").transform.position.x,1,GameObject.Find("TutorialPlayerSpawnPosition").transform.position.z);
					}else{
						TempCharacter.transform.position = new Vector3(GameObject.Find("PlayerSpawnPosition").transform.position.x,1,GameObject.Find("PlayerSpawnPosition").transform.position.z);
					}	
				}
				TempCharacter.transform.rotation = Quaternion.Euler(0,0,0);
				// Freezing all rotation axes keeps the physics character upright.
				TempCharacter.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
				GameObject.Find("UICamera").camera.enabled = false;
				WalkingCamera.SetActive(true);
				DriveCamera.SetActive(false);
				// Both the follow and look-at targets are the child named "Kenzo", so the prefab
				// must contain that child.
				WalkingCamera.GetComponent<SmoothFollowCS>().target = TempCharacter.transform.Find("Kenzo");
				WalkingCamera.GetComponent<SmoothFollowCS>().targetToLookAt = TempCharacter.transform.Find("Kenzo");
				
				GameObject.Find("UICamera").camera.enabled = true;
				
				// Outside a gangster mission the weapon buttons are hidden whenever a character
				// spawns.
				if(!HasGangsterMission){
					HCS.Weapon_1_Btn.SetActive(false);
					HCS.Weapon_2_Btn.SetActive(false);
					HCS.Weapon_3_Btn.SetActive(false);
					HCS.FireButton.SetActive(false);
					HCS.CamBackToPlayerButton.SetActive(false);
					HCS.SwitchTargetButton.SetActive(false);
				}
			}
			else if(!SET && TempCharacter != null){
				Destroy(TempCharacter);	
			}
	}
	

	/// <summary>
	/// Turns the given vehicle into the driven vehicle (SET true) or parks it (SET false). It
	/// toggles its Rigidbody, wheels, controllers and audio, and for trucks it also handles the
	/// trailer and the doors.
	/// </summary>
	public void VehicleFunction(GameObject Vehicle, bool SET)
	{
		// All three branches assign Vehicle. If CarType is anything else, for example still "",
		// TempCar is not replaced and the rest of the method acts on the previous TempCar.
		if(CarType == "Car")
		{
			TempCar = Vehicle;
		}
		if(CarType == "Tru")
		{
			TempCar = Vehicle;
		}
		if(CarType == "For")
		{
			TempCar = Vehicle;
		}
		
		if(SET)
		{
			
			// Cars and forklifts lose their Rigidbody when parked, so entering re-creates it and
			// detaches them from any trailer parent. The truck keeps its body and is frozen with
			// isKinematic further down instead.
			if(CarType != "Tru")
			{
				TempCar.transform.parent = null;
				if(TempCar.GetComponent<Rigidbody>() == null)
				{
					TempCar.AddComponent<Rigidbody>();
				}
				
			}
			
			
			
			CameraFunction("Back");
			
			// Clears the FreezeAll constraints and the disabled gravity that StartGame and
			// SpawnDrivableCar put on vehicles waiting to be driven.
			TempCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			TempCar.GetComponent<Rigidbody>().useGravity = true;
		}
		else{
			// A car left inside the trailer is parented to Trailer_1 so it moves with the trailer,
			// and it is remembered in TempCarInTrailer.
			if(TempCar.GetComponent<ParkingSpot>().InsideTrailer){
				TempCar.transform.parent = GameObject.Find("Trailer_1").transform;
				TempCarInTrailer = TempCar;
			}
			else{
				TempCarInTrailer = null;
			}
			if (CarType != "Tru")
			{
    			Destroy(TempCar.GetComponent<Rigidbody>());
			}	
		}
		
		

		TempCar.GetComponent<CarUserControl>().CarActive = SET;	
		
		
		TempCar.transform.Find("Wheel Hub Back Left").GetComponent<WheelCollider>().enabled = SET;
		TempCar.transform.Find("Wheel Hub Back Right").GetComponent<WheelCollider>().enabled = SET;
		TempCar.transform.Find("Wheel Hub Front Left").GetComponent<WheelCollider>().enabled = SET;
		TempCar.transform.Find("Wheel Hub Front Right").GetComponent<WheelCollider>().enabled = SET;
		
		TempCar.transform.Find("Wheel Hub Back Left").GetComponent<Wheel>().enabled = SET;
		TempCar.transform.Find("Wheel Hub Back Right").GetComponent<Wheel>().enabled = SET;
		TempCar.transform.Find("Wheel Hub Front Left").GetComponent<Wheel>().enabled = SET;
		TempCar.transform.Find("Wheel Hub Front Right").GetComponent<Wheel>().enabled = SET;
		
		// Every enter and exit resets the gear to mode 1 and the HUD gearbox sprite to
		// "gearboxGo".
		TempCar.GetComponent<CarController>().GearMode = 1;
		
		GameObject.Find("GearBoxbg").GetComponent<UISprite>().spriteName = "gearboxGo";
		
		TempCar.GetComponent<CarUserControl>().LenseFlare_1.SetActive(false);
		TempCar.GetComponent<CarUserControl>().LenseFlare_2.SetActive(false);
		
		
		// Parking stops each audio source that exists. Entering restarts them, but only when the
		// engine source is present.
		if(!SET)
		{
			if(TempCar.GetComponent<CarAudio>().EngineSource != null){
				TempCar.GetComponent<CarAudio>().EngineSource.Stop();
			}
			if(TempCar.GetComponent<CarAudio>().BrakeSource != null){
				TempCar.GetComponent<CarAudio>().BrakeSource.Stop();
			}
			if(TempCar.GetComponent<CarAudio>().ThrottleSource != null){
				TempCar.GetComponent<CarAudio>().ThrottleSource.Stop();
			}
			if(TempCar.GetComponent<CarAudio>().skidSource != null){
				TempCar.GetComponent<CarAudio>().skidSource.Stop();
			}
		}
		else if(TempCar.GetComponent<CarAudio>().EngineSource != null)
		{
			
			if(TempCar.GetComponent<CarAudio>().EngineSource != null){
				TempCar.GetComponent<CarAudio>().EngineSource.Play();
			}
			if(TempCar.GetComponent<CarAudio>().BrakeSource != null){
				TempCar.GetComponent<CarAudio>().BrakeSource.Play();
			}
			if(TempCar.GetComponent<CarAudio>().ThrottleSource != null){
				TempCar.GetComponent<CarAudio>().ThrottleSource.Play();
			}
			if(TempCar.GetComponent<CarAudio>().skidSource != null){
				TempCar.GetComponent<CarAudio>().skidSource.Play();
			}
		}
		
		
		
		
		
		TempCar.GetComponent<CarController>().enabled = SET;
		TempCar.GetComponent<CarUserControl>().enabled = SET;
		TempCar.GetComponent<CarAudio>().enabled = SET;
		TempCar.GetComponent<ParkingSpot>().enabled = SET;
		
		if(CarType == "Tru")
		{
			// The trailer is looked up by name on each call. HasTrailer is never cleared here, so
			// once a trailer has been found the TempTrailer reference is reused.
			if(GameObject.Find("Trailer_1"))
			{
				HasTrailer = true;
				TempTrailer = GameObject.Find("Trailer_1");
			}
			
			if(HasTrailer){
				if(SET)
				{
					// A hinge is added only when the trailer has none, so repeated entries do not
					// stack joints through AttachTrailer.
					if(TempTrailer.GetComponent<HingeJoint>() == null)
					{
						if(SET){
							
							AttachTrailer();
						}
					}
					
				}
				
				TempTrailer.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				TempTrailer.GetComponent<Rigidbody>().isKinematic = !SET;
				
				TempTrailer.transform.Find("Wheel Hub Back Left").GetComponent<WheelCollider>().enabled = SET;
				TempTrailer.transform.Find("Wheel Hub Back Right").GetComponent<WheelCollider>().enabled = SET;
				// The trailer's front wheel colliders and Wheel scripts are always off; only its
				// rear pair follows SET.
				TempTrailer.transform.Find("Wheel Hub Front Left").GetComponent<WheelCollider>().enabled = false;
				TempTrailer.transform.Find("Wheel Hub Front Right").GetComponent<WheelCollider>().enabled = false;
		
				TempTrailer.transform.Find("Wheel Hub Back Left").GetComponent<Wheel>().enabled = SET;
				TempTrailer.transform.Find("Wheel Hub Back Right").GetComponent<Wheel>().enabled = SET;
				TempTrailer.transform.Find("Wheel Hub Front Left").GetComponent<Wheel>().enabled = false;
				TempTrailer.transform.Find("Wheel Hub Front Right").GetComponent<Wheel>().enabled = false;
				
				TempCar.GetComponent<Rigidbody>().isKinematic = !SET;
				// Leaving the truck during a mission opens the doors and lowers the ramp. Entering
				// always closes them. Leaving with no mission leaves the doors as they were.
				if(HasMission && !SET)
				{
					TruckOpenDoor.SetActive(!SET);
					TruckClosedDoor.SetActive(SET);
					TruckRamp.SetActive(!SET);
				}
				else if(SET)
				{
					TruckOpenDoor.SetActive(!SET);
					TruckClosedDoor.SetActive(SET);
					TruckRamp.SetActive(!SET);
				}
			}
		}
		// Entering the mission car triggers an ad and picks the finish spot. EnableMissionFinish
		// does nothing after the first time, because MissionFinishSet stays true.
		if(SET && TempCar == MissionCar)
		{
			DrivingMissionCar = true;
			saves.ShowAdvertisement();
			EnableMissionFinish();
		}
		
		if(SET)
		{
			GameObject.Find("MiniMap").GetComponent<UIMiniMap>().target = TempCar.transform;
			HCS.WorldMap.GetComponent<UIWorldMap>().target = TempCar.transform;
		}
		
		// Tutorial assignment 6 advances on any call, whether the vehicle is entered or left.
		if(TUT.TutorialIsActive && TUT.AtAssignment == 6)
		{
			TUT.NextTutorialAssignment();
		}
	}
	
	/// <summary>
	/// Toggles the driving HUD (steering, brake, gas, gearbox, top camera) and sets the on-foot
	/// joystick to the opposite state. WalkingControlsFunction(x) produces the same state as
	/// CarControlsFunction(!x).
	/// </summary>
	public void CarControlsFunction(bool SET){
		GameObject.Find("SteeringWheel").GetComponent<BoxCollider>().enabled = SET;
		GameObject.Find("steeringwheelbg").GetComponent<UISprite>().enabled = SET;
		
		GameObject.Find("BrakeButton").GetComponent<BoxCollider>().enabled = SET;
		GameObject.Find("brakebg").GetComponent<UISprite>().enabled = SET;
		
		GameObject.Find("GasButton").GetComponent<BoxCollider>().enabled = SET;
		GameObject.Find("gasbg").GetComponent<UISprite>().enabled = SET;
		
		GameObject.Find("GearBox").GetComponent<BoxCollider>().enabled = SET;
		GameObject.Find("GearBoxbg").GetComponent<UISprite>().enabled = SET;
		
		
		GameObject.Find("CamTop").GetComponent<BoxCollider>().enabled = SET;
		GameObject.Find("CamTopbg").GetComponent<UISprite>().enabled = SET;
		
		GameObject.Find("Single Joystick").GetComponent<GUITexture>().enabled = !SET;
		GameObject.Find("Single Joystick").GetComponent<Joystick>().enabled = !SET;
	
	}
	
	public void WalkingControlsFunction(bool SET){
		GameObject.Find("SteeringWheel").GetComponent<BoxCollider>().enabled = !SET;
		GameObject.Find("steeringwheelbg").GetComponent<UISprite>().enabled = !SET;
		
		GameObject.Find("BrakeButton").GetComponent<BoxCollider>().enabled = !SET;
		GameObject.Find("brakebg").GetComponent<UISprite>().enabled = !SET;
		
		GameObject.Find("GasButton").GetComponent<BoxCollider>().enabled = !SET;
		GameObject.Find("gasbg").GetComponent<UISprite>().enabled = !SET;
		
		GameObject.Find("GearBox").GetComponent<BoxCollider>().enabled = !SET;
		GameObject.Find("GearBoxbg").GetComponent<UISprite>().enabled = !SET;
		
		
		GameObject.Find("CamTop").GetComponent<BoxCollider>().enabled = !SET;
		GameObject.Find("CamTopbg").GetComponent<UISprite>().enabled = !SET;
		
		GameObject.Find("Single Joystick").GetComponent<GUITexture>().enabled = SET;
		GameObject.Find("Single Joystick").GetComponent<Joystick>().enabled = SET;
	
	}
	
	public void CameraFunction(String dir, bool FirstSet = false){
		
		// Follow distance depends on the vehicle: 7 for a car, 25 for a truck, 9 for a forklift.
		// On foot it is 6, which overrides these further down.
		if(CarType == "Car"){ PCFW.originalDist = 7.0f; }
		if(CarType == "Tru"){ PCFW.originalDist = 25.0f; }
		if(CarType == "For"){ PCFW.originalDist = 9.0f; }
		// The on-foot branch leaves the cameras as they are. The driving branch swaps to the drive
		// camera and needs TempCar to be non-null for the AutoCam target.
		if(OnFoot){
		}else{
			GameObject.Find("UICamera").camera.enabled = false;
			WalkingCamera.SetActive(false);
					
			HCS.Weapon_1_Btn.SetActive(false);
			HCS.Weapon_2_Btn.SetActive(false);
			HCS.Weapon_3_Btn.SetActive(false);
			HCS.FireButton.SetActive(false);
			HCS.CamBackToPlayerButton.SetActive(false);
			HCS.SwitchTargetButton.SetActive(false);
			DriveCamera.SetActive(true);
			transform.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(TempCar.transform);
			// The drive camera follows in FixedUpdate.
			transform.Find("Car Camera Rig1").GetComponent<AutoCam>().updateType = AbstractTargetFollower.UpdateType.FixedUpdate;
			GameObject.Find("UICamera").camera.enabled = true;
		}
		
		if(OnFoot){
			PCFW.originalDist = 6.0f;
		}
		
		// "Back", "Front" and "None" each reset every HUD camera direction flag, and "Back" and
		// "Front" then raise their own flag. Any other string leaves the flags untouched.
		if(dir == "Back"){
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoGarage = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoBack = true;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoFront = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoLeft = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoRight = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoTop = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoTrailerView = false;
		}
		
		if(dir == "Front"){
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoGarage = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoBack = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoFront = true;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoLeft = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoRight = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoTop = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoTrailerView = false;
		}
		
		if(dir == "None"){
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoGarage = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoBack = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoFront = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoLeft = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoRight = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoTop = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoTrailerView = false;
		}
		
		
		
		
		// "Start" first clears every direction through a "None" call, then widens the distance to
		// 25 and sets the inner pivot to the HUD's start angles.
		if(dir == "Start"){
			
				CameraFunction("None", true);
				
				PCFW.originalDist = 25.0f;
				
				transform.Find("Car Camera Rig1").transform.Find("Pivot").transform.Find("Pivot").transform.localEulerAngles = HCS.StartCamPosition;
		}
		
	}
	
	/// <summary>
	/// Joins Trailer_1 to Truck_1 with a hinge. It turns about the vertical axis, is limited to
	/// ±90°, and has a spring and damper of 0.0001 so it swings almost freely. Each call adds
	/// another HingeJoint, which is why VehicleFunction calls it only when none exists.
	/// </summary>
	public void AttachTrailer(){
		
		Debug.Log("Trailer_1");
		if(GameObject.Find("Trailer_1"))
		{
			HasTrailer = true;
			TempTrailer = GameObject.Find("Trailer_1");
		}
		if(HasTrailer){
			JointSpring MyJointSpring = new JointSpring();
			MyJointSpring.spring = 1.0f/10000.0f;
			MyJointSpring.damper = 1.0f/10000.0f;
			
			JointLimits MyJointLimits = new JointLimits();
			MyJointLimits.min = -90;
			MyJointLimits.max = 90;
			
			TempTrailer.AddComponent<HingeJoint>();
			TempTrailer.GetComponent<HingeJoint>().connectedBody = GameObject.Find("Truck_1").rigidbody;
			TempTrailer.GetComponent<HingeJoint>().axis = new Vector3(0,1,0);
			TempTrailer.GetComponent<HingeJoint>().useSpring = true;
			TempTrailer.GetComponent<HingeJoint>().spring = MyJointSpring;
			TempTrailer.GetComponent<HingeJoint>().useLimits = true;
			TempTrailer.GetComponent<HingeJoint>().limits = MyJointLimits;
		}
	}
	public void CheckStartingVehicle(){
		if(GameSettings == null){
			GameSettings = GameObject.Find("GAME_SETTINGS");
		}
		
		MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();
		
		if(!MS.RandomLevels){
			// The per-level table is read at [level − 1][TimesParked]. For example, level 3 before
			// any park reads StartAsVehicle[2].v[0]. A value of 1 means car, 2 truck, 3 forklift
			// and 4 on foot; a level of 0 or a park count past the row length throws.
			if(GameSettings.GetComponent<GameSettings>().StartAsVehicle[(saves.current_lvl-1) ].v[TimesParked] == 1){
					StartAsCar = true;
			}
			if(GameSettings.GetComponent<GameSettings>().StartAsVehicle[(saves.current_lvl-1) ].v[TimesParked] == 2){
					StartAsTruck = true;
			}
			if(GameSettings.GetComponent<GameSettings>().StartAsVehicle[(saves.current_lvl-1) ].v[TimesParked] == 3){
					StartAsForkLift = true;
			}
			if(GameSettings.GetComponent<GameSettings>().StartAsVehicle[(saves.current_lvl-1) ].v[TimesParked] == 4){
					StartAsCharacter = true;
			}
		}else{
			// Random levels skip the table and use one GameSettings flag: walk if it is set,
			// otherwise drive a car.
			if(!GameSettings.GetComponent<GameSettings>().StartAsCharacter){
					StartAsCar = true;
			}
			if(GameSettings.GetComponent<GameSettings>().StartAsCharacter){
					StartAsCharacter = true;
			}
		}
	}
	
	/// <summary>
	/// Resets the countdown fields so the FixedUpdate timer will not fire again, then activates the
	/// starting vehicle unless the player starts on foot.
	/// </summary>
	public void StartCarFunction(){
		SecToStart = 0.0f;
		StartSwitch = false;
		HCS.GotoStartBack = false;
		if(!StartAsCharacter){
			VehicleFunction(TempCar, true);
		}
		
		// The tutorial keeps the game paused, as set in StartAFTERCOROUTINE, so it can take over.
		if(!TUT.TutorialIsActive){
			saves.Pause = false;
		}
	}
	
	/// <summary>
	/// Spawns an idle, parked vehicle. Type 1 is a random car, 2 the truck with trailer, 3 the
	/// forklift, and 4 the player's selected car. MissionCarB marks the result as the mission car.
	/// </summary>
	public void SpawnDrivableCar(int Type,int RandomStart = 1, int RandomEnd = 5, bool MissionCarB = false)
	{
		GameObject[] ActiveList = null;
		
		// Every RandomStart range picks CSP1. If CSP1 is empty, Random.Range(0,0) returns 0 and
		// types 1 and 3 fail when they read ActiveList[0].
		if(RandomStart < 5){ 
			ActiveList = CSP1;
		}else if(RandomStart < 9){
			ActiveList = CSP1;
		}else if(RandomStart < 13){
			ActiveList = CSP1;
		}else if(RandomStart < 17){
			ActiveList = CSP1;
		}else{
			ActiveList = CSP1;
		}
		
		int ran = UnityEngine.Random.Range(0,ActiveList.Length);
		GameObject temp = null;
		if(Type == 1)
		{
			// The car id is drawn from RandomStart up to RandomEnd − 1, e.g. 1–4 for the defaults
			// (1, 5).
			int CarID = UnityEngine.Random.Range(RandomStart,RandomEnd);
			temp = (GameObject) Instantiate(Resources.Load("Cars/Car_"+CarID, typeof(GameObject)));
		}
		if(Type == 2)
		{
			temp = (GameObject) Instantiate(Resources.Load("Cars/TruckTrailerPrefab", typeof(GameObject)));
			// These door and ramp objects are found by name right after instantiation and kept for
			// VehicleFunction. The truck spawns open with the ramp down.
			TruckOpenDoor = GameObject.Find("TruckDoorsOpen");
			TruckClosedDoor = GameObject.Find("TruckDoorsClosed");
			TruckRamp = GameObject.Find("TruckRamp");
			TruckOpenDoor.SetActive(true);
			TruckClosedDoor.SetActive(false);
			TruckRamp.SetActive(true);
		}
		if(Type == 3)
		{
			temp = (GameObject) Instantiate(Resources.Load("Cars/ForkLift_1", typeof(GameObject)));
		}
		if(Type == 4)
		{
			temp = (GameObject) Instantiate(Resources.Load("Cars/Car_"+saves.SelectedCar, typeof(GameObject)));
			Vector3 tem = Vector3.zero;
			// The garage spawn is used only for a load flagged SpawnAtGarage, which StartGame
			// clears. This car becomes PlayerCar, which the mission code moves to the finish or
			// spawn points.
			if(UnityEngine.PlayerPrefs.GetInt("SpawnAtGarage") == 1){
				temp.transform.position = GameObject.Find("GarageRideCarSpawnPosition").transform.position;
				tem = GameObject.Find("GarageRideCarSpawnPosition").transform.eulerAngles;
			}else{
				temp.transform.position = GameObject.Find("FreeRideCarSpawnPosition").transform.position;
				tem = GameObject.Find("FreeRideCarSpawnPosition").transform.eulerAngles;
			}
			PlayerCar = temp;
			temp.transform.eulerAngles = tem;
		}
		
		// Random cars and the forklift are frozen and placed on a random spawn spot, taking only
		// its yaw.
		if(Type != 2 && Type != 4)
		{
			temp.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			temp.GetComponent<Rigidbody>().useGravity = false;
			Vector3 me = temp.transform.rotation.eulerAngles;
			temp.transform.position = ActiveList[ran].transform.position;
			me.y = ActiveList[ran].transform.rotation.eulerAngles.y;
			temp.transform.eulerAngles = me;
		}
		
		if(Type == 2)
		{
			Vector3 me = temp.transform.rotation.eulerAngles;
			if(UnityEngine.PlayerPrefs.GetInt("JailSpawn") == 1){
				temp.transform.position = GameObject.Find("JailTruckSpawnPosition").transform.position;
				me.y = GameObject.Find("JailTruckSpawnPosition").transform.rotation.eulerAngles.y;
			}else{
				temp.transform.position = GameObject.Find("TruckSpawnPosition").transform.position;
				me.y = GameObject.Find("TruckSpawnPosition").transform.rotation.eulerAngles.y;
			}
			
			temp.transform.eulerAngles = me;
			// The truck's height is always forced to −6.35, whichever spawn position supplied x
			// and z.
			temp.transform.position = new Vector3(temp.transform.position.x, -6.35f, temp.transform.position.z);
		}
		
		
		if(Type == 1)
		{
			temp.GetComponent<CarUserControl>().CarLocked = false;
			temp.GetComponent<CarUserControl>().RandomizeCar();
		}
		// As in SetCarPosition, the truck reference moves to Truck_1. Every other type loses its
		// Rigidbody, and VehicleFunction adds one back when the vehicle is entered.
		if(Type == 2)
		{
			temp = GameObject.Find("Truck_1");
		}
		else
		{
			Destroy(temp.GetComponent<Rigidbody>());
		}
		
		// Wheels and controllers are switched off so the vehicle stays inert until
		// VehicleFunction(…, true) is called.
		temp.transform.Find("Wheel Hub Back Left").GetComponent<WheelCollider>().enabled = false;
		temp.transform.Find("Wheel Hub Back Right").GetComponent<WheelCollider>().enabled = false;
		temp.transform.Find("Wheel Hub Front Left").GetComponent<WheelCollider>().enabled = false;
		temp.transform.Find("Wheel Hub Front Right").GetComponent<WheelCollider>().enabled = false;
		
		temp.transform.Find("Wheel Hub Back Left").GetComponent<Wheel>().enabled = false;
		temp.transform.Find("Wheel Hub Back Right").GetComponent<Wheel>().enabled = false;
		temp.transform.Find("Wheel Hub Front Left").GetComponent<Wheel>().enabled = false;
		temp.transform.Find("Wheel Hub Front Right").GetComponent<Wheel>().enabled = false;
		
		if(Type != 4)
		{
			// The player's own car (type 4) keeps CarUserControl enabled; every other spawned
			// vehicle gets NoStartFunction set and the script disabled.
			temp.GetComponent<CarUserControl>().NoStartFunction = true;
			temp.GetComponent<CarUserControl>().enabled = false;
		}
		
		temp.GetComponent<CarController>().enabled = false;
		temp.GetComponent<CarAudio>().enabled = false;
		temp.GetComponent<ParkingSpot>().enabled = false;
		
		if(MissionCarB){
			MissionCar = temp;
		}
	}
	/// <summary>
	/// Ends the jail sentence. It stops the score timer, resets the countdown to 300 s, disables
	/// the counter, records the current scene as PreviousScene and requests scene number 4 through
	/// the loading screen.
	/// </summary>
	public void FinishedJail(){
		InJail = false;
		GameObject.Find("ScoreCounterScript").GetComponent<score_counter>().StopTimer();
		GameObject.Find("ScoreCounterScript").GetComponent<score_counter>().AmmountOfSecondsForCountDown = 300;
		GameObject.Find("ScoreCounterScript").GetComponent<score_counter>().enabled = false;
		UnityEngine.PlayerPrefs.SetString("PreviousScene", UnityEngine.Application.loadedLevelName);
		
		UnityEngine.PlayerPrefs.SetInt("LoadSceneNumber",4);
		GameObject.Find("NGUI_LoadingUP").GetComponent<LoadingScreen>().OpenClose(2);
	}
	
	public void GoToJail(){
		// JailSpawn makes the next load put the player and truck at the jail positions. StartGame
		// clears it after that load.
		UnityEngine.PlayerPrefs.SetInt("JailSpawn",1);
		HasMission = false;
		InJail = true;
		Picklocking = false;
		JailScreen.SetActive(true);
		GameObject.Find("ScoreCounterScript").GetComponent<score_counter>().enabled = true;
		// The jail countdown is 180 s, set before SetupTimer so the timer starts from that value.
		GameObject.Find("ScoreCounterScript").GetComponent<score_counter>().AmmountOfSecondsForCountDown = 180;
		GameObject.Find("ScoreCounterScript").GetComponent<score_counter>().SetupTimer();
		
	}
	
	/// <summary>
	/// Hands the locked car to PicklockingScript and opens its screen. Success is expected to call
	/// UnlockCar, and leaving the screen calls ExitPicklockFunction.
	/// </summary>
	public void PicklockFuction(GameObject Car){
		Picklocking = true;
		PicklockingScreen.SetActive(true);
		GameObject.Find("UI Root").GetComponent<PicklockingScript>().TempCar = Car;
		GameObject.Find("UI Root").GetComponent<PicklockingScript>().SetDif();
	}
	
	public void ExitPicklockFunction(){
		Picklocking = false;
		PicklockingScreen.SetActive(false);
	}
	
	public void UnlockCar(GameObject Car){
		Car.GetComponent<CarUserControl>().CarLocked = false;
	}
	
	/// <summary>
	/// Returns the first enterable vehicle within 2 units of the character, measured on the ground
	/// plane by copying the vehicle's own y into the character position. It returns null if none
	/// qualifies. Because the loop stops at the first match, this is the first one found rather
	/// than the nearest. Trailer_1 is always skipped, and every other object needs a
	/// CarUserControl.
	/// </summary>
	private GameObject GetClosestObject(GameObject[] Objects) 
	{
		
		GameObject tMin = null;
		foreach (GameObject t in Objects) 
		{
			if(t.name != "Trailer_1")
			{
				if(t.GetComponent<CarUserControl>().CanEnter)
				{
					float dist = Vector3.Distance(t.transform.position, new Vector3(TempCharacter.transform.position.x,t.transform.position.y,TempCharacter.transform.position.z));
					
					if (dist < 2)
					{
					    tMin = t;
						break;
					}
					
				}
			}
		}

		return tMin;
	}
	
	/// <summary>
	/// Moves pedestrians that are out of view to fresh waypoints around the player. Candidates are
	/// waypoints between 10 and 150 units away; a waypoint in camera view only counts beyond 70.
	/// Work is spread over frames by yielding on every third iteration.
	/// </summary>
	IEnumerator CheckPedestrians(){
		int skip = 0;
	 
		List<GameObject> InRangeList = new List<GameObject>();
 
		planes = GeometryUtility.CalculateFrustumPlanes(GameObject.Find("Main Camera").GetComponent<Camera>());
		if(WaypointListPedestrian.Length > 0)
		{
			foreach(GameObject wp in WaypointListPedestrian){
			
				float curDistance= 0.0f;
		
						
						
						
						// If the player is marked on foot but has no character, OnFoot is cleared
						// and the distance stays 0. That waypoint then fails the >10 test and is
						// skipped.
						if(OnFoot){
							if(TempCharacter != null){
								curDistance = Vector3.Distance(wp.transform.position, TempCharacter.transform.position);
							}
							else{
								Debug.Log("ONFOOT IS FALSE DUE NO CHARACTER FOUND IN CHECKPedestrian");
								OnFoot = false;
							}
						
						}
						else{
							curDistance = Vector3.Distance(wp.transform.position, TempCar.transform.position);
						
						}

					   if(curDistance < 150 && curDistance > 10 ){  
							if(GeometryUtility.TestPlanesAABB(planes, wp.renderer.bounds) )
							{
								if(curDistance > 70.0f)
								{
									InRangeList.Add(wp);	
								}
							}else{
								InRangeList.Add(wp);
							}
					   }

				// skip cycles 0, 1, 2 and yields on 2, so three waypoints are processed per frame.
				if(skip == 2){skip = 0;yield return null;}else{skip++;}
			}
			
			// Waits two more frames before placing pedestrians, so Pedestrian_List must already be
			// filled by StartGame.
			if(InRangeList.Count > 0  && Pedestrian_List != null){
				yield return null;
				yield return null;
				
				foreach (GameObject ai in Pedestrian_List){
					
					if(InRangeList.Count > 0 && ai != null)
					{
						// Pedestrians the camera can see are left alone, so nobody disappears in
						// view.
						if(GeometryUtility.TestPlanesAABB(planes, ai.GetComponent<PedestrianScript>().Box.renderer.bounds) ){
						
							
						}else{
							
							
							// A randomly drawn waypoint that is visible and within 90 units of the
							// player is discarded and redrawn, at most twice. For example, with
							// one candidate left, removing it makes Random.Range(0,0) return 0 and
							// the Count check breaks out.
							int ran = UnityEngine.Random.Range(0,InRangeList.Count);
							
							if(GeometryUtility.TestPlanesAABB(planes, InRangeList[ran].renderer.bounds)){
								if(OnFoot){
									if(Vector3.Distance(InRangeList[ran].transform.position, TempCharacter.transform.position) < 90.0f ){
										InRangeList.RemoveAt(ran);
										ran = UnityEngine.Random.Range(0,InRangeList.Count);
									}
								}else{
									if(Vector3.Distance(InRangeList[ran].transform.position, TempCar.transform.position) < 90.0f ){
										InRangeList.RemoveAt(ran);
										ran = UnityEngine.Random.Range(0,InRangeList.Count);
									}
								}
							}
							if(InRangeList.Count == 0){ break; }
							
							if(GeometryUtility.TestPlanesAABB(planes, InRangeList[ran].renderer.bounds))
							{
								if(OnFoot){
									if(Vector3.Distance(InRangeList[ran].transform.position, TempCharacter.transform.position) < 90.0f ){
										InRangeList.RemoveAt(ran);
										ran = UnityEngine.Random.Range(0,InRangeList.Count);
									}
								}else{
									if(Vector3.Distance(InRangeList[ran].transform.position, TempCar.transform.position) < 90.0f ){
										InRangeList.RemoveAt(ran);
										ran = UnityEngine.Random.Range(0,InRangeList.Count);
									}
								}
							}
							if(InRangeList.Count == 0){ break; }
							
							// Resets the walking state so the pedestrian starts its route fresh
							// from the new waypoint. Setting Crashed to false revives pedestrians
							// that had been knocked over.
							ai.GetComponent<PedestrianScript>().enabled = true;
							ai.GetComponent<PedestrianScript>().Turning = false;
							ai.GetComponent<PedestrianScript>().TurnedAmmount = 0;
							ai.GetComponent<PedestrianScript>().dirNum = 0;
							ai.GetComponent<PedestrianScript>().tmp = InRangeList[ran].transform.rotation.eulerAngles;
												
							ai.transform.position = InRangeList[ran].transform.position;
							// Drops the pedestrian 0.4 units below the waypoint and turns it to
							// the waypoint's yaw before restarting the looping walk animation.
							ai.transform.Translate(Vector3.up * -0.4f);
							ai.transform.rotation = Quaternion.Euler(0, InRangeList[ran].transform.eulerAngles.y,0);
							
							
							ai.GetComponent<PedestrianScript>().TurnBackwards = false;
							ai.GetComponent<PedestrianScript>().Paused = false;
							ai.GetComponent<PedestrianScript>().CanGetWP = false;
							ai.GetComponent<PedestrianScript>().Crashed = false; // Uncrash all !!!
							
							
							
							ai.animation.Play("walk");
							ai.animation.wrapMode = WrapMode.Loop;
							// Each waypoint is used once per pass, so two pedestrians are never
							// placed on the same one.
							InRangeList.RemoveAt(ran);
		
						}
							
						// This yield counter advances only for pedestrians handled while
						// candidates remain.
						if(skip == 2){skip = 0;yield return null;}else{skip++;}
					}
					
				}
				
			}
		}
	}
	
	/// <summary>
	/// Does the same recycling for AI cars. It skips the whole pass while paused, and uses a 20–150
	/// unit band with a 90-unit minimum for visible waypoints.
	/// </summary>
	IEnumerator CheckTraffic(){
		int skip = 0;
		if(!saves.Pause){
			List<GameObject> InRangeList = new List<GameObject>();
 
		planes = GeometryUtility.CalculateFrustumPlanes(GameObject.Find("Main Camera").GetComponent<Camera>());
		if(WaypointList != null && WaypointList.Length > 0)
		{
			foreach(GameObject wp in WaypointList){
			
				float curDistance= 0.0f;
		
				// Both branches collect waypoints the same way. Only the branch with a trailer
				// clears OnFoot when the character is missing; without one, OnFoot stays set and
				// the distance stays 0, so the waypoint is skipped.
				if(TempTrailer != null){
						
						
						if(OnFoot){
							
							
							if(TempCharacter != null){
								curDistance = Vector3.Distance(wp.transform.position, TempCharacter.transform.position);
							}
							else
							{
								Debug.Log("ONFOOT IS FALSE DUE NO CHARACTER FOUND IN CHECKTRAFFIC");
								OnFoot = false;
								
							}
						
						}
						else{
							curDistance = Vector3.Distance(wp.transform.position, TempCar.transform.position);
						
						}

					   if(curDistance < 150 && curDistance > 20 ){  
							if(GeometryUtility.TestPlanesAABB(planes, wp.renderer.bounds) )
							{
								if(curDistance > 90.0f)
								{
									InRangeList.Add(wp);	
								}
							}else{
								InRangeList.Add(wp);
							}
					   }
				}else{
					
						if(OnFoot)
						{
							if(TempCharacter != null){
								curDistance = Vector3.Distance(wp.transform.position, TempCharacter.transform.position);
							
							}
						}
						else{
							curDistance = Vector3.Distance(wp.transform.position, TempCar.transform.position);
						
						}

					   if(curDistance < 150 && curDistance > 20 ){  
							if(GeometryUtility.TestPlanesAABB(planes, wp.renderer.bounds) )
							{
								if(curDistance > 90.0f)
								{
									InRangeList.Add(wp);	
								}
							}else{
								InRangeList.Add(wp);
							}
					   }
				}
				
				if(skip == 2){skip = 0;yield return null;}else{skip++;}
			}
			
			if(InRangeList.Count > 0){
				foreach (GameObject ai in AI_Car_List){
					
					if(InRangeList.Count > 0)
					{
						// AI cars are tested by the bounds of their BodyWithRenderer; any car the
						// camera can see keeps its place.
						if(GeometryUtility.TestPlanesAABB(planes, ai.GetComponent<CarAI_Basic>().BodyWithRenderer.renderer.bounds) ){
							
						}else{
							
							
							int ran = UnityEngine.Random.Range(0,InRangeList.Count);
							
							if(GeometryUtility.TestPlanesAABB(planes, InRangeList[ran].renderer.bounds))
							{
								if(OnFoot){
									if(Vector3.Distance(InRangeList[ran].transform.position, TempCharacter.transform.position) < 90.0f ){
										InRangeList.RemoveAt(ran);
										ran = UnityEngine.Random.Range(0,InRangeList.Count);
									}
								}else{
									if(Vector3.Distance(InRangeList[ran].transform.position, TempCar.transform.position) < 90.0f ){
										InRangeList.RemoveAt(ran);
										ran = UnityEngine.Random.Range(0,InRangeList.Count);
									}
								}
							}
							if(InRangeList.Count == 0){ break; }
							
							if(GeometryUtility.TestPlanesAABB(planes, InRangeList[ran].renderer.bounds))
							{
								if(OnFoot){
									if(Vector3.Distance(InRangeList[ran].transform.position, TempCharacter.transform.position) < 90.0f ){
										InRangeList.RemoveAt(ran);
										ran = UnityEngine.Random.Range(0,InRangeList.Count);
									}
								}else{
									if(Vector3.Distance(InRangeList[ran].transform.position, TempCar.transform.position) < 90.0f ){
										InRangeList.RemoveAt(ran);
										ran = UnityEngine.Random.Range(0,InRangeList.Count);
									}
								}
							}
							if(InRangeList.Count == 0){ break; }
							
							ai.GetComponent<CarAI_Basic>().enabled = true;
							// Clears the crash, fence-crash and turning state so a recycled car
							// drives on as new.
							ai.GetComponent<CarAI_Basic>().Crashed = false;
							ai.GetComponent<CarAI_Basic>().FenceCrashed = false;
							ai.GetComponent<CarAI_Basic>().Turning = false;
							ai.GetComponent<CarAI_Basic>().TurnedAmmount = 0;
							ai.GetComponent<CarAI_Basic>().dirNum = 0;
							ai.GetComponent<CarAI_Basic>().TakeWP = false;
							ai.GetComponent<CarAI_Basic>().tmp = InRangeList[ran].transform.rotation.eulerAngles;
												
							ai.transform.position = InRangeList[ran].transform.position;
							// Placed 1.1 units below the waypoint and turned 180° from its yaw.
							ai.transform.Translate(Vector3.up * -1.1f);
							ai.transform.rotation = Quaternion.Euler(0, InRangeList[ran].transform.eulerAngles.y+180,0);
							
							InRangeList.RemoveAt(ran);
		
						}
							
						if(skip == 2){skip = 0;yield return null;}else{skip++;}
					}
						
				}
				
			}
		}
		}
	}
	/// <summary>
	/// Builds the level over several frames so each tagged lookup sees objects created by earlier
	/// steps. It ends by raising StartSwitch and running StartAFTERCOROUTINE.
	/// </summary>
	IEnumerator StartGame(){
		
		// One frame is skipped before anything is created.
		yield return null;
		if(StartAsCar){
			TempCar = (GameObject)Instantiate(Resources.Load("Cars/Car_"+saves.SelectedCar, typeof(GameObject)));
			// The starting vehicle is frozen without gravity. VehicleFunction releases it when
			// StartCarFunction runs two seconds after this coroutine ends.
			TempCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			TempCar.GetComponent<Rigidbody>().useGravity = false;
			CarType = "Car";
		}
		
		if(StartAsTruck){
			TempCar = (GameObject)Instantiate(Resources.Load("Cars/TruckTrailerPrefab", typeof(GameObject)));
			TempCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			TempCar.GetComponent<Rigidbody>().useGravity = false;
			CarType = "Tru";
		}
		
		if(StartAsForkLift){
			TempCar = (GameObject)Instantiate(Resources.Load("Cars/ForkLift_1", typeof(GameObject)));
			TempCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			TempCar.GetComponent<Rigidbody>().useGravity = false;
			CarType = "For";
		}
		
		// On-foot starts spawn the character at a named spawn point because TempCar is still null.
		// Vehicle starts are moved onto the level's start spot instead.
		if(StartAsCharacter)
		{
			WalkingCharFunction(true);
			CarControlsFunction(false);
			WalkingControlsFunction(true);
			OnFoot = true;
			GameObject.Find("MiniMap").GetComponent<UIMiniMap>().target = TempCharacter.transform;
			HCS.WorldMap.GetComponent<UIWorldMap>().target = TempCharacter.transform;
			
		}else
		{
			SetCarPosition();
		}
	
		// The one-second wait comes before the tagged lookups that follow, each a frame apart.
		yield return new WaitForSeconds(1);
		AI_Car_List = GameObject.FindGameObjectsWithTag("AI");
		yield return null;
		Pedestrian_List = GameObject.FindGameObjectsWithTag("Pedestrian");
		Debug.Log(Pedestrian_List.Count());
		yield return null;
		// CSP1 has to be filled before SpawnDrivableCar runs below.
		CSP1 = GameObject.FindGameObjectsWithTag("CarSpawnSpot_1");
	
		yield return null;
		MissionsParticleList = GameObject.FindGameObjectsWithTag("MissionSpot");
		yield return null;
		PackageSpawnList = GameObject.FindGameObjectsWithTag("PackageSpawnSpot");
		
		yield return null;
		AddLevelObjects();
		
		yield return new WaitForSeconds(.1f);
		// The player's car is spawned only if at least one car has been bought.
		if(HasACar())
		{
			SpawnDrivableCar(4,1,5);
		}
		
		
		yield return new WaitForSeconds(0.25f);
		if(!StartAsCharacter)
		{
			// Stars are the Coin-tagged objects still present at this point. Their count becomes
			// TotalStars, and the label shows collected over total, e.g. "0/3".
			TempCar.GetComponent<ParkingSpot>().CoinArray = GameObject.FindGameObjectsWithTag("Coin");
			saves.TotalStars = TempCar.GetComponent<ParkingSpot>().CoinArray.Length;
			TempCar.GetComponent<ParkingSpot>().StarsFound = TempCar.GetComponent<ParkingSpot>().CoinArray.Length;
			GameObject Collected = GameObject.Find("CollectedStarsLabel");
			Collected.GetComponent<UILabel>().text = saves.StarsCollected+"/"+TempCar.GetComponent<ParkingSpot>().CoinArray.Length;
		}
		yield return null;
		// Hiding comes first so that ShowParkingSpot then re-enables only the current spot.
		HideParkingSpots();
				
		yield return null;
		ShowParkingSpot();
		
		yield return null;
		
		// Mission warehouses are found while active, since inactive objects cannot be found by
		// tag, and then all are hidden. StartGangsterMission reactivates one from this cached
		// array.
		GMs = GameObject.FindGameObjectsWithTag("StartGangsterMission");
		yield return null;
		for(int i = 0; i < GMs.Length; i++){
			GMs[i].SetActive(false);
		}

		StartSwitch = true;
		StartAFTERCOROUTINE();
		GameObject.Find("NGUI_LoadingUP").GetComponent<LoadingScreen>().OpenClose(1);
		// Spawn overrides apply to this one load only.
		UnityEngine.PlayerPrefs.SetInt("SpawnAtGarage",0);
		UnityEngine.PlayerPrefs.SetInt("JailSpawn",0);
		yield return null;
		AM.UpdateLabels();
	}

	 
	/// <summary>
	/// Adds dot thousands separators for 4 to 9 digits. For example, 2500 becomes "2.500", and for
	/// 1234567 an insert at 1 gives "1.234567", then an insert at 5 gives "1.234.567". Other
	/// lengths come back unchanged.
	/// </summary>
	private string TurnIntToString(int Number){
		 
		string temp = Number.ToString();
		
		
		if(temp.Length == 4)
		{
			temp = temp.Insert(1,".");
		}
		else if(temp.Length == 5)
		{
			temp = temp.Insert(2,".");
		}
		else if(temp.Length == 6)
		{
			temp = temp.Insert(3,".");
		}
		else if(temp.Length == 7)
		{
			temp = temp.Insert(1,".");
			temp = temp.Insert(5,".");
		}
		else if(temp.Length == 8)
		{
			temp = temp.Insert(2,".");
			temp = temp.Insert(6,".");
		}
		else if(temp.Length == 9)
		{
			temp = temp.Insert(3,".");
			temp = temp.Insert(7,".");
		}
		return temp;
	}
	
	
	/// <summary>
	/// Checks through reflection whether any of the fields Bought_Car_1 to Bought_Car_40 on saves
	/// is true, stopping at the first. Each of those 40 names must exist as a bool field, because
	/// GetField returns null for a missing one.
	/// </summary>
	private bool HasACar(){
		bool Found = false;
		for(int i = 1;i <= 40; i++)
		{
			if((bool)saves.GetType().GetField("Bought_Car_"+i).GetValue(saves))
			{
				Found = true;
				break;
			}
		}
		return Found;
	}
	
	public void DisableAllMissions(){
		for(int i = 0; i < MissionsParticleList.Count();i++){
			MissionsParticleList[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows every mission marker except the current finish spot, which stays hidden.
	/// </summary>
	public void EnableAllMissions(){
		for(int i = 0; i < MissionsParticleList.Count();i++){
			if(i != MissionFinish){
				MissionsParticleList[i].SetActive(true);
			}else{
				MissionsParticleList[i].SetActive(false);
			}
		}
	}
	
	public void EnableMissionFinish(){
		if(!MissionFinishSet){
			
			// Picks a random finish spot. Mission type 3 only accepts the one named
			// StartMission_3, and other types accept any other spot. A non-matching draw recurses
			// and draws again, for as long as no match comes up.
			int ran = UnityEngine.Random.Range(0,MissionsParticleList.Count());
			if(CurrentMissionType == 3 && MissionsParticleList[ran].name == "StartMission_3"){
				MissionFinishSet = true;
				FinishMissionNow(ran);
			}
			else if(CurrentMissionType != 3 && MissionsParticleList[ran].name != "StartMission_3"){
				MissionFinishSet = true;
				FinishMissionNow(ran);
			}
			else{
				Debug.Log("Choose Mission 3, ReCalling the same function!");
				EnableMissionFinish();	
			}
		}
	}
	
	/// <summary>
	/// Records the chosen spot in MissionFinish, shows it, and pauses the game behind the info menu
	/// that points the player to it.
	/// </summary>
	private void FinishMissionNow(int ran){
		MissionsParticleList[ran].SetActive(true);
		MissionFinish = ran;
		GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionInfoMenu.SetActive(true);
		GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionInfoMenu.transform.Find("InfoLabel").GetComponent<UILabel>().text = "Good job! Now go towards the dollar sign to get paid!";
		GameObject.Find("UI Root").GetComponent<PauseMenuScript>().enabled = true;
		saves.Pause = true;
	}
	
	public void SpawnPackage(){
		
		Debug.Log(PackageSpawnList.Count());
		
		int SpawnSpot = UnityEngine.Random.Range(0,PackageSpawnList.Count());
		// Package_1 to Package_4, since the upper bound 5 is excluded; the spawn spot is drawn
		// from all PackageSpawnSpot objects.
		int PackageToSpawn = UnityEngine.Random.Range(1,5);
		MissionPackage = (GameObject) Instantiate(Resources.Load("Packages/Package_"+PackageToSpawn, typeof(GameObject)));
		MissionPackage.transform.position = PackageSpawnList[SpawnSpot].transform.position;
		MissionPackage.transform.eulerAngles = PackageSpawnList[SpawnSpot].transform.eulerAngles;
	}
	
	public void StartGangsterMission(){
		
		HasGangsterMission = true;
		
		
		// Indexes GMs from 0 to 11, so at least 12 warehouses must have been found in StartGame.
		int Ran = UnityEngine.Random.Range(0,12);
			GameObject WarehouseG = GMs[Ran];
			WarehouseG.SetActive(true);
		
			// Looked up after the warehouse is activated, so its spawn points can be found.
			// Gangsters spawn only at points whose parent has the same name as the chosen
			// warehouse.
			GameObject[] TempSpawnPosition = GameObject.FindGameObjectsWithTag("PossibleGangsterSpawn");
		// One gangster type (2–4) for the whole mission, with a random variant 1 or 2 for each
		// spawn point.
		int GangsterType = UnityEngine.Random.Range(2,5);
		CurrentGangsterMission = GMs[Ran];
		
		for(int i = 0; i < TempSpawnPosition.Length; i++){
			Debug.Log(TempSpawnPosition[i].transform.parent.name);
			if(TempSpawnPosition[i].transform.parent.name == WarehouseG.name){
				GameObject temp = (GameObject) Instantiate(Resources.Load("Gangsters/Gangster_"+GangsterType+"_"+UnityEngine.Random.Range(1,3), typeof(GameObject)));
				temp.transform.position = TempSpawnPosition[i].transform.position;
				temp.transform.eulerAngles = TempSpawnPosition[i].transform.eulerAngles;
			}
		
		}
		
		// The player must be on foot, because this uses TempCharacter's PlayerShooting.
		TempCharacter.GetComponent<PlayerShooting>().SearchTargets();
		
		Debug.Log("Started mission: Gangster");
	}
	/// <summary>
	/// Clears every mission flag, shows the finish menu titled "Mission failed!" with no reward,
	/// and moves the character and PlayerCar back to their default spawn points. PlayerCar is set
	/// only by a type 4 spawn.
	/// </summary>
	public void GangsterMissionFailed(){
		TaxiMissionTaken = false;
		
		HasPackage = false;
		HasGangsterMission = false;
		MissionTaken = false;
		EnableAllMissions();
		
		MissionFinishGO = null;
		GameObject.Find("Main Camera").GetComponent<ArrowIndicator>().CrateGO = null;
			
		GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionFinishMenu.SetActive(true);
		GameObject.Find("UI Root").GetComponent<PauseMenuScript>().enabled = true;
		saves.Pause = true;
		
		CurrentGangsterMission.SetActive(false);
		
		HCS.Weapon_1_Btn.SetActive(false);
		HCS.Weapon_2_Btn.SetActive(false);
		HCS.Weapon_3_Btn.SetActive(false);
		HCS.FireButton.SetActive(false);
		HCS.CamBackToPlayerButton.SetActive(false);
		HCS.SwitchTargetButton.SetActive(false);
		
		
		// Adding 0 leaves the balance unchanged; the label is then refreshed from saves.Money.
		saves.AddMoney(0);
		GameObject Money = GameObject.Find("MoneyLabel");
		Money.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
		
		GameObject.Find("FinishTitle").GetComponent<UILabel>().text = "Mission failed!";
		GameObject.Find("REWARD").GetComponent<UILabel>().text = "";
		
		
		GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuySound);
		
		TempCharacter.GetComponent<PlayerShooting>().CameraBackToPlayer();
		TempCharacter.GetComponent<PlayerMovement>().TurnOffAllAnimations();
		TempCharacter.GetComponent<PlayerMovement>().Character.GetComponent<Animator>().SetBool("Idle",true);
		
		
		TempCharacter.transform.position = new Vector3(GameObject.Find("PlayerSpawnPosition").transform.position.x,1,GameObject.Find("PlayerSpawnPosition").transform.position.z);
		
		PlayerCar.transform.position = GameObject.Find("FreeRideCarSpawnPosition").transform.position;
		PlayerCar.transform.eulerAngles = GameObject.Find("FreeRideCarSpawnPosition").transform.eulerAngles;
		Debug.Log("Failed mission: Gangster");
	}
	
	public void FinishMission(){
		
		// The ad shows whether or not a payout follows, unless DisableAds is 1.
		if(UnityEngine.PlayerPrefs.GetInt("DisableAds") != 1){
			Debug.Log("Finish mission Ad");
			saves.ShowAdvertisement();
		}
				
		// Each mission type pays only when its gate is met. Otherwise the call changes nothing
		// beyond the ad.
		if(CurrentMissionType == 1){
			if(HasPackage){
				
				TaxiMissionTaken = false;
				HasPackage = false;
				MissionTaken = false;
				HasGangsterMission = false;
				EnableAllMissions();
			
				MissionFinishGO = null;
				GameObject.Find("Main Camera").GetComponent<ArrowIndicator>().CrateGO = null;
		
				GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionFinishMenu.SetActive(true);
				GameObject.Find("UI Root").GetComponent<PauseMenuScript>().enabled = true;
				saves.Pause = true;
				saves.AddMoney(2500);
		
				GameObject Money = GameObject.Find("MoneyLabel");
				Money.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
				GameObject.Find("REWARD").GetComponent<UILabel>().text = "Reward: 2.500";
				
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuySound);
			}
		}else if(CurrentMissionType == 2){
			if(MissionCarInRange){
				
				// The player's car is moved to where the mission car was left before that car is
				// destroyed.
				PlayerCar.transform.position = MissionCar.transform.position;
				PlayerCar.transform.eulerAngles = MissionCar.transform.eulerAngles;
				
				TaxiMissionTaken = false;
				MissionCarInRange = false;
				MissionTaken = false;
				HasGangsterMission = false;
				EnableAllMissions();
				MissionFinishGO = null;
				GameObject.Find("Main Camera").GetComponent<ArrowIndicator>().CrateGO = null;
		
				GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionFinishMenu.SetActive(true);
				GameObject.Find("UI Root").GetComponent<PauseMenuScript>().enabled = true;
				saves.Pause = true;
				// Pays 750 times the mission car's CarID, rounded up. For example, CarID 3 pays
				// 2250, shown as "2.250".
				saves.AddMoney(Mathf.CeilToInt(750 * MissionCar.GetComponent<CarUserControl>().CarID));
				GameObject Money = GameObject.Find("MoneyLabel");
				Money.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
				GameObject.Find("REWARD").GetComponent<UILabel>().text = "Reward: "+TurnIntToString(Mathf.CeilToInt(750 * MissionCar.GetComponent<CarUserControl>().CarID));
				
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuySound);
				Destroy(MissionCar);
			}
		}else if(CurrentMissionType == 3){
			// TaxiMissionTaken is raised by the FixedUpdate countdown once a type 3 mission is
			// taken.
			if(TaxiMissionTaken){
				TaxiMissionTaken = false;
				HasPackage = false;
				MissionTaken = false;
				HasGangsterMission = false;
				EnableAllMissions();
			
				MissionFinishGO = null;
				GameObject.Find("Main Camera").GetComponent<ArrowIndicator>().CrateGO = null;
		
				GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionFinishMenu.SetActive(true);
				GameObject.Find("UI Root").GetComponent<PauseMenuScript>().enabled = true;
				saves.Pause = true;
				saves.AddMoney(2500);
		
				GameObject Money = GameObject.Find("MoneyLabel");
				Money.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
				GameObject.Find("REWARD").GetComponent<UILabel>().text = "Reward: 2.500";
				
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuySound);
			}
		}else if(CurrentMissionType == 4){
			if(MissionTaken){
				// Type 4 pays 5000 only when PlayerShooting reports every target dead. It also
				// hides the warehouse and the weapon buttons.
				if(TempCharacter.GetComponent<PlayerShooting>().AllDead())
				{
					TaxiMissionTaken = false;
					
					HasPackage = false;
					HasGangsterMission = false;
					MissionTaken = false;
					EnableAllMissions();
		
					MissionFinishGO = null;
					GameObject.Find("Main Camera").GetComponent<ArrowIndicator>().CrateGO = null;
		
					HCS.Weapon_1_Btn.SetActive(false);
					HCS.Weapon_2_Btn.SetActive(false);
					HCS.Weapon_3_Btn.SetActive(false);
					HCS.FireButton.SetActive(false);
					HCS.CamBackToPlayerButton.SetActive(false);
					HCS.SwitchTargetButton.SetActive(false);
					GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionFinishMenu.SetActive(true);
					GameObject.Find("UI Root").GetComponent<PauseMenuScript>().enabled = true;
					saves.Pause = true;
					
					CurrentGangsterMission.SetActive(false);
					
					
					saves.AddMoney(5000);
					GameObject Money = GameObject.Find("MoneyLabel");
					Money.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
					GameObject.Find("REWARD").GetComponent<UILabel>().text = "Reward: 5.000";
					GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuySound);
				}
			}
		}
	}
}
