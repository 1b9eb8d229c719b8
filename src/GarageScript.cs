/*
 * Runs the in-game garage menu. It shows the player's stored cars as stripped-down preview models,
 * lets the player drive one out, load up to TruckSlots of them onto a truck, buy more garage
 * slots, and pick one of five mission emails. Stored cars live in PlayerPrefs under keys shaped
 * GarageCar_{slot}_{field} for slots 1 to 10, and Start compacts them so occupied slots run upward
 * from 1. Start leaves the component disabled, and enabling it begins a garage session. While
 * enabled, Update handles clicks by raycasting from the UI camera and matching the hit object's
 * name, and CloseGarage restores the game HUD and disables the component again.
 */
using UnityEngine;
using System.Linq;

public class GarageScript : MonoBehaviour {
    public Vector3 GarageCarSpawnPosition = Vector3.zero;
    public Vector3 GarageCarSpawnRotation = Vector3.zero;
	public GameObject GarageScreen;
	/// <summary>
	/// Overwritten from the persisted "GarageSlots" preference by CheckUpgradePrice, so the
	/// Inspector value does not last past Start. UpgradeGarage stops raising it once it reaches 8.
	/// </summary>
	public int GarageSlots = 10;
	/// <summary>
	/// Upper bound on CarsInTrailer; LoadCarIntoTruck refuses to load a car that would exceed it.
	/// </summary>
	public int TruckSlots = 2;
	/// <summary>
	/// 1-based index of the car being previewed. Because slots are compacted, it is also the
	/// PlayerPrefs slot number used in GarageCar_{slot}_... keys.
	/// </summary>
	public int ShowingCarNumber = 1;
	[HideInInspector]
	public MainCarScript MCS;
	/// <summary>
	/// CarsInGarage is recounted from PlayerPrefs by CheckForCars. CarsInTrailer is changed only by
	/// the load and unload methods and is not saved.
	/// </summary>
	public int CarsInGarage, CarsInTrailer;
	[HideInInspector]
	public int GarageSpot;
	private GameObject TempSpawnedCar;
	[HideInInspector]
	public GameObject TempFreeRideCar;
	public GameObject GarageMoneyLabel;
	public GameObject GarageCarLabel;
	public GameObject DriveBtn;
	public GameObject LoadCarBtn;
	public GameObject UnLoadCarBtn;
	public GameObject ArrowLeft;
	public GameObject ArrowRight;
	/// <summary>
	/// Price of the next slot upgrade, set by CheckUpgradePrice and read by UpgradeGarage. It keeps
	/// its last value when no table entry matches.
	/// </summary>
	private int UpgradePrice;
	public GameObject EmailButton_1, EmailButton_2, EmailButton_3, EmailButton_4, EmailButton_5;
	public GameObject CurrentMission;
	public GameObject BackgroundPiece;
	public GameObject CameraTexture;
	public GameObject HUD_1, HUD_2, HUD_3, HUD_4, HUD_5;
	public GameObject HomeText_1, HomeText_2;
	private Vector3 OriginalPivot_1;
	private Vector3 OriginalPivot_2;
	/// <summary>
	/// Cached lazily in Update the first time it is needed.
	/// </summary>
	private Camera MyCam;
	/// <summary>
	/// One message per mission difficulty. AcceptMission copies the matching text into
	/// MCS.CurrentMissionText, and ShowMissionScreen writes the texts onto the email labels.
	/// </summary>
	string Email_1_Text = "I have a job for you, in the city is an ordinary car my client would like to have.\nDo you think you can help me out?";
	string Email_2_Text = "I have a mission for you!, i got a call that there is a nice car in the city. \nif you bring me this car i will have some good money for you!";
	string Email_3_Text = "We need you to do something for us, the car that is missing in our collection just rolled into town! You want the big money? Get us this car!";
	string Email_4_Text = "i've got a good offer for you, a valuable car just drove into town.\nThis car is valuable so if you bring me this car you can expect a good payday!";
	string Email_5_Text = "You want to get rich?, A millionaire got into town with his expensive car.\nI need you to steal his car and bring it to us, remember this car is expensive!";
    public GameObject VotePopup;
    public Save_score saves;

	/// <summary>
	/// Creates an empty marker under "City" at the preview spawn point. ShowCarScreen finds it by
	/// this exact name to aim the garage camera, so the two names must stay in step.
	/// </summary>
	void Awake(){
        GameObject TempSpawnPos = new GameObject();
        TempSpawnPos.name = "GarageCarSpawnPositionGameObject";
        TempSpawnPos.transform.parent = GameObject.Find("City").transform;
        TempSpawnPos.transform.position = GarageCarSpawnPosition;
	}

