/*
 * Drives the in-game HUD: it turns touch and button input into steering, throttle, gear and
 * forklift state, moves the car camera between preset angles, and opens or closes menus and
 * pop-ups. Update reads the steering-wheel touch each frame and turns it into a wheel angle and a
 * value scaled to -1..1 in wheelAngleScaledToOne. FixedUpdate handles the escape key and runs
 * whichever Goto camera flags are set. It also animates the pedal sprites, sets CarThrottle and
 * moves the forklift arms. Menu handlers share the saves.Pause flag and the "PopOpen" PlayerPrefs
 * key, which gate most buttons while a pop-up is open.
 */
using UnityEngine;

public class HUD_CameraScript : MonoBehaviour {
	
	public Save_score saves;
	public GameObject Cam;
	private GameObject GAMESETTINGS;
	public GameObject WorldMap;
	public GameObject WorldMapPanel;
	public GameObject BuildingSliderMenu;
	
	public bool GotoTop;
	public bool GotoTopSide;
	public bool GotoTrailerView;
	public bool GotoLeft;
	public bool GotoRight;
	public bool GotoBack;
	public bool GotoFront;
	public bool GotoPosFinish;
	public bool GotoStartBack;
	public bool GotoGarage;
	[HideInInspector]public float CamSpeed = 0.15f;
	
	/// <summary>
	/// Camera targets are local Euler angles in degrees for the camera pivot. They are written the
	/// way Unity reports localEulerAngles, so a target such as -13 is reached as 347.
	/// </summary>
	[HideInInspector] public Vector3 StartCamPosition = new Vector3(77,180,360);
	private Vector3 PosTop = new Vector3(54.5f,0,0);
	private Vector3 PosTop2 = new Vector3(54.5f,0,180);
	private Vector3 PosLeft = new Vector3(30,65,320);
	private Vector3 PosRight = new Vector3(30,290,40);
	private Vector3 PosBack = new Vector3(-13,0,0);
	private Vector3 PosFront = new Vector3(60,180,0);
	private Vector3 PosFinish = new Vector3(58,92,-50);
	private Vector3 PosTrailerView = new Vector3(5,45,332);
	private Vector3 PosTrailerView2 = new Vector3(48,243,32); 
	[HideInInspector] public Vector3 PosGarage = new Vector3(0,0,0);
	
	public GameObject GetMissionsMenu;
	public GameObject HireGangstersMenu;
	public GameObject BuildingMenu;
	public GameObject BuyAdsAwayMenu;
	public GameObject AttackMenu;
	public GameObject BombMenu;
	public GameObject AttackCompletedMenu;
	public GameObject TextPopUp;
	private GameObject TempCar;
	public GameObject PauseMenu;
	public GameObject GearBoxO;
	public UILabel HealthLabel;
	public UILabel GangsterLabel;
	public UITexture GangsterLevelTexture;
	public GameObject Weapon_1_Btn;
	public GameObject Weapon_2_Btn;
	public GameObject Weapon_3_Btn;
	public GameObject FireButton;
	public GameObject CamBackToPlayerButton;
	public GameObject SwitchTargetButton;
	bool CamTouch;
	bool GearTouch;
	/// <summary>
	/// Read by other scripts as the pedal state; gas wins over brake when both are held.
	/// </summary>
	[HideInInspector] public int CarThrottle; //0 none, 1 gas, -1 break
	private GameObject GasButton;
	/// <summary>
	/// Original sprite heights, captured in Start, so the pressed animation can shrink to three
	/// quarters of them and grow back to them.
	/// </summary>
	private int GasPaddleHeight;
	private GameObject BrakeButton;
	private int BrakePaddleHeight;
	private GameObject CamObject;
	private int CamHeight;
	private int CamWidth;
	private bool CamMovingCenter;
	
	public Vector3 Tend;
	public GameObject NGUIwheel;
	public Camera UIcam;
	/// <summary>
	/// Limit in degrees for the accumulated wheel rotation, so the default of 500 allows more than
	/// one full turn each way.
	/// </summary>
	public float wheelAngleMax = 500f;
	public float wheelAngleScaledToOne;
	/// <summary>
	/// Degrees per second at which the wheel springs back to centre after release.
	/// </summary>
	public float speedRotateBack = 1000f;
	
	private bool ShowEndScreenOnce;
	
	/// <summary>
	/// Per-axis latches for the GotoBack arrival test; each stays true once its axis has entered
	/// the window, until all three are true.
	/// </summary>
	private bool Set1;
	private bool Set2;
	private bool Set3;
	
	private Vector3 wheelCenter;
	private float wheelAngle;
	private float wheelOldAngle;
	private bool isReset;
	private bool NotOnWheel;
	private bool IsBraking;
	private bool IsGas;
	private bool IsSteering;
	/// <summary>
	/// Finger id of the touch that grabbed the wheel, or -1 when no touch is steering.
	/// </summary>
	private int SteeringWheelTouchID = -1;
	private bool isSwiping;
	
	public GameObject GarageMiddleLayer;
	public GameObject GarageTopLayer;
	private bool FL_Up;
	private bool FL_Down;
	[HideInInspector] public bool ForkLiftPrevention;
	
	public AudioClip StarSound;
	public AudioClip POPSound;
	public AudioClip ClickSound;
	public AudioClip SwitchGear;
	public AudioClip SwitchGearCrack;
	public AudioClip CarCrash;
	public AudioClip BuySound;
	public AudioClip TransitionSound;
	public AudioClip FinishSound1;
	public AudioClip FinishSound2;
	public AudioClip FinishSound3;
	public AudioClip SearchSound;
	
	public AudioSource StarSoundSource;
	public AudioSource POPSoundSource;
	public AudioSource ClickSoundSource;
	public AudioSource CarCrashSource;
	public AudioSource BuySoundSource;
	public AudioSource FinishSoundSource1;
	public AudioSource FinishSoundSource2;
	public AudioSource FinishSoundSource3;
	AudioSource SwitchGearSource;
	AudioSource SwitchGearCrackSource;
	
	private MainCarScript MCS;
	private TouchCameraOrbit TCO;
	/// <summary>
	/// Counts FixedUpdate calls so the idle pedal sprites grow back only on every fifth call.
	/// </summary>
	private int anitim1;
	