	/// <summary>
	/// Clears truck flags before counting and compacting slots, so each session starts with an
	/// empty truck in the saved data. The component is disabled at the end, which keeps Update from
	/// handling clicks until the garage is opened.
	/// </summary>
	void Start(){
		MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
		CheckUpgradePrice();
		GarageScreen.SetActive(false);
		UnloadAllCars();
		CheckForCars();
		ResetGarageCarPrefs();
		if(PlayerPrefs.HasKey("AskForVote") == false){
			PlayerPrefs.SetInt("AskForVote",0);
			PlayerPrefs.SetInt("AskForVoteTimer",0);
		}
		// A missing or zero slot count is raised to one slot.
		if(PlayerPrefs.HasKey("GarageSlots") == false || PlayerPrefs.GetInt("GarageSlots") == 0){
			PlayerPrefs.SetInt("GarageSlots",1);
			GarageSlots = PlayerPrefs.GetInt("GarageSlots");
		}
		GarageMoneyLabel.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
		GarageCarLabel.GetComponent<UILabel>().text = CarsInGarage + "/" + GarageSlots;
		this.enabled = false;
	}

	/// <summary>
	/// Runs each time the garage is opened by enabling the component. It also removes any free-ride
	/// car spawned from the garage earlier, so at most one exists at a time.
	/// </summary>
	void OnEnable() {
		GarageMoneyLabel.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
		GarageCarLabel.GetComponent<UILabel>().text = CarsInGarage + "/" + GarageSlots;
		if(TempFreeRideCar != null){
			Destroy(TempFreeRideCar);
		}
		// While AskForVote is 0, the counter climbs by one per opening and the popup shows once it
		// has reached 3. Trace: 0→1, 1→2, 2→3, and on the next opening the popup shows and the
		// counter resets to 0, so the popup appears every fourth opening.
		if(PlayerPrefs.GetInt("AskForVote") == 0){
			if(PlayerPrefs.GetInt("AskForVoteTimer") >= 3){
				PlayerPrefs.SetInt("AskForVoteTimer",0);
				VotePopup.SetActive(true);
			}else{
				VotePopup.SetActive(false);
				PlayerPrefs.SetInt("AskForVoteTimer",PlayerPrefs.GetInt("AskForVoteTimer") + 1);
			}
		}
	}
    /// <summary>
    /// Adds dots as thousands separators for numbers of 4 to 9 characters and leaves anything
    /// shorter or longer unchanged. Each branch inserts the first dot after the leading group of 1
    /// to 3 digits.
    /// </summary>
    string TurnIntToString(int Number){
        string NumberString;
        NumberString = Number.ToString();
        if (NumberString.Length == 4)
        {
            NumberString = NumberString.Insert(1, ".");
        }
        else if (NumberString.Length == 5)
        {
            NumberString = NumberString.Insert(2, ".");
        }
        else if (NumberString.Length == 6)
        {
            NumberString = NumberString.Insert(3, ".");
        }
        else if (NumberString.Length == 7)
        {
            // The second insert counts the first dot, so it lands four places later. Example:
            // 1234567 becomes "1.234567", then "1.234.567".
            NumberString = NumberString.Insert(1, ".");
            NumberString = NumberString.Insert(5, ".");
        }
        else if (NumberString.Length == 8)
        {
            NumberString = NumberString.Insert(2, ".");
            NumberString = NumberString.Insert(6, ".");
        }
        else if (NumberString.Length == 9)
        {
            NumberString = NumberString.Insert(3, ".");
            NumberString = NumberString.Insert(7, ".");
        }
        return NumberString;
    }
	/// <summary>
	/// Maps the current slot count to the price of the next slot: 1→50000, 2→100000, 3→250000,
	/// 4→500000, 5→1000000, 6→2500000, 7→5000000. From 8 slots up the label reads "Max". It also
	/// refreshes the car-count and money labels, which is why several screens call it.
	/// </summary>
	public void CheckUpgradePrice(){
		GarageSlots = PlayerPrefs.GetInt("GarageSlots");
		if(GarageSlots == 1){ UpgradePrice = 50000; }
		if(GarageSlots == 2){ UpgradePrice = 100000; }
		if(GarageSlots == 3){ UpgradePrice = 250000; }
		if(GarageSlots == 4){ UpgradePrice = 500000; }
		if(GarageSlots == 5){ UpgradePrice = 1000000; }
		if(GarageSlots == 6){ UpgradePrice = 2500000; }
		if(GarageSlots == 7){ UpgradePrice = 5000000; }
		if(GarageSlots >= 8){
			GameObject.Find("UpgradePriceText").GetComponent<UILabel>().text = "Max";
		}else{
            GameObject.Find("UpgradePriceText").GetComponent<UILabel>().text = TurnIntToString(UpgradePrice);
		}
		GarageCarLabel.GetComponent<UILabel>().text = CarsInGarage + "/" + GarageSlots;
		GarageMoneyLabel.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
	}

	/// <summary>
	/// Marks a mission as active before spawning its car. Difficulties 1 to 5 pass the ranges 1–5,
	/// 5–9, 9–13, 13–17 and 17–21 to SpawnDrivableCar. Any other value still sets HasMission and
	/// opens the mission screen without spawning a car.
	/// </summary>
	public void AcceptMission(int Difficulty){
		MCS.HasMission = true;
		if(Difficulty == 1){
			MCS.SpawnDrivableCar(1, 1, 5, true);
			MCS.CurrentMissionText = Email_1_Text;
		}
		if(Difficulty == 2){
			MCS.SpawnDrivableCar(1, 5, 9, true);
			MCS.CurrentMissionText = Email_2_Text;
		}
		if(Difficulty == 3){
			MCS.SpawnDrivableCar(1, 9, 13, true);
			MCS.CurrentMissionText = Email_3_Text;
		}
		if(Difficulty == 4){
			MCS.SpawnDrivableCar(1, 13, 17, true);
			MCS.CurrentMissionText = Email_4_Text;
		}
		if(Difficulty == 5){
			MCS.SpawnDrivableCar(1, 17, 21, true);
			MCS.CurrentMissionText = Email_5_Text;
		}
		// HasMission is already true at this point, so unless the truck or garage checks come
		// first, the screen falls to its last branch and shows the "finish your current mission"
		// text.
		ShowMissionScreen(true);
	}

	/// <summary>
	/// Home view: hides the car and mission controls, shows the background and home texts,
	/// refreshes the price and labels, and switches to menu music.
	/// </summary>
	public void ShowMainScreen(){
		DriveBtn.SetActive(false);
		LoadCarBtn.SetActive(false);
		UnLoadCarBtn.SetActive(false);
		ArrowLeft.SetActive(false);
		ArrowRight.SetActive(false);
		EmailButton_1.SetActive(false);
		EmailButton_2.SetActive(false);
		EmailButton_3.SetActive(false);
		EmailButton_4.SetActive(false);
		EmailButton_5.SetActive(false);
		CurrentMission.SetActive(false);
		BackgroundPiece.SetActive(true);
		CameraTexture.SetActive(false);
		CheckUpgradePrice();
		HomeText_1.SetActive(true);
		HomeText_2.SetActive(true);
		GameObject.Find("MenuSong").GetComponent<MenuSongScript>().SwitchToMenuMusic();
	}

	/// <summary>
	/// Car preview view: shows the browse arrows and camera texture, hides the game HUD, and points
	/// the car camera rig at the marker created in Awake.
	/// </summary>
	public void ShowCarScreen(){
		HomeText_1.SetActive(false);
		HomeText_2.SetActive(false);
		DriveBtn.SetActive(false);
		LoadCarBtn.SetActive(false);
		UnLoadCarBtn.SetActive(false);
		ArrowLeft.SetActive(true);
		ArrowRight.SetActive(true);
		EmailButton_1.SetActive(false);
		EmailButton_2.SetActive(false);
		EmailButton_3.SetActive(false);
		EmailButton_4.SetActive(false);
		EmailButton_5.SetActive(false);
		CurrentMission.SetActive(false);
		BackgroundPiece.SetActive(false);
		HUD_1.SetActive(false);
		HUD_2.SetActive(false);
		HUD_3.SetActive(false);
		HUD_4.SetActive(false);
		HUD_5.SetActive(false);
		CameraTexture.SetActive(true);
		CheckUpgradePrice();
		GameObject.Find("Car Camera Rig1").GetComponent<AutoCam>().enabled = true;
		GameObject.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(GameObject.Find("GarageCarSpawnPositionGameObject").transform);
		GetComponent<HUD_CameraScript>().GotoGarage = true;
	}