	public GameObject TextPOP_GoToShopBtn;
	public GameObject TextPOP_BuyWeaponBtn;
	
	/// <summary>
	/// Each call adds a new AudioSource component to the main camera's object, so Start leaves ten
	/// sources there, one per clip. Playback elsewhere uses PlayOneShot with the same clip, and
	/// playOnAwake is off so nothing sounds on creation.
	/// </summary>
	AudioSource SetUpEngineAudioSource(AudioClip clip,float vol=0.5f){
		
		var source = Camera.main.gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = vol;
		source.loop = false;
		source.playOnAwake = false;
		
		source.minDistance = 5;
		source.dopplerLevel = 0;
		
		return source;
	}
	
	/// <summary>
	/// Start depends on scene objects found by name: "Car" with its "Car Camera Rig1/Pivot/Pivot"
	/// child, "gasbg", "brakebg", "CamTop/CamTopbg" and "GAME_SETTINGS". Cam is overwritten here,
	/// so any value set in the inspector is replaced.
	/// </summary>
	void Start () {
		
		HireGangstersMenu.SetActive(false);
		
		BuySoundSource = SetUpEngineAudioSource(BuySound,0.5f);
		
		ClickSoundSource = SetUpEngineAudioSource(ClickSound,0.5f);
		POPSoundSource = SetUpEngineAudioSource(POPSound,0.5f);
		StarSoundSource  = SetUpEngineAudioSource(StarSound,0.5f);
		
		SwitchGearSource = SetUpEngineAudioSource(SwitchGear,0.5f);
		SwitchGearCrackSource = SetUpEngineAudioSource(SwitchGearCrack,0.1f);
		CarCrashSource = SetUpEngineAudioSource(CarCrash,0.5f);
		
		FinishSoundSource1 = SetUpEngineAudioSource(FinishSound1,0.5f);
		FinishSoundSource2 = SetUpEngineAudioSource(FinishSound2,0.5f);
		FinishSoundSource3 = SetUpEngineAudioSource(FinishSound3,0.5f);
		
		// The wheel centre is converted to screen pixels once, here, and every steering angle is
		// measured from this point.
		wheelCenter = UIcam.WorldToScreenPoint(NGUIwheel.GetComponent<UIWidget>().worldCenter);
		MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
		TCO = GameObject.Find("Car").transform.Find("Car Camera Rig1").transform.Find("Pivot").transform.Find("Pivot").GetComponent<TouchCameraOrbit>();

		Cam = GameObject.Find("Car").transform.Find("Car Camera Rig1").transform.Find("Pivot").transform.Find("Pivot").gameObject;
		
		GasButton = GameObject.Find("gasbg");
		GasPaddleHeight = GasButton.GetComponent<UISprite>().height;
		BrakeButton = GameObject.Find("brakebg");
		BrakePaddleHeight = BrakeButton.GetComponent<UISprite>().height;
		
		CamObject = GameObject.Find("CamTop").transform.Find("CamTopbg").gameObject;
		CamHeight = CamObject.GetComponent<UISprite>().height;
		CamWidth = CamObject.GetComponent<UISprite>().width;
		
		GAMESETTINGS = GameObject.Find("GAME_SETTINGS");
		
		// The menu was switched off at the top of Start, but the label reads fields from its
		// component, which still works on an inactive object.
		UpdateGangsterAmmountLabel();
		
		WorldMap.SetActive(false);
		WorldMapPanel.SetActive(false);
	}
	
	/// <summary>
	/// Compares raw values with a strict less-than and no wrap-around, so 359.5 and 0 count as far
	/// apart even though they are nearly the same angle.
	/// </summary>
	bool RoughlyEqual (float a, float b, float tolerance=1.5f) {
		
		return Mathf.Abs(a-b) < tolerance;
	}
	
	/// <summary>
	/// The bomb and assassin buttons share one menu; IsBomb must be set before OpenMenu so the menu
	/// opens in the right mode.
	/// </summary>
	public void OpenBombMenu(){
		
		BombMenu.GetComponent<BombMenu>().IsBomb = true;
		BombMenu.GetComponent<BombMenu>().OpenMenu();
	}
	public void OpenAssassinMenu(){
		
		BombMenu.GetComponent<BombMenu>().IsBomb = false;
		BombMenu.GetComponent<BombMenu>().OpenMenu();
	}
	
	public void OpenGetMissionsMenu(){
		// Missions can be taken only when none is active, no gangster mission is running and the
		// tutorial has been marked finished in PlayerPrefs.
		if (!MCS.MissionTaken && !MCS.HasGangsterMission && PlayerPrefs.GetInt("TutorialFinished") == 1) {
			GetMissionsMenu.GetComponent<GetMissions>().OpenMenu();
		}
	}
	
	/// <summary>
	/// BTN selects the layout. Empty centres the resume button and hides both extra buttons.
	/// "GoToShop" or "BuyWeapon" moves resume to x -155 and shows the matching button. Any other
	/// string changes only the text and leaves the buttons as they were.
	/// </summary>
	public void OpenTextPopUp(string TXT, string BTN = "") {
		
		TextPopUp.SetActive(true);
		TextPopUp.transform.Find("Info").GetComponent<UILabel>().text = TXT;
		
		if (BTN == string.Empty) {
			
			TextPopUp.transform.Find("Resume_btn").transform.localPosition = new Vector3(0f,-45f,0);
			TextPOP_GoToShopBtn.SetActive(false);
			TextPOP_BuyWeaponBtn.SetActive(false);
		} else if (BTN == "GoToShop") {
			
			TextPopUp.transform.Find("Resume_btn").transform.localPosition = new Vector3(-155f,-45f,0);
			TextPOP_GoToShopBtn.SetActive(true);
			TextPOP_BuyWeaponBtn.SetActive(false);
		} else if (BTN == "BuyWeapon") {
			
			TextPopUp.transform.Find("Resume_btn").transform.localPosition = new Vector3(-155f,-45f,0);
			TextPOP_GoToShopBtn.SetActive(false);
			TextPOP_BuyWeaponBtn.SetActive(true);
		}
	}
	