	/// <summary>
	/// SET turns the mission UI on or off. The checks run in priority order: cars still in the
	/// truck, then a full garage (CarsInGarage &gt;= GarageSlots), then no active mission, and
	/// otherwise the active-mission case. CheckForCars runs first so the garage count is current.
	/// </summary>
	public void ShowMissionScreen(bool SET){
		HomeText_1.SetActive(false);
		HomeText_2.SetActive(false);
		DriveBtn.SetActive(false);
		LoadCarBtn.SetActive(false);
		UnLoadCarBtn.SetActive(false);
		ArrowLeft.SetActive(false);
		ArrowRight.SetActive(false);
		BackgroundPiece.SetActive(true);
		CameraTexture.SetActive(false);
		CheckForCars();
		if(CarsInTrailer > 0){
			CurrentMission.SetActive(SET);
			if(SET){
				GameObject.Find("CurrentMissionText").GetComponent<UILabel>().text = "You need to unload the cars from your truck before you can accept a mission.";
			}
		} else if(CarsInGarage >= GarageSlots){
			CurrentMission.SetActive(SET);
			if(SET){
				GameObject.Find("CurrentMissionText").GetComponent<UILabel>().text = "You need more Garage slots to accept a mission.\nYou can get more slots by upgrading your garage or selling a car.";
			}	
		} else if(MCS.HasMission == false){
			EmailButton_1.SetActive(SET);
			// While a tutorial object exists, only the first email is offered.
			if (GameObject.Find ("NGUI_Tutorial") == null) {
				EmailButton_2.SetActive (SET);
				EmailButton_3.SetActive (SET);
				EmailButton_4.SetActive (SET);
				EmailButton_5.SetActive (SET);
		}
			if(SET){
				GameObject.Find("Email_1_Text").GetComponent<UILabel>().text = Email_1_Text;
				if(GameObject.Find ("NGUI_Tutorial") == null){
					GameObject.Find("Email_1_Text").GetComponent<UILabel>().text = Email_1_Text;
					GameObject.Find("Email_2_Text").GetComponent<UILabel>().text = Email_2_Text;
					GameObject.Find("Email_3_Text").GetComponent<UILabel>().text = Email_3_Text;
					GameObject.Find("Email_4_Text").GetComponent<UILabel>().text = Email_4_Text;
					GameObject.Find("Email_5_Text").GetComponent<UILabel>().text = Email_5_Text;
				}
			}
		}else{
			// This branch is reached only with a mission active, so the emails are hidden whenever
			// the panel is shown.
			EmailButton_1.SetActive(!SET);
			EmailButton_2.SetActive(!SET);
			EmailButton_3.SetActive(!SET);
			EmailButton_4.SetActive(!SET);
			EmailButton_5.SetActive(!SET);
			CurrentMission.SetActive(SET);
			if(SET){
				if(MCS.HasMission == true){
					GameObject.Find("CurrentMissionText").GetComponent<UILabel>().text = "You cannot take any more missions, First finish your current mission.";	
				}else{
					GameObject.Find("CurrentMissionText").GetComponent<UILabel>().text = "You cannot take more missions because you do not have enough garage slots.\nYou can upgrade your garage slots or load up some cars and sell the at a dealer.";
				}
			}
		}

	}

	/// <summary>
	/// Ends a garage session: removes the preview car, restores game music and the HUD, and resets
	/// browsing to the first car. It also retargets the camera to the character, unpauses and frees
	/// the character's Rigidbody constraints, then disables this component so Update stops handling
	/// clicks.
	/// </summary>
	public void CloseGarage(){
        Debug.Log("CLOSE GARAGE");
        MCS.GarageHouseAds.SetActive(false);
		if(TempSpawnedCar != null){
			Destroy(TempSpawnedCar);
		}
		GameObject.Find("MenuSong").GetComponent<MenuSongScript>().SwitchToGameMusic();
		// An advertisement is shown only outside the tutorial and only when "DisableAds" is not 1.
		if (GameObject.Find ("NGUI_Tutorial") == null && PlayerPrefs.GetInt ("DisableAds") != 1) {
            Debug.Log("Close Garage Ad");
            saves.ShowAdvertisement();
				}
		GetComponent<HUD_CameraScript>().GotoGarage = false;
		GetComponent<HUD_CameraScript>().GotoBack = true;
		HUD_1.SetActive(true);
		HUD_2.SetActive(true);
		HUD_3.SetActive(true);
		HUD_4.SetActive(true);
		HUD_5.SetActive(true);
		ShowingCarNumber = 1;
		GameObject.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(GameObject.Find("CharacterPrefab(Clone)").transform);
		saves.Pause = false;
		GameObject.Find("CharacterPrefab(Clone)").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		GarageScreen.SetActive(false);
		this.enabled = false;
		// Advances the tutorial only from specific screens. It goes from 6 to 7 after a mission
		// was taken, and from 10 to 11 when no mission is active and the truck holds cars.
		if (GameObject.Find ("NGUI_Tutorial") != null) {
			TutorialScript TS = GameObject.Find ("UI Root").GetComponent<TutorialScript>();
			if(MCS.HasMission){
				if(TS.AtScreen == 6){
					TS.NextTutorialScreen(7);
				}
			}else{
				if(CarsInTrailer > 0){
					if(TS.AtScreen == 10){
						TS.NextTutorialScreen(11);
					}
				}
			}
		}
	}

	/// <summary>
	/// Covers fixed slots 1 to 10, independent of GarageSlots, and touches only the truck flags.
	/// </summary>
	public void UnloadAllCars(){
		for(int i = 1; i <= 10; i++){
			PlayerPrefs.SetInt("GarageCar_" + i + "_LoadedInTruck", 0);
		}
	}

	/// <summary>
	/// Counts slots 1 to 10 whose stored ID is above 0 and returns whether any were found. After
	/// compaction those cars sit in slots 1..CarsInGarage.
	/// </summary>
	public bool CheckForCars(){
		CarsInGarage = 0;
		bool CarFound = false;
		for(int i = 1; i <= 10; i++){
			if(PlayerPrefs.HasKey("GarageCar_" + i + "_ID") && PlayerPrefs.GetInt("GarageCar_" + i + "_ID") > 0){
				CarFound = true;
				CarsInGarage++;
			}
		}
		return CarFound;
	}

	/// <summary>
	/// Writes the car's ID and customization into the given slot with its truck flag cleared. The
	/// caller chooses the slot. CarsInGarage is stored as it currently stands; this method does not
	/// increment it.
	/// </summary>
	public void SaveCarInGarage(int Slot, CarUserControl CUC){
		Debug.Log("SelectedWheels: " + CUC.SelectedWheels);
		PlayerPrefs.SetInt("GarageCar_" + Slot + "_ID", CUC.CarID);
		PlayerPrefs.SetInt("GarageCar_" + Slot + "_SelectedPaint", CUC.SelectedPaint);
		PlayerPrefs.SetInt("GarageCar_" + Slot + "_SelectedDecals", CUC.SelectedDecals);
		PlayerPrefs.SetInt("GarageCar_" + Slot + "_SelectedWheels", CUC.SelectedWheels);
		PlayerPrefs.SetInt("GarageCar_" + Slot + "_SelectedWheelsColor", CUC.SelectedWheelsColor);
		PlayerPrefs.SetInt("GarageCar_" + Slot + "_SelectedGlass", CUC.SelectedGlass);
		PlayerPrefs.SetInt("GarageCar_" + Slot + "_SelectedNeon", CUC.SelectedNeon);
		PlayerPrefs.SetInt("GarageCar_" + Slot + "_LoadedInTruck", 0);
		PlayerPrefs.SetInt("CarsInGarage", CarsInGarage);
		Debug.Log("Saved car in slot: " + Slot + " with ID: " + PlayerPrefs.GetInt("GarageCar_" + Slot + "_ID"));
	}
	
	/// <summary>
	/// Spawns a full, drivable copy of the stored car at the free-ride spawn point and then closes
	/// the garage. FindDecals receives the car ID before SetCarCustomization applies the copied
	/// choices.
	/// </summary>
	public void LoadFreeRideCar(int Slot){
		TempFreeRideCar = (GameObject)Instantiate(Resources.Load("Cars/Car_" + PlayerPrefs.GetInt("GarageCar_" + Slot + "_ID").ToString(), typeof(GameObject)));
		TempFreeRideCar.transform.position = GameObject.Find("FreeRideCarSpawnPosition").transform.position;
		TempFreeRideCar.transform.eulerAngles = GameObject.Find("FreeRideCarSpawnPosition").transform.eulerAngles;
		TempFreeRideCar.GetComponent<CarUserControl>().SelectedPaint = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedPaint");
		TempFreeRideCar.GetComponent<CarUserControl>().SelectedDecals = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedDecals");
		TempFreeRideCar.GetComponent<CarUserControl>().SelectedWheels = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedWheels");
		TempFreeRideCar.GetComponent<CarUserControl>().SelectedWheelsColor = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedWheelsColor");
		TempFreeRideCar.GetComponent<CarUserControl>().SelectedGlass = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedGlass");
		TempFreeRideCar.GetComponent<CarUserControl>().SelectedNeon = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedNeon");
		TempFreeRideCar.GetComponent<CarUserControl>().FindDecals(PlayerPrefs.GetInt("GarageCar_" + Slot + "_ID"));
		TempFreeRideCar.GetComponent<CarUserControl>().CarLocked = false;
		TempFreeRideCar.GetComponent<CarUserControl>().SetCarCustomization();
		TempFreeRideCar.GetComponent<CarUserControl>().IsFreeRideCar = true;
		CloseGarage();
	}