	public void CloseTextPopUp() {
	
		Debug.Log ("CLOSE TEXT POPUP");
		
		TextPopUp.SetActive(false);
			
       // During the tutorial, closing the pop-up resumes the game. Outside the screens tutorial,
       // assignment 1 advances to the next one, and assignment 12 records the current scene and
       // asks the loading screen to load scene number 4.
       if(GetComponent<TutorialScript>().TutorialIsActive){
		   
           saves.Pause = false;

           if(!GetComponent<TutorialScript>().ScreensTutorial)
           {
			
				if(GetComponent<TutorialScript>().AtAssignment == 1)
				{ 
					GetComponent<TutorialScript>().NextTutorialAssignment();
				}
				if(GetComponent<TutorialScript>().AtAssignment == 12)
				{
					PlayerPrefs.SetString("PreviousScene", Application.loadedLevelName);
					PlayerPrefs.SetInt("LoadSceneNumber",4);
					GameObject.Find("NGUI_LoadingUP").GetComponent<LoadingScreen>().OpenClose(2);
				}
			}
        }
	}
	/// <summary>
	/// Closes first, which may unpause during the tutorial, then OnClickShop pauses again and opens
	/// the shop.
	/// </summary>
	public void ShopTextPopUp() {
		
		Debug.Log ("CLOSE TEXT POPUP AND OPEN SHOP");
		
		CloseTextPopUp();
		OnClickShop();
	}
	
	/// <summary>
	/// Uses saves.SelectedWeaponToBuy set by SwitchToShotgun or SwitchToTommy. Weapon 2 costs 5000
	/// and weapon 3 costs 10000. If money is short nothing happens and the pop-up stays open.
	/// Ownership is written both to the shooting component and to PlayerPrefs, so it persists.
	/// </summary>
	public void BuyWeaponBtn() {
		
		Debug.Log ("CLOSE TEXT POPUP AND Bought weapon: " + saves.SelectedWeaponToBuy);
		
		if(saves.SelectedWeaponToBuy == 2 && saves.Money >= 5000) {
			
			saves.DecreaseMoney(5000);
			MCS.TempCharacter.GetComponent<PlayerShooting>().BoughtWeapon_2 = true;
			PlayerPrefs.SetInt("BoughtWeapon_2",1);
			CloseTextPopUp();
			BuySoundSource.PlayOneShot(BuySound);
		} else if (saves.SelectedWeaponToBuy == 3 && saves.Money >= 10000) {
			saves.DecreaseMoney(10000);
			MCS.TempCharacter.GetComponent<PlayerShooting>().BoughtWeapon_3 = true;
			PlayerPrefs.SetInt("BoughtWeapon_3",1);
			CloseTextPopUp();
			BuySoundSource.PlayOneShot(BuySound);
		}
	}
	
	
	void Update() {
		
		// Only the touch whose finger id grabbed the wheel updates Tend; if that finger is not in
		// this frame's touches, Tend keeps its last position.
		if(IsSteering) {
			foreach(Touch touch in Input.touches){
				if (touch.fingerId == SteeringWheelTouchID)
				{
					Tend = touch.position;
				}
			}
			NotOnWheel = false;
			
			doSteeringCalculations();
			doSteeringWidgetRotation();
			isReset = false;
			// Stores the current angle from the wheel centre so the next frame's calculation works
			// on the change since this one.
			wheelOldAngle = Vector2.Angle(Vector2.up, new Vector3(Tend.x - wheelCenter.x, Tend.y - wheelCenter.y ,0));
		}else {
			// With no steering touch the wheel eases back toward zero each frame.
			resetWheel();
		}
	}
	