	/// <summary>
	/// Builds a display-only preview: any previous preview is replaced, and the stored prefab is
	/// placed at the garage spawn with z forced to 901. Its colliders, wheel physics, audio, arrow
	/// and parking components are removed so it cannot drive or collide.
	/// </summary>
	public void LoadCarFromGarage(int Slot){
		if(TempSpawnedCar != null){
			Destroy(TempSpawnedCar);
		}
		TempSpawnedCar = (GameObject)Instantiate(Resources.Load("Cars/Car_" + PlayerPrefs.GetInt("GarageCar_" + Slot + "_ID").ToString(), typeof(GameObject)));
		TempSpawnedCar.transform.position = GarageCarSpawnPosition;
		TempSpawnedCar.transform.eulerAngles = GarageCarSpawnRotation;
		TempSpawnedCar.transform.position = new Vector3(TempSpawnedCar.transform.position.x, TempSpawnedCar.transform.position.y, 901);
		//Colliders
		TempSpawnedCar.transform.Find("Colliders").gameObject.SetActive(false);
		//Scripts
		Destroy(TempSpawnedCar.transform.Find("Wheel Hub Back Left").GetComponent<Wheel>());
		Destroy(TempSpawnedCar.transform.Find("Wheel Hub Back Right").GetComponent<Wheel>());
		Destroy(TempSpawnedCar.transform.Find("Wheel Hub Front Left").GetComponent<Wheel>());
		Destroy(TempSpawnedCar.transform.Find("Wheel Hub Front Right").GetComponent<Wheel>());
		//Wheel Colliders
		Destroy(TempSpawnedCar.transform.Find("Wheel Hub Back Left").GetComponent<WheelCollider>());
		Destroy(TempSpawnedCar.transform.Find("Wheel Hub Back Right").GetComponent<WheelCollider>());
		Destroy(TempSpawnedCar.transform.Find("Wheel Hub Front Left").GetComponent<WheelCollider>());
		Destroy(TempSpawnedCar.transform.Find("Wheel Hub Front Right").GetComponent<WheelCollider>());
		//Extra
		Destroy(TempSpawnedCar.transform.Find("Arrow").gameObject);
		Destroy(TempSpawnedCar.GetComponent<CarAudio>());
		Destroy(TempSpawnedCar.GetComponent<ParkingSpot>());
		// Customization is applied through CarUserControl before that component is destroyed
		// below, because the preview needs the paint, wheels and decals but not the driving logic.
		TempSpawnedCar.GetComponent<CarUserControl>().SelectedPaint = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedPaint");
		TempSpawnedCar.GetComponent<CarUserControl>().SelectedDecals = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedDecals");
		TempSpawnedCar.GetComponent<CarUserControl>().SelectedWheels = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedWheels");
		TempSpawnedCar.GetComponent<CarUserControl>().SelectedWheelsColor = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedWheelsColor");
		TempSpawnedCar.GetComponent<CarUserControl>().SelectedGlass = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedGlass");
		TempSpawnedCar.GetComponent<CarUserControl>().SelectedNeon = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedNeon");
		TempSpawnedCar.GetComponent<CarUserControl>().FindDecals(PlayerPrefs.GetInt("GarageCar_" + Slot + "_ID"));
		TempSpawnedCar.GetComponent<CarUserControl>().SetCarCustomization();
		Destroy(TempSpawnedCar.GetComponent<CarUserControl>());
		Destroy(TempSpawnedCar.GetComponent<CarController>());
		Destroy(TempSpawnedCar.GetComponent<Rigidbody>());
		// The button states follow the slot's truck flag: 0 offers Load, and 1 offers Unload.
		DriveBtn.SetActive(true);
		if(PlayerPrefs.GetInt("GarageCar_" + Slot + "_LoadedInTruck") == 0){
			LoadCarBtn.SetActive(true);
			UnLoadCarBtn.SetActive(false);
		}
		if(PlayerPrefs.GetInt("GarageCar_" + Slot + "_LoadedInTruck") == 1){
			LoadCarBtn.SetActive(false);
			UnLoadCarBtn.SetActive(true);
		}
	}
	
	/// <summary>
	/// Increments first and rolls back if the cap is exceeded. With TruckSlots 2 and CarsInTrailer
	/// 2, the count goes to 3, fails the check, returns to 2, and nothing is saved.
	/// </summary>
	public void LoadCarIntoTruck(int Slot){
		CarsInTrailer++;
		if(CarsInTrailer <= TruckSlots){
			PlayerPrefs.SetInt("GarageCar_" + Slot + "_LoadedInTruck", 1);
			LoadCarBtn.SetActive(false);
			UnLoadCarBtn.SetActive(true);
			DriveBtn.SetActive(false);
		}else{
			CarsInTrailer--;
		}
	}
	
	/// <summary>
	/// Clears the slot's truck flag and decrements the trailer count without checking the flag's
	/// previous value.
	/// </summary>
	public void UnLoadCarIntoTruck(int Slot){
		PlayerPrefs.SetInt("GarageCar_" + Slot + "_LoadedInTruck", 0);
		CarsInTrailer--;
		LoadCarBtn.SetActive(true);
		UnLoadCarBtn.SetActive(false);
		DriveBtn.SetActive(true);
	}

	/// <summary>
	/// Compacts the saved garage so occupied slots are contiguous from slot 1. For each empty slot,
	/// it moves the first later occupied slot's data into it and empties the source. Example: IDs
	/// [0, 0, 7] put 7 into slot 1 and clear slot 3, and then slot 2 finds nothing later.
	/// </summary>
	public void ResetGarageCarPrefs(){
		for (int CurrentSlot = 1; CurrentSlot <= 10; CurrentSlot++) {
			if(PlayerPrefs.GetInt("GarageCar_" + CurrentSlot + "_ID") == 0){
				for(int FutureSlot = CurrentSlot+1; FutureSlot <= 10; FutureSlot++){
					if(PlayerPrefs.GetInt("GarageCar_" + FutureSlot + "_ID") > 0){
						PlayerPrefs.SetInt("GarageCar_" + CurrentSlot + "_ID", PlayerPrefs.GetInt("GarageCar_" + FutureSlot + "_ID"));
						PlayerPrefs.SetInt("GarageCar_" + CurrentSlot + "_SelectedPaint", PlayerPrefs.GetInt("GarageCar_" + FutureSlot + "_SelectedPaint"));
						PlayerPrefs.SetInt("GarageCar_" + CurrentSlot + "_SelectedDecals", PlayerPrefs.GetInt("GarageCar_" + FutureSlot + "_SelectedDecals"));
						PlayerPrefs.SetInt("GarageCar_" + CurrentSlot + "_SelectedWheels", PlayerPrefs.GetInt("GarageCar_" + FutureSlot + "_SelectedWheels"));
						PlayerPrefs.SetInt("GarageCar_" + CurrentSlot + "_SelectedWheelsColor", PlayerPrefs.GetInt("GarageCar_" + FutureSlot + "_SelectedWheelsColor"));
						PlayerPrefs.SetInt("GarageCar_" + CurrentSlot + "_SelectedGlass", PlayerPrefs.GetInt("GarageCar_" + FutureSlot + "_SelectedGlass"));
						PlayerPrefs.SetInt("GarageCar_" + CurrentSlot + "_SelectedNeon", PlayerPrefs.GetInt("GarageCar_" + FutureSlot + "_SelectedNeon"));
						PlayerPrefs.SetInt("GarageCar_" + CurrentSlot + "_LoadedInTruck", PlayerPrefs.GetInt("GarageCar_" + FutureSlot + "_LoadedInTruck"));
						PlayerPrefs.SetInt("GarageCar_" + FutureSlot + "_LoadedInTruck", 0);
						PlayerPrefs.SetInt("GarageCar_" + FutureSlot + "_ID", 0);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Buys one slot only if the player can afford UpgradePrice and has fewer than 8 slots. The
	/// closing CheckUpgradePrice loads the next price. Example: 1 slot and 60000 money pays 50000,
	/// leaving 2 slots and a next price of 100000.
	/// </summary>
	void UpgradeGarage(){
		Debug.Log(saves.Money);
		if(saves.Money >= UpgradePrice){
			if(GarageSlots < 8){
				Debug.Log("GOT NEW SLOT");
		        saves.DecreaseMoney(UpgradePrice);
				PlayerPrefs.SetInt("GarageSlots", PlayerPrefs.GetInt("GarageSlots") + 1);
				GarageSlots = PlayerPrefs.GetInt("GarageSlots");
				GameObject.Find("MoneyLabel").GetComponent<UILabel>().text = TurnIntToString(saves.Money);
				GarageCarLabel.GetComponent<UILabel>().text = CarsInGarage + "/" + GarageSlots;
				GarageMoneyLabel.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
			}
		}
		CheckUpgradePrice();
	}

	/// <summary>
	/// Runs only while the garage is open. On each left click it raycasts from the UI camera
	/// through the pointer and matches the hit object's name against every button below. The blocks
	/// are separate ifs, so one click can pass through more than one block.
	/// </summary>
	void Update(){
		if(MyCam == null){
			MyCam = GameObject.Find("UICamera").camera;
		}
		RaycastHit hit;
		Ray ray = MyCam.ScreenPointToRay(Input.mousePosition);
		
		if (Input.GetMouseButtonDown(0)){
			if(Physics.Raycast(ray, out hit)){
				if(hit.transform.name == "ArrowLeft_Btn"){
					// Browsing needs at least two cars. The left arrow wraps from 1 to the last
					// car: with 3 cars, 1 becomes 0 and then 3.
					if(CarsInGarage > 1){
						CheckForCars();
						ShowingCarNumber--;
						if(ShowingCarNumber <= 0){
							ShowingCarNumber = CarsInGarage;
						}
						LoadCarFromGarage(ShowingCarNumber);
						if(PlayerPrefs.GetInt("GarageCar_" + ShowingCarNumber + "_LoadedInTruck") == 0){
							DriveBtn.SetActive(true);
							LoadCarBtn.SetActive(true);
							UnLoadCarBtn.SetActive(false);
						}
						if(PlayerPrefs.GetInt("GarageCar_" + ShowingCarNumber + "_LoadedInTruck") == 1){
							DriveBtn.SetActive(false);
							LoadCarBtn.SetActive(false);
							UnLoadCarBtn.SetActive(true);
						}
					}
				}
				if(hit.transform.name == "ArrowRight_Btn"){
					if(CarsInGarage > 1){
						CheckForCars();
						ShowingCarNumber++;
						// The right arrow wraps past the last car back to 1: with 3 cars, 3
						// becomes 4 and then 1.
						if(ShowingCarNumber > CarsInGarage){
							ShowingCarNumber = 1;
						}
						LoadCarFromGarage(ShowingCarNumber);
					}
				}
				// Re-syncs the drive, load and unload buttons with the shown car's truck flag
				// after either arrow.
				if(hit.transform.name == "ArrowLeft_Btn" || hit.transform.name == "ArrowRight_Btn"){
					if(PlayerPrefs.GetInt("GarageCar_" + ShowingCarNumber + "_LoadedInTruck") == 0){
						DriveBtn.SetActive(true);
						LoadCarBtn.SetActive(true);
						UnLoadCarBtn.SetActive(false);
					}
					if(PlayerPrefs.GetInt("GarageCar_" + ShowingCarNumber + "_LoadedInTruck") == 1){
						DriveBtn.SetActive(false);
						LoadCarBtn.SetActive(false);
						UnLoadCarBtn.SetActive(true);
					}
				}
				// Driving out a car and loading it onto the truck are both blocked while a mission
				// is active.
				if(hit.transform.name == "DriveCar_Btn"){
					if(MCS.HasMission == false){
						LoadFreeRideCar(ShowingCarNumber);
					}
				}
				if(hit.transform.name == "LoadCar_Btn"){
					if(MCS.HasMission == false){
						LoadCarIntoTruck(ShowingCarNumber);
					}
				}
				if(hit.transform.name == "UnLoadCar_Btn"){
					UnLoadCarIntoTruck(ShowingCarNumber);
				}
				// Removes the preview car before switching to the mission view.
				if(hit.transform.name == "Missions_Btn"){
					if(TempSpawnedCar != null){
						Destroy(TempSpawnedCar);
					}
					ShowMissionScreen(true);
				}
				if(hit.transform.name == "Upgrade_Btn"){
					UpgradeGarage();
				}
				if(hit.transform.name == "Drive_Btn"){
					CloseGarage();
				}
				// Opens the car view only when no mission is active and at least one car is
				// stored, starting from the first slot.
				if(hit.transform.name == "Cars_Btn"){
					if(MCS.HasMission == false){
						ShowMissionScreen(false);
						CheckForCars();
						if(CarsInGarage > 0){
							ShowCarScreen();
							ShowingCarNumber = 1;
							LoadCarFromGarage(ShowingCarNumber);
						}
					}
				}
				// Mission 1 is not accepted from here while the tutorial object exists.
				if(hit.transform.name == "EmailButton_1"){
					if(GameObject.Find ("NGUI_Tutorial") == null){
						AcceptMission(1);
					}
				}
				if(hit.transform.name == "EmailButton_2"){
					AcceptMission(2);
				}
				if(hit.transform.name == "EmailButton_3"){
					AcceptMission(3);
				}
				if(hit.transform.name == "EmailButton_4"){
					AcceptMission(4);
				}
				if(hit.transform.name == "EmailButton_5"){
					AcceptMission(5);
				}
				// Both Vote and Never set AskForVote to 1, which stops OnEnable from counting or
				// showing the popup again. Later keeps it at 0 and restarts the count.
				if(hit.transform.name == "VoteBtn"){
					PlayerPrefs.SetInt("AskForVote",1);
					PlayerPrefs.SetInt("AskForVoteTimer",0);
					VotePopup.SetActive(false);
					Application.OpenURL ("market://details?id=" + saves.BundleIndentifier);
				}
				if(hit.transform.name == "VoteLaterBtn"){
					PlayerPrefs.SetInt("AskForVote",0);
					PlayerPrefs.SetInt("AskForVoteTimer",0);
					VotePopup.SetActive(false);
				}
				if(hit.transform.name == "VoteNeverBtn"){
					PlayerPrefs.SetInt("AskForVote",1);
					PlayerPrefs.SetInt("AskForVoteTimer",0);
					VotePopup.SetActive(false);
				}
			}
		}
	}
}