	void FixedUpdate () {
		
		// Escape toggles the same pause state as OnClickPause, but without its PopOpen check.
		// Before pausing in a car, the car's rigidbody velocity is kept in saves.CarVel.
		if (Input.GetKeyDown("escape")) {
			if (saves.Pause){
				saves.Pause = false;
				PlayerPrefs.SetInt("PopOpen",0);
				GetComponent<PauseMenuScript>().enabled = false;
				PauseMenu.SetActive(false);
			} else {
				
				if(!MCS.OnFoot) {
					TempCar = MCS.TempCar;
					saves.CarVel = TempCar.rigidbody.velocity;
				}
				saves.Pause = true;
				PlayerPrefs.SetInt("PopOpen",1);
				GetComponent<PauseMenuScript>().enabled = true;
				PauseMenu.SetActive(true);
			}
			
			ClickSoundSource.PlayOneShot(ClickSound);
		}
		
		if(GAMESETTINGS != null && GAMESETTINGS.GetComponent<GameSettings>().ChangeFieldOfViewSwitch) {
			
			ChangeCameraFieldOfView();
		}
		
		// At level end the camera eases toward PosFinish at one sixth of CamSpeed, and only axes
		// still more than 1.5 degrees away are moved.
		if(saves.level_comp || saves.level_failed) {
			
			TempCar = MCS.TempCar;
			
			if(!RoughlyEqual(Cam.transform.localEulerAngles.x,PosFinish.x,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosFinish.x,CamSpeed/6),Cam.transform.localEulerAngles.y,Cam.transform.localEulerAngles.z); }
			if(!RoughlyEqual(Cam.transform.localEulerAngles.y,PosFinish.y,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosFinish.y,CamSpeed/6),Cam.transform.localEulerAngles.z); }
			if(!RoughlyEqual(Cam.transform.localEulerAngles.z,PosFinish.z,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Cam.transform.localEulerAngles.y,Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosFinish.z,CamSpeed/6)); }
			
			// The end screen opens as soon as any one axis is within 3 degrees of its target.
			// ShowEndScreenOnce makes it fire a single time, and nothing in this script clears
			// that latch.
			if(RoughlyEqual(Cam.transform.localEulerAngles.x,PosFinish.x,3f) || RoughlyEqual(Cam.transform.localEulerAngles.y,PosFinish.y,3f) || RoughlyEqual(Cam.transform.localEulerAngles.z,PosFinish.z,3f)) {
				if(!ShowEndScreenOnce){
					ShowEndScreenOnce = true;
					transform.GetComponent<level_complete>().ShowGameOverScreen();
				}
			}
		}
		
		// Moves toward PosTrailerView at one third of CamSpeed with the orbit script disabled.
		// When all three axes are within 1.5 degrees the flag clears, but the orbit script is not
		// re-enabled here.
		if(GotoGarage) {
			TCO.enabled = false;
			if(!RoughlyEqual(Cam.transform.localEulerAngles.x,PosTrailerView.x,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosTrailerView.x,CamSpeed/3),Cam.transform.localEulerAngles.y,Cam.transform.localEulerAngles.z); }
			if(!RoughlyEqual(Cam.transform.localEulerAngles.y,PosTrailerView.y,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosTrailerView.y,CamSpeed/3),Cam.transform.localEulerAngles.z); Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosTrailerView.y,CamSpeed/3),Cam.transform.localEulerAngles.z);}
			if(!RoughlyEqual(Cam.transform.localEulerAngles.z,PosTrailerView.z,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Cam.transform.localEulerAngles.y,Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosTrailerView.z,CamSpeed/3)); }
			
			if(RoughlyEqual(Cam.transform.localEulerAngles.x, PosTrailerView.x, 1.5f)) {
				if (RoughlyEqual(Cam.transform.localEulerAngles.y, PosTrailerView.y, 1.5f)) {
					if (RoughlyEqual(Cam.transform.localEulerAngles.z, PosTrailerView.z, 1.5f)) {
						GotoGarage = false;
					}
				}
			}
		}
		
		// Moves to the back view with orbit disabled. On arrival it hands over to GotoBack,
		// re-enables the orbit script and calls StartCarFunction, so the car starts only after
		// this camera move.
		if(GotoStartBack){
			TCO.enabled = false;
			if(!RoughlyEqual(Cam.transform.localEulerAngles.x,PosBack.x,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosBack.x,CamSpeed/3),Cam.transform.localEulerAngles.y,Cam.transform.localEulerAngles.z); }
			if(!RoughlyEqual(Cam.transform.localEulerAngles.y,PosBack.y,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosBack.y,CamSpeed/3),Cam.transform.localEulerAngles.z); Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosBack.y,CamSpeed/3),Cam.transform.localEulerAngles.z);}
			if(!RoughlyEqual(Cam.transform.localEulerAngles.z,PosBack.z,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Cam.transform.localEulerAngles.y,Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosBack.z,CamSpeed/3)); }
			
			if (Mathf.Abs(Mathf.DeltaAngle(Cam.transform.localEulerAngles.x, PosBack.x)) < 3.0f) {
				if (Mathf.Abs(Mathf.DeltaAngle(Cam.transform.localEulerAngles.y, PosBack.y)) < 3.0f) {
					if (Mathf.Abs(Mathf.DeltaAngle(Cam.transform.localEulerAngles.z, PosBack.z)) < 3.0f) {
						GotoStartBack = false;
						GotoBack = true;
						TCO.enabled = true;
						MCS.StartCarFunction();
					}
				}
			}
		}
		
		// Each ease step moves an axis CamSpeed (0.15) of its remaining gap, so the gap shrinks to
		// 85% per fixed step. A 90 degree gap drops under 1.5 after about 26 steps.
		if(GotoTop){
			TempCar = MCS.TempCar;
			if(!RoughlyEqual(Cam.transform.localEulerAngles.x,PosTop.x,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosTop.x,CamSpeed),Cam.transform.localEulerAngles.y,Cam.transform.localEulerAngles.z); }
			if(!RoughlyEqual(Cam.transform.localEulerAngles.y,PosTop.y,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosTop.y,CamSpeed),Cam.transform.localEulerAngles.z); }
			if(!RoughlyEqual(Cam.transform.localEulerAngles.z,PosTop.z,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Cam.transform.localEulerAngles.y,Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosTop.z,CamSpeed)); }
			
			if(RoughlyEqual(Cam.transform.localEulerAngles.x,PosTop.x,1.5f)) {
				if(RoughlyEqual(Cam.transform.localEulerAngles.y,PosTop.y,1.5f)) {
					if(RoughlyEqual(Cam.transform.localEulerAngles.z,PosTop.z,1.5f)) {
						GotoTop = false;
						// When the car is reversing, arriving at the top view chains into
						// GotoTopSide, the top view turned 180 degrees. Otherwise orbit control
						// returns at once.
						if(TempCar.GetComponent<CarController>().GoReverse) {
							GotoTopSide = true;
						} else {
							TCO.enabled = true;
						}
					}
				}
			}
		}
		
		if(GotoTopSide){
			Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosTop2.x,CamSpeed),Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosTop2.y,CamSpeed),Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosTop2.z,CamSpeed));
			if(RoughlyEqual (Cam.transform.localEulerAngles.x,PosTop2.x,1.5f)) {
				if(RoughlyEqual (Cam.transform.localEulerAngles.y,PosTop2.y,1.5f)) {
					if(RoughlyEqual (Cam.transform.localEulerAngles.z,PosTop2.z,1.5f)) {
						GotoTopSide = false;
						TCO.enabled = true;
					}
				}
			}
		}
		
		// The target depends on the gear. GearMode 1 uses PosTrailerView and GearMode 2 uses
		// PosTrailerView2; any other mode leaves the camera alone and the flag set.
		if(GotoTrailerView){
			if(TempCar == null) {
				
				TempCar = MCS.TempCar;
			}
			if(TempCar.GetComponent<CarController>().GearMode == 1) {
				Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosTrailerView.x,CamSpeed),Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosTrailerView.y,CamSpeed),Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosTrailerView.z,CamSpeed));
				if(RoughlyEqual (Cam.transform.localEulerAngles.x,PosTrailerView.x,1.5f)) {
					if(RoughlyEqual (Cam.transform.localEulerAngles.y,PosTrailerView.y,1.5f)) {
						if(RoughlyEqual (Cam.transform.localEulerAngles.z,PosTrailerView.z,1.5f)) {
							GotoTrailerView = false;
							TCO.enabled = true;
						}
					}
				}
			} else if(TempCar.GetComponent<CarController>().GearMode == 2) {
				Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosTrailerView2.x,CamSpeed),Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosTrailerView2.y,CamSpeed),Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosTrailerView2.z,CamSpeed));
				if(RoughlyEqual (Cam.transform.localEulerAngles.x,PosTrailerView2.x,1.5f)) {
					if(RoughlyEqual (Cam.transform.localEulerAngles.y,PosTrailerView2.y,1.5f)) {
						if(RoughlyEqual (Cam.transform.localEulerAngles.z,PosTrailerView2.z,1.5f)) {
							GotoTrailerView = false;
							TCO.enabled = true;
						}
					}
				}
			}
		}
		
		if(GotoLeft){
			Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosLeft.x,CamSpeed),Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosLeft.y,CamSpeed),Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosLeft.z,CamSpeed));
			if(RoughlyEqual (Cam.transform.localEulerAngles.x,PosLeft.x,1.5f)) {
				if(RoughlyEqual (Cam.transform.localEulerAngles.y,PosLeft.y,1.5f)) {
					if(RoughlyEqual (Cam.transform.localEulerAngles.z,PosLeft.z,1.5f)) {
						GotoLeft = false;
						TCO.enabled = true;
					}
				}
			}
		}
		
		if(GotoRight){
			Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosRight.x,CamSpeed),Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosRight.y,CamSpeed),Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosRight.z,CamSpeed));
			if(RoughlyEqual (Cam.transform.localEulerAngles.x,PosRight.x,1.5f)) {
				if(RoughlyEqual (Cam.transform.localEulerAngles.y,PosRight.y,1.5f)) {
					if(RoughlyEqual (Cam.transform.localEulerAngles.z,PosRight.z,1.5f)) {
						GotoRight = false;
						TCO.enabled = true;
					}
				}
			}
		}
		
		// The back view eases at one third of CamSpeed. An angle within 3 degrees of the target
		// arrives, whichever side of 0/360 it reads.
		if(GotoBack){
			if(!RoughlyEqual(Cam.transform.localEulerAngles.x,PosBack.x,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosBack.x,CamSpeed/3),Cam.transform.localEulerAngles.y,Cam.transform.localEulerAngles.z); }
			if(!RoughlyEqual(Cam.transform.localEulerAngles.y,PosBack.y,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosBack.y,CamSpeed/3),Cam.transform.localEulerAngles.z); Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosBack.y,CamSpeed/3),Cam.transform.localEulerAngles.z);}
			if(!RoughlyEqual(Cam.transform.localEulerAngles.z,PosBack.z,1.5f)){ Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Cam.transform.localEulerAngles.y,Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosBack.z,CamSpeed/3)); }
			
			if(Mathf.Abs(Mathf.DeltaAngle(Cam.transform.localEulerAngles.x, PosBack.x)) < 3f){ Set1 = true; }
			if(Mathf.Abs(Mathf.DeltaAngle(Cam.transform.localEulerAngles.y, PosBack.y)) < 3f){ Set2 = true; }
			if(Mathf.Abs(Mathf.DeltaAngle(Cam.transform.localEulerAngles.z, PosBack.z)) < 3f){ Set3 = true; }
		
			// The arrival test needs all three latches. They are cleared together so the next
			// GotoBack starts fresh, then orbit control returns.
			if( Set1 && Set2 && Set3) { Set1 = false; Set2 = false;  Set3 = false; GotoBack = false; TCO.enabled = true;}
		}
		
		if(GotoFront){
			
			Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosFront.x,CamSpeed),Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosFront.y,CamSpeed),Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosFront.z,CamSpeed));
			Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosFront.x,CamSpeed),Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosFront.y,CamSpeed),Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosFront.z,CamSpeed));
			
			if(RoughlyEqual (Cam.transform.localEulerAngles.x,PosFront.x,1.5f)) {
				if(RoughlyEqual (Cam.transform.localEulerAngles.y,PosFront.y,1.5f)) {
					if(RoughlyEqual (Cam.transform.localEulerAngles.z,PosFront.z,1.5f)) {
						GotoFront = false;
						TCO.enabled = true;
					}
				}
			}
		}
		
		// A held pedal shrinks its sprite by 6 per fixed step, down to three quarters of the
		// original height, while the other pedal grows back. For example, a height of 200 floors
		// at 200 - 50 = 150 after 9 steps.
		if(IsGas) {
			
			GasButton.gameObject.GetComponent<UISprite>().height -= 6;
			if(GasButton.GetComponent<UISprite>().height < GasPaddleHeight - (GasPaddleHeight/4)) {
				GasButton.gameObject.GetComponent<UISprite>().height = GasPaddleHeight - (GasPaddleHeight/4);
			}
			
			BrakeButton.gameObject.GetComponent<UISprite>().height += 6;
			if(BrakeButton.gameObject.GetComponent<UISprite>().height > BrakePaddleHeight) {
				BrakeButton.gameObject.GetComponent<UISprite>().height = BrakePaddleHeight;
			}
			
			CarThrottle = 1;
		} else if (IsBraking) {
			
			CarThrottle = -1;
			
			GasButton.gameObject.GetComponent<UISprite>().height += 6;
			if(GasButton.gameObject.GetComponent<UISprite>().height > GasPaddleHeight) {
				GasButton.gameObject.GetComponent<UISprite>().height = GasPaddleHeight;
			}
			
			BrakeButton.gameObject.GetComponent<UISprite>().height -= 6;
			if(BrakeButton.gameObject.GetComponent<UISprite>().height < BrakePaddleHeight - (BrakePaddleHeight/4)) {
				BrakeButton.gameObject.GetComponent<UISprite>().height = BrakePaddleHeight - (BrakePaddleHeight/4);
			}
		} else {
			CarThrottle = 0;
			
			// anitim1 runs 0 to 4 and resets on the fifth call, so idle pedals grow back 6 pixels
			// every fifth FixedUpdate, more slowly than when a pedal is held.
			if(anitim1 > 3) {
				
				anitim1 = 0;
			
				GasButton.gameObject.GetComponent<UISprite>().height += 6;
				if(GasButton.gameObject.GetComponent<UISprite>().height > GasPaddleHeight) {
					GasButton.gameObject.GetComponent<UISprite>().height = GasPaddleHeight;
				}
			
				BrakeButton.gameObject.GetComponent<UISprite>().height += 6;
				if(BrakeButton.gameObject.GetComponent<UISprite>().height > BrakePaddleHeight) {
					BrakeButton.gameObject.GetComponent<UISprite>().height = BrakePaddleHeight;
				}
			} else {
				anitim1 ++;
			}
		}
		
		// Lifting raises FLarm3 first until its local y reaches 0.8, and only then raises FLarm2
		// up to 2.55. Because this runs in FixedUpdate, Time.deltaTime is the fixed step, giving
		// one unit per second.
		if (FL_Up) {
			GameObject Fl_arm3 = GameObject.Find("FLarm3");
			GameObject Fl_arm2 = GameObject.Find("FLarm2");
			Fl_arm3.transform.Translate(Vector3.up * Time.deltaTime);
			if (Fl_arm3.transform.localPosition.y >= 0.8f) {
				Fl_arm3.transform.localPosition = new Vector3(0f,0.8f,0f);
				Fl_arm2.transform.Translate(Vector3.up * Time.deltaTime);
				
				if(Fl_arm2.transform.localPosition.y > 2.55f){
					
					Fl_arm2.transform.localPosition = new Vector3(0,2.55f,0.09987152f);
				}
			}
		}
		
		// Lowering works in reverse: FLarm2 comes down to 0.9, then FLarm3 to -0.8.
		// ForkLiftPrevention blocks all lowering while it is set.
		if (FL_Down) {
			
			if (!ForkLiftPrevention) {
				
				GameObject Fl_arm3 = GameObject.Find("FLarm3");
				GameObject Fl_arm2 = GameObject.Find("FLarm2");
				if(Fl_arm2.transform.localPosition.y > 0.9f) {
					Fl_arm2.transform.Translate(Vector3.down * Time.deltaTime);
				}
				
				if(Fl_arm2.transform.localPosition.y <= 0.9f) {
					Fl_arm2.transform.localPosition = new Vector3(0,0.9f,0.09987152f);
					Fl_arm3.transform.Translate(Vector3.down * Time.deltaTime);
					if(Fl_arm3.transform.localPosition.y < -0.8f) {
						Fl_arm3.transform.localPosition = new Vector3(0,-0.8f,0f);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Forces the forward gear, its sprite and the back camera view, and clears the other view
	/// flags. GotoTopSide, GotoStartBack and GotoGarage are not touched.
	/// </summary>
	public void ResetToBack() {
		
		TempCar = MCS.TempCar;
		TempCar.GetComponent<CarController>().GearMode = 1;
		GearBoxO.GetComponent<UISprite>().spriteName = "gearboxGo";
		GotoTop = false;
		GotoLeft = false;
		GotoRight = false;
		GotoBack = true;
		GotoFront = false;
		GotoTrailerView = false;
	}
	
	/// <summary>
	/// These press and release handlers only set flags; the movement happens in FixedUpdate while a
	/// flag stays true.
	/// </summary>
	public void OnLiftUpPress() {
		
		FL_Up = true;
	}
	
	public void OnLiftUpRelease() {
		
		FL_Up = false;
	}
	
	public void OnLiftDownPress() {
	
		FL_Down = true;
	}
	
	public void OnLiftDownRelease() {
	
		FL_Down = false;
	}
	
	public void OnGasPress() {
		
		IsGas = true;
	}
	public void OnGasRelease() {
		
		IsGas = false;
	}
	public void OnBrakePress() {
		IsBraking = true;
	}
	public void OnBrakeRelease() {
		IsBraking = false;
	}
	
	/// <summary>
	/// The map pauses the game through saves.Pause and resets its panning each time it opens;
	/// CloseWorldMap resumes.
	/// </summary>
	public void ShowWorldMap() {
		WorldMap.SetActive(true);
		WorldMapPanel.SetActive(true);
		WorldMap.GetComponent<UIWorldMap>().ResetPanning();
		saves.Pause = true;
	}
	
	public void CloseWorldMap() {
		WorldMap.SetActive(false);
		WorldMapPanel.SetActive(false);
		
		saves.Pause = false;
	}
	
	/// <summary>
	/// The wheel claims the finger of a touch that is in its Began phase this frame; if several
	/// began, the last one wins, and the angle it grabs at is the start of the next turn. With no
	/// such touch the id stays -1, so Update never moves Tend.
	/// </summary>
	public void OnPressSteeringWheel() {
		IsSteering = true;
		
		foreach(Touch touch in Input.touches){
			if(touch.phase == TouchPhase.Began)
			{
				SteeringWheelTouchID = touch.fingerId;
				Tend = touch.position;
				wheelOldAngle = Vector2.Angle(Vector2.up, new Vector3(Tend.x - wheelCenter.x, Tend.y - wheelCenter.y ,0));
			}
		}

	}
	public void OnReleaseSteeringWheel() {
		IsSteering = false;
		SteeringWheelTouchID = -1;
	}
	
	/// <summary>
	/// WeaponDamage equals the weapon number, 1 to 3. SetWeapon is called only while a gangster
	/// mission is active; otherwise only the selection changes.
	/// </summary>
	public void SwitchToPistol() {
		
		MCS.TempCharacter.GetComponent<PlayerShooting>().WeaponDamage = 1; MCS.TempCharacter.GetComponent<PlayerShooting>().SelectedWeapon = 1;
		if(MCS.HasGangsterMission) {
			MCS.TempCharacter.GetComponent<PlayerShooting>().SetWeapon();
		}
	}
	
	/// <summary>
	/// An unowned weapon is not equipped. Its number is stored for BuyWeaponBtn and a pop-up with
	/// the buy button is shown instead.
	/// </summary>
	public void SwitchToShotgun() {
		
		if(MCS.TempCharacter.GetComponent<PlayerShooting>().BoughtWeapon_2) {
			
			MCS.TempCharacter.GetComponent<PlayerShooting>().WeaponDamage = 2; MCS.TempCharacter.GetComponent<PlayerShooting>().SelectedWeapon = 2;
			if(MCS.HasGangsterMission) {
				MCS.TempCharacter.GetComponent<PlayerShooting>().SetWeapon();
			}
		} else {
			
			saves.SelectedWeaponToBuy = 2;
			OpenTextPopUp("You do not own this weapon, do you want to buy it for $5.000?","BuyWeapon");
		}
	}
	
	public void SwitchToTommy() {
		
		if(MCS.TempCharacter.GetComponent<PlayerShooting>().BoughtWeapon_3) {
			
			MCS.TempCharacter.GetComponent<PlayerShooting>().WeaponDamage = 3;
			MCS.TempCharacter.GetComponent<PlayerShooting>().SelectedWeapon = 3;
			if(MCS.HasGangsterMission) {
				MCS.TempCharacter.GetComponent<PlayerShooting>().SetWeapon();
			}
		} else {
			
			saves.SelectedWeaponToBuy = 3;
			OpenTextPopUp("You do not own this weapon, do you want to buy it for $10.000?","BuyWeapon");
		}
	}
	
	public void SwitchTarget() {
		
		MCS.TempCharacter.GetComponent<PlayerShooting>().ChangeTarget();
	}
	
	public void Fire() {
		
		MCS.TempCharacter.GetComponent<PlayerShooting>().Fire();
	}
	
	public void CamBackToPlayer() {
		
		MCS.TempCharacter.GetComponent<PlayerShooting>().CameraBackToPlayer();
	}
	
	/// <summary>
	/// Works only with no pop-up open. Shifting from forward (1) to reverse (2) needs speed within
	/// ±0.9, and any other mode back to 1 needs speed within ±0.3. Outside those limits only the
	/// crack sound plays.
	/// </summary>
	public void OnClickGear() {
		if(PlayerPrefs.GetInt("PopOpen") == 0) {
			TempCar = MCS.TempCar;
			if(TempCar.GetComponent<CarController>().GearMode == 1) {
				if(TempCar.GetComponent<CarController>().CurrentSpeed < 0.9f && TempCar.GetComponent<CarController>().CurrentSpeed > -0.9f) {
					TempCar.GetComponent<CarController>().GearMode = 2; 
					GearBoxO.GetComponent<UISprite>().spriteName = "gearboxBack";
					
					// In the top view the camera stays put. Otherwise it swings to the front view
					// for reverse, when the car is not on a trailer and the game setting allows
					// it.
					if((RoughlyEqual (Cam.transform.localEulerAngles.x,PosTop.x,1.5f)) && (RoughlyEqual (Cam.transform.localEulerAngles.y,PosTop.y,1.5f)) && (RoughlyEqual (Cam.transform.localEulerAngles.z,PosTop.z,1.5f))) {
							
					} else {
						//now it would change viewing angle whenever user is on trailer, which is not nice at all, therefore disabled
						if(!TempCar.GetComponent<ParkingSpot>().OnTrailer && GAMESETTINGS.GetComponent<GameSettings>().ChangeViewWhenGearSwitch) {
							
							GotoTop = false;
							GotoLeft = false;
							GotoRight = false;
							GotoBack = false;
							GotoFront = true;
							GotoTrailerView = false; 
						}
					}
					
					SwitchGearSource.PlayOneShot(SwitchGear);
				} else {
					
					SwitchGearCrackSource.PlayOneShot(SwitchGearCrack);
				}
			} else {
				if(TempCar.GetComponent<CarController>().CurrentSpeed < 0.3f && TempCar.GetComponent<CarController>().CurrentSpeed > -0.3f) {
					TempCar.GetComponent<CarController>().GearMode = 1; 
					GearBoxO.GetComponent<UISprite>().spriteName = "gearboxGo";
					
					// Same camera rule as above, but shifting back to forward swings the camera to
					// the back view.
					if((RoughlyEqual (Cam.transform.localEulerAngles.x,PosTop.x,1.5f)) && (RoughlyEqual (Cam.transform.localEulerAngles.y,PosTop.y,1.5f)) && (RoughlyEqual (Cam.transform.localEulerAngles.z,PosTop.z,1.5f))) {
							
					} else {
						//now it would change viewing angle whenever user is on trailer, which is not nice at all, therefore disabled
						if(!TempCar.GetComponent<ParkingSpot>().OnTrailer && GAMESETTINGS.GetComponent<GameSettings>().ChangeViewWhenGearSwitch) {
							
							GotoTop = false;
							GotoLeft = false;
							GotoRight = false;
							GotoBack = true;
							GotoFront = false;
							GotoTrailerView = false; 
						}
					}
					
					SwitchGearSource.PlayOneShot(SwitchGear);
				} else {
					
					SwitchGearCrackSource.PlayOneShot(SwitchGearCrack);
				}
			}
		}
	}
	
	public void UpdateGangsterAmmountLabel() {
		
		// The squad label always shows out of 5. The level icon is read by reflection from a
		// HireGangstersMenu field named "GangsterLevel_" plus the level plus "IG", so level 2
		// reads GangsterLevel_2IG, and a missing field fails here.
		GangsterLabel.text = saves.AttackSquadMembers + "/5";
		GangsterLevelTexture.mainTexture = (Texture2D)HireGangstersMenu.GetComponent<HireGangstersMenu>().GetType().GetField("GangsterLevel_" + saves.AttackSquadLevel + "IG").GetValue(HireGangstersMenu.GetComponent<HireGangstersMenu>());
	}
	
	public void OnClickMoreGames() {
		ClickSoundSource.PlayOneShot(ClickSound);
		saves.more_games_fun();
	}
	
	/// <summary>
	/// Toggles between driving and walking depending on MCS.OnFoot.
	/// </summary>
	public void EE_Vehicle() {
		
		if(!MCS.OnFoot){ 
			
			MCS.ExitVehicle();
		}
		else if(MCS.OnFoot) { 
			
			MCS.EnterVehicle(0); 
		}
	}
	public void OnClickLightSwitch() {
		if(PlayerPrefs.GetInt("PopOpen") == 0) {
			TempCar = MCS.TempCar;
			TempCar.GetComponent<CarUserControl>().LightSwitch();
		}
	}
	/// <summary>
	/// Runs whatever the PopOpen value, then sets it to 1 and pauses. As with the pause menu, the
	/// car velocity is stored first when driving.
	/// </summary>
	public void OnClickShop() {
		
		if(!MCS.OnFoot){
			TempCar = MCS.TempCar;
			saves.CarVel = TempCar.rigidbody.velocity;
		}
		saves.Pause = true;
		PlayerPrefs.SetInt("PopOpen",1);
		GetComponent<PauseMenuScript>().ShopMenu.SetActive(true);
		GetComponent<ShopScript>().enabled = true;
		ClickSoundSource.PlayOneShot(ClickSound);
	}
	public void OnClickHireGangsters() {
		if(PlayerPrefs.GetInt("PopOpen") == 0) {
			saves.Pause = true;
			PlayerPrefs.SetInt("PopOpen",1);
			HireGangstersMenu.GetComponent<HireGangstersMenu>().OpenMenu();
			ClickSoundSource.PlayOneShot(ClickSound);
		}
	}
	/// <summary>
	/// Does nothing while PopOpen is not 0. Pausing stores the car velocity in saves.CarVel and
	/// sets PopOpen to 1.
	/// </summary>
	public void OnClickPause() {
		if(PlayerPrefs.GetInt("PopOpen") == 0) {
			if(saves.Pause){
				saves.Pause = false;
				PlayerPrefs.SetInt("PopOpen",0);
				GetComponent<PauseMenuScript>().enabled = false;
				PauseMenu.SetActive(false);
			} else {
				
				if(!MCS.OnFoot) {
					TempCar = MCS.TempCar;
					saves.CarVel = TempCar.rigidbody.velocity;
				}
				saves.Pause = true;
				PlayerPrefs.SetInt("PopOpen",1);
				GetComponent<PauseMenuScript>().enabled = true;
				PauseMenu.SetActive(true);
			}
			ClickSoundSource.PlayOneShot(ClickSound);
		}
	}
	public void OnClickCarCam() {
		
		if(PlayerPrefs.GetInt("PopOpen") == 0) {
			// The camera button toggles views. From the top view it goes to the back view with
			// orbit disabled until arrival; from any other angle it goes to the top view.
			if((RoughlyEqual (Cam.transform.localEulerAngles.x,PosTop.x,1.5f)) && (RoughlyEqual (Cam.transform.localEulerAngles.y,PosTop.y,1.5f)) && (RoughlyEqual (Cam.transform.localEulerAngles.z,PosTop.z,1.5f))) {
				GotoTop = false;
				GotoLeft = false;
				GotoRight = false;
				GotoBack = true;
				GotoFront = false;
				CamMovingCenter = true;
				TCO.enabled = false;
			} else {
				GotoTop = true;
				GotoLeft = false;
				GotoRight = false;
				GotoBack = false;
				GotoFront = false;
				CamMovingCenter = true;
			}
			
			ClickSoundSource.PlayOneShot(ClickSound);
		}
	}
	
	
	
	// wheel calculations
	private void doSteeringCalculations() {
		
		// Vector2.Angle is unsigned, 0 to 180 from straight up, so the side of the centre the
		// touch is on decides the turn direction. On the right side a change from 30 to 40 degrees
		// subtracts 10 from wheelAngle.
		float tempWheelAngle = Vector2.Angle(Vector2.up, new Vector3(Tend.x - wheelCenter.x, Tend.y - wheelCenter.y ,0));
		
		
		// Touches within 10 pixels of the centre are ignored, because the angle changes sharply
		// there for tiny moves.
		if(Vector2.Distance(new Vector2(Tend.x, Tend.y), new Vector2(wheelCenter.x, wheelCenter.y)) > 10f){
			
			if(Tend.x > wheelCenter.x)
			{
				
				wheelAngle -= (tempWheelAngle - wheelOldAngle);
				
			} else{
				
				wheelAngle += (tempWheelAngle - wheelOldAngle);
			}
		}
		
		if(wheelAngle > wheelAngleMax){
			
			wheelAngle = wheelAngleMax;
			
		} else if(wheelAngle < - wheelAngleMax)
		{
			
			wheelAngle = - wheelAngleMax;
		}
		// Saving the current angle makes the next call work on the change only, so the wheel
		// accumulates rotation past 180 up to wheelAngleMax.
		wheelOldAngle = tempWheelAngle;
	
	}
	
	private void doSteeringWidgetRotation() {
		
		NGUIwheel.transform.rotation = Quaternion.Euler(0f,0f,wheelAngle);
		if(wheelAngle != 0) {
			
			// Negated and scaled to -1..1; for example, a wheelAngle of -250 with a maximum of 500
			// gives 0.5.
			wheelAngleScaledToOne = -wheelAngle/wheelAngleMax;
			
		} else {
			
			wheelAngleScaledToOne = 0f;
		}
	}
	
	//when the wheel is released
	private void resetWheel () {
		
		// Each frame the wheel turns back speedRotateBack × deltaTime degrees. At 60 frames per
		// second that is about 16.7, so a 100 degree angle recentres in about 6 frames. The widget
		// is drawn before the step, so it shows the previous frame's angle.
		if(!Mathf.Approximately(0, wheelAngle))
		{
			

			doSteeringWidgetRotation();
			
			float lerpSpeedTemp = speedRotateBack * Time.deltaTime;
			
			// If the step would overshoot zero the angle snaps to 0 and returns. The next frame's
			// else branch then clears the scaled value and sets isReset.
			if(Mathf.Abs(lerpSpeedTemp) > Mathf.Abs(wheelAngle))
			{
				
				wheelAngle = 0;
				return;
			}
			
			if(wheelAngle > 0)
	 		{
				
				wheelAngle -= lerpSpeedTemp;
				
			} else {
				
				wheelAngle += lerpSpeedTemp;
			}
			
		}

		else {
			wheelAngle = 0;
			wheelAngleScaledToOne = 0;
			doSteeringWidgetRotation();
			isReset = true;
		}

	}
	
	/// <summary>
	/// Clears all wheel state, including wheelOldAngle, so the next steering frame starts with no
	/// stale angle.
	/// </summary>
	public void reset () {
		
		wheelAngleScaledToOne = 0;
		wheelAngle = 0;
		wheelOldAngle = 0;
		isReset = false;
	}
	
	/// <summary>
	/// Uses the camera pivot's world pitch: above 60 degrees the main camera widens to 120 field of
	/// view, otherwise it uses 60. FixedUpdate calls this every step while the game setting's
	/// switch is on.
	/// </summary>
	public void ChangeCameraFieldOfView() {
		
		float rot_x = Mathf.DeltaAngle(0f, Cam.transform.eulerAngles.x);
		
		if(rot_x > 60f) {
			Camera.main.GetComponent<Camera>().fieldOfView = 120; 
		} else {
			Camera.main.GetComponent<Camera>().fieldOfView = 60; 
		}
	}
	
	
}
