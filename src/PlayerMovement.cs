/*
 * Controls the on-foot player character and the mission, tutorial and building triggers it walks
 * into. Each frame that the game is not paused, Update reads the joystick, turns and moves the
 * player, and sets exactly one animator flag and a speed from the stick direction and whether a
 * gangster mission is active. OnTriggerEnter sets the StartMission and FinishingMissionNow flags,
 * which share FinishTimer; Update commits the mission through MainCarScript once a flag has been
 * held for more than one second, and OnTriggerExit cancels them. Start must find every scene
 * object by name before the triggers or Update use them.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour 
{
	/// <summary>
	/// Update skips all of its work while Pause is true, and this class sets Pause when a mission
	/// popup or the casino screen opens. Start does not look this reference up, so it has to be
	/// assigned in the Inspector.
	/// </summary>
	public Save_score saves;
	
	[HideInInspector] public Joystick moveJoystick;
	/// <summary>
	/// Set by the animation branch in Update: 0 inside the dead zone, 4 for a run, 3 for a strafe
	/// during a gangster mission, and 2 otherwise. The Translate calls run before that branch, so
	/// each frame moves at the speed chosen in the previous frame.
	/// </summary>
	private float MovementSpeed = 4;
	
	/// <summary>
	/// Update compares this camera's target with targetToLookAt to choose between turn-and-move
	/// control and face-target strafing.
	/// </summary>
	[HideInInspector] public SmoothFollowCS SFCS;
	public AreaManager AM;
	/// <summary>
	/// The model whose rotation sets the direction of movement and whose Animator receives all the
	/// animation flags.
	/// </summary>
	public GameObject Character;
	
	private Transform thisTransform;
	private CharacterController character; 
	private Vector3 velocity;
	
	[HideInInspector] public MainCarScript MCS;
	[HideInInspector] public HUD_CameraScript HCS;
	
	private GameObject Pivot1;
	private GameObject Pivot2;
	private GameObject CamRig;
	
	/// <summary>
	/// Set by OnTriggerEnter in a start zone while no mission is taken; Update acts on them after
	/// the one-second hold.
	/// </summary>
	[HideInInspector] public bool StartMission1Now = false;
	[HideInInspector] public bool StartMission2Now = false;
	[HideInInspector] public bool StartMission4Now = false;
	
	/// <summary>
	/// One timer shared by all three start flags and by FinishingMissionNow. Each branch that uses
	/// it resets it to 0 when it fires, and OnTriggerExit resets it too.
	/// </summary>
	[HideInInspector] public float FinishTimer;
	[HideInInspector] public bool FinishingMissionNow;

	private void Start () 
	{
		// Every lookup is by object name or tag. If a name is missing, Find returns null and the
		// chained GetComponent throws, leaving the later fields unset.
		AM = GameObject.Find("Car").GetComponent<AreaManager>();
		MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
		HCS = GameObject.Find("UI Root").GetComponent<HUD_CameraScript>();
		
		// Pivot1 is the rig's child named "Pivot"; Pivot2 is the "Pivot" nested under that child.
		Pivot1 = GameObject.Find ("Car Camera Rig1").transform.Find("Pivot").gameObject;
		Pivot2 = GameObject.Find ("Car Camera Rig1").transform.Find("Pivot").transform.Find("Pivot").gameObject;
		CamRig = GameObject.Find ("Car Camera Rig1");
		SFCS = GameObject.FindGameObjectWithTag("WalkCam").GetComponent<SmoothFollowCS>();
		
		moveJoystick = GameObject.Find("Single Joystick").GetComponent<Joystick>();

		thisTransform = GetComponent<Transform>();
		character = GetComponent<CharacterController>();
	}
	
	private void OnEndGame()
	{
		// Disabling the component stops Update, so movement, animation and the mission timers
		// halt.
		enabled = false;
	}
	
	/// <summary>
	/// Saves the day timer first, then stores scene number 1 under "LoadSceneNumber" and asks the
	/// loading screen to open with mode 2.
	/// </summary>
	public void EnterGarage()
	{
		AM.SaveDayTimer();
		
		PlayerPrefs.SetInt("LoadSceneNumber", 1);
		GameObject LS = GameObject.Find("NGUI_LoadingUP");
		LS.GetComponent<LoadingScreen>().OpenClose(2);
	}
	
	void OnTriggerExit(Collider other) 
	{
		// Leaving any start zone cancels a pending start or finish and zeroes the timer, so the
		// player must stay inside for one unbroken second.
		if(other.name == "StartMission_1" || other.name == "StartMission_2" || other.name == "StartMission_4")
		{
			StartMission1Now = false;
			StartMission2Now = false;
			StartMission4Now = false;
			FinishingMissionNow = false;
			FinishTimer = 0;
		}
	}
	void OnTriggerEnter(Collider other) 
	{
		// Instantiated objects get "(Clone)" added to their name, so only spawned packages match.
		// The package is destroyed, HasPackage is set, the finish point is enabled and a popup
		// tells the player where to go.
		if(other.name == "Package_1(Clone)" || other.name == "Package_2(Clone)" || other.name == "Package_3(Clone)" || other.name == "Package_4(Clone)")
		{
			Destroy(other.gameObject);
			MCS.HasPackage = true;
			saves.ShowAdvertisement();
			MCS.EnableMissionFinish();
			
			GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionInfoMenu.SetActive(true);
			GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionInfoMenu.transform.Find("InfoLabel").GetComponent<UILabel>().text = "Good job! Now go towards the dollar sign to get paid!";
			GameObject.Find("UI Root").GetComponent<PauseMenuScript>().enabled = true;
		}
		//Collects mission
		if(other.name == "StartMission_1")
		{
			// With no mission taken, the zone starts a mission. Otherwise it counts toward
			// finishing the current one. StartMission_4 has no finishing branch.
			if (MCS.MissionTaken == false)
			{
				StartMission1Now = true;
			}
			else
			{
				FinishingMissionNow = true;
			}
		}
		if(other.name == "StartMission_2")
		{
			if (MCS.MissionTaken == false)
			{
				StartMission2Now = true;
			}
			else
			{
				FinishingMissionNow = true;
			}
		}
		if(other.name == "StartMission_4")
		{
			if (MCS.MissionTaken == false)
			{
				StartMission4Now = true;
			}
		}
		//TUTORIAL
		if(other.name == "TUTORIAL_StartMission_1")
		{
			// Each tutorial trigger hides its own marker, shows the next marker and advances
			// TutorialScript one step, so the triggers must be reached in this order.
			GameObject.Find("UI Root").GetComponent<TutorialScript>().StartMission1.SetActive(false);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().PackageObject.SetActive(true);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().NextTutorialAssignment();
		}
		if(other.name == "TUTORIAL_Package")
		{
			GameObject.Find("UI Root").GetComponent<TutorialScript>().PackageObject.SetActive(false);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().DropOff1.SetActive(true);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().NextTutorialAssignment();
		}
		if(other.name == "TUTORIAL_PackageDropOff")
		{
			GameObject.Find("UI Root").GetComponent<TutorialScript>().DropOff1.SetActive(false);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().StartMission2.SetActive(true);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().NextTutorialAssignment();
		}
		if(other.name == "TUTORIAL_StartMission_2")
		{
			GameObject.Find("UI Root").GetComponent<TutorialScript>().StartMission2.SetActive(false);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().TutorialCar.SetActive(true);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().DropOff2.SetActive(true);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().NextTutorialAssignment();
		}
		if(other.name == "TUTORIAL_CarDropOff")
		{
			GameObject.Find("UI Root").GetComponent<TutorialScript>().TutorialCar.SetActive(false);
			// Moves the player's car to where the tutorial car stood and sets its yaw to 270
			// degrees.
			MCS.PlayerCar.transform.position = GameObject.Find("UI Root").GetComponent<TutorialScript>().TutorialCar.transform.position;
			MCS.PlayerCar.transform.eulerAngles = new Vector3(0,270,0);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().StartMission3.SetActive(true);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().DropOff2.SetActive(false);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().NextTutorialAssignment();
		}
		if(other.name == "TUTORIAL_StartMission_3")
		{
			
		}
		if(other.name == "TUTORIAL_TaxiDropOff")
		{
			
		}
		if(other.name == "TUTORIAL_StartMission_4")
		{
			GameObject.Find("UI Root").GetComponent<TutorialScript>().StartMission4.SetActive(false);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().Gangster1.SetActive(true);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().Gangster2.SetActive(true);
			GameObject.Find("UI Root").GetComponent<TutorialScript>().Gangster3.SetActive(true);
			MCS.HasGangsterMission = true;
			
			// Turns on the same weapon HUD buttons as a real gangster mission start, then sets the
			// idle pose and has the temporary character search for targets.
			HCS.Weapon_1_Btn.SetActive(true);
			HCS.Weapon_2_Btn.SetActive(true);
			HCS.Weapon_3_Btn.SetActive(true);
			HCS.FireButton.SetActive(true);
			HCS.CamBackToPlayerButton.SetActive(true);
			HCS.SwitchTargetButton.SetActive(true);
			
			//Turn on idle animation
			TurnOffAllAnimations ();
			Character.GetComponent<Animator>().SetBool("Idle", true);
			
			MCS.TempCharacter.GetComponent<PlayerShooting>().SearchTargets();
			GameObject.Find("UI Root").GetComponent<TutorialScript>().NextTutorialAssignment();
		}
		
		
		if(other.name == "EnterBuildingCollider")
		{
			// The collider's parent holds the building data. OwnedByFamily equal to 1 opens the
			// building menu; any other value opens the attack menu.
			saves.CurrentBuildingID = other.transform.parent.GetComponent<AreaBuildingScript>().Building_ID;
			if(other.transform.parent.GetComponent<AreaBuildingScript>().OwnedByFamily == 1)
			{
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuildingMenu.GetComponent<BuildingMenu>().OpenMenu();
			}
			else
			{
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().AttackMenu.GetComponent<AttackMenu>().OpenMenu();
			}
			//Turn on idle animation
			if (MCS.HasGangsterMission)
			{
				// A WeaponDamage of 1 selects the pistol animations and any other value selects
				// the rifle ones. Update uses the same rule.
				if (GetComponent<PlayerShooting>().WeaponDamage == 1)
				{
					Character.GetComponent<Animator>().SetBool("PistolIdle", true);
				}
				else
				{
					Character.GetComponent<Animator>().SetBool("RifleIdle", true);
				}
			}
			else
			{
				Character.GetComponent<Animator>().SetBool("Idle", true);
			}
		}
		//SIDE MISSIONS
		if(other.name == "StartMission_3")
		{
			
		}
		if(other.name == "parking_spot_GarageEnter")
		{
			EnterGarage();
		}
		if(other.name == "parking_spot_CasinoEnter")
		{
			// Opens the casino screen, checks for a wheel spin, pauses the game and freezes the
			// Rigidbody's position and rotation.
			GameObject.Find("Car").GetComponent<MainCarScript>().NGUI_CasinoScreen.SetActive(true);
			GameObject.Find("WheelOfFortune").GetComponent<WheelOfFortune>().CheckForSpin();
			saves.Pause = true;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
	}
	
	/// <summary>
	/// Adds dots as thousands separators for numbers of 4 to 9 characters. For example, 1234567 has
	/// 7 characters: inserting at 1 gives "1.234567", then inserting at 5 gives "1.234.567". Other
	/// lengths are returned unchanged.
	/// </summary>
	private string TurnIntToString (int Number)
	{
		string Text;
		Text = Number.ToString();
		if (Text.Length == 4)
		{
			Text = Text.Insert(1, ".");
		}
		else if (Text.Length == 5)
		{
			Text = Text.Insert(2, ".");
		}
		else if (Text.Length == 6)
		{
			Text = Text.Insert(3, ".");
		}
		else if (Text.Length == 7)
		{
			Text = Text.Insert(1, ".");
			Text = Text.Insert(5, ".");
		}
		else if (Text.Length == 8)
		{
			Text = Text.Insert(2, ".");
			Text = Text.Insert(6, ".");
		}
		else if (Text.Length == 9)
		{
			Text = Text.Insert(3, ".");
			Text = Text.Insert(7, ".");
		}
		return Text;
	}
	
	/// <summary>
	/// LookAt can also tilt the model, so the old x and z angles are restored and only the yaw
	/// toward the target remains.
	/// </summary>
	public void RotateTowardsTarget(Transform Target)
	{
		Vector3 Old = Character.transform.eulerAngles;
		Character.transform.LookAt(Target);
		Character.transform.eulerAngles = new Vector3(Old.x, Character.transform.eulerAngles.y, Old.z);
	}
	
	public void TurnOffAllAnimations ()
	{
		// Resets playback speed to 1 and clears all fifteen flags so that the single flag set
		// afterwards is the only one active.
		Character.GetComponent<Animator>().speed = 1;
		Character.GetComponent<Animator>().SetBool("Walk", false);
		Character.GetComponent<Animator>().SetBool("WalkBack", false);
		Character.GetComponent<Animator>().SetBool("Run", false);
		Character.GetComponent<Animator>().SetBool("TurnLeft", false);
		Character.GetComponent<Animator>().SetBool("TurnRight", false);
		Character.GetComponent<Animator>().SetBool("Die", false);
		Character.GetComponent<Animator>().SetBool("Idle", false);
		Character.GetComponent<Animator>().SetBool("PistolIdle", false);
		Character.GetComponent<Animator>().SetBool("PistolWalk", false);
		Character.GetComponent<Animator>().SetBool("PistolStrafeLeft", false);
		Character.GetComponent<Animator>().SetBool("PistolStrafeRight", false);
		Character.GetComponent<Animator>().SetBool("RifleIdle", false);
		Character.GetComponent<Animator>().SetBool("RifleWalk", false);
		Character.GetComponent<Animator>().SetBool("RifleStrafeLeft", false);
		Character.GetComponent<Animator>().SetBool("RifleStrafeRight", false);
	}

	private void Update () 
	{
		// While paused, movement, animation and all mission timers stop.
		if(!saves.Pause)
		{
			// When the camera's target equals its look target, the stick x turns the model by 2x
			// degrees per frame (not scaled by time) and y moves it forward. Otherwise the model
			// faces the look target and the stick strafes: y moves forward or back and x moves
			// sideways.
			if(SFCS.target == SFCS.targetToLookAt)
			{
				Character.transform.Rotate(Vector3.up * (moveJoystick.JoystickNormals.x * 2));
				transform.Translate(Character.transform.localRotation * Vector3.forward * moveJoystick.JoystickNormals.y * MovementSpeed * Time.deltaTime);
			}
			else
			{
				RotateTowardsTarget(SFCS.targetToLookAt);
				
				transform.Translate(Character.transform.localRotation * Vector3.forward * moveJoystick.JoystickNormals.y * MovementSpeed * Time.deltaTime);
				transform.Translate(Character.transform.localRotation * Vector3.right * moveJoystick.JoystickNormals.x * MovementSpeed * Time.deltaTime);
			}
			
			//Turrns on regular animations
			if (moveJoystick.JoystickNormals.x < 0.1f && moveJoystick.JoystickNormals.x > -0.1f && moveJoystick.JoystickNormals.y < 0.1f && moveJoystick.JoystickNormals.y > -0.1f)
			{
				//Turn on idle animation
				TurnOffAllAnimations ();
				
				// This branch runs when both stick axes lie strictly between -0.1 and 0.1, and it
				// stops movement by setting the speed to 0.
				if (MCS.HasGangsterMission)
				{
					if (GetComponent<PlayerShooting>().WeaponDamage == 1)
					{
						Character.GetComponent<Animator>().SetBool("PistolIdle", true);
					}
					else
					{
						Character.GetComponent<Animator>().SetBool("RifleIdle", true);
					}
				}
				else
				{
					Character.GetComponent<Animator>().SetBool("Idle", true);
				}
				MovementSpeed = 0;
			}
			else if(moveJoystick.JoystickNormals.y >= 0.8f ||
			   (moveJoystick.JoystickNormals.y >= 0.15f && (moveJoystick.JoystickNormals.x >= 0.8f || moveJoystick.JoystickNormals.x <= -0.8f)) ||
			   (moveJoystick.JoystickNormals.y >= 0.25f && (moveJoystick.JoystickNormals.x >= 0.65f || moveJoystick.JoystickNormals.x <= -0.65f)) ||
			   (moveJoystick.JoystickNormals.y >= 0.35f && (moveJoystick.JoystickNormals.x >= 0.55f || moveJoystick.JoystickNormals.x <= -0.55f)))
			{
				//Turn on run animation
				TurnOffAllAnimations ();
				
				// A run needs y of at least 0.8, or a smaller forward push paired with a strong
				// sideways one. For example, stick (0.7, 0.3) fails y ≥ 0.8 and |x| ≥ 0.8, but
				// passes y ≥ 0.25 with x ≥ 0.65, so the player runs.
				if (MCS.HasGangsterMission)
				{
					if (GetComponent<PlayerShooting>().WeaponDamage == 1)
					{
						Character.GetComponent<Animator>().SetBool("PistolWalk", true);
					}
					else
					{
						Character.GetComponent<Animator>().SetBool("RifleWalk", true);
					}
				}
				else
				{
					Character.GetComponent<Animator>().SetBool("Run", true);
				}
				MovementSpeed = 4;
			}
			else if (moveJoystick.JoystickNormals.x > 0f && moveJoystick.JoystickNormals.x < 1f && moveJoystick.JoystickNormals.y < 0.2f && moveJoystick.JoystickNormals.y > -0.2f)
			{
				//Turn on right animation
				TurnOffAllAnimations ();
				
				// Reached when x is between 0 and 1 and y is within ±0.2. For example, (0.5, 0.05)
				// strafes right at speed 3 during a gangster mission and turns right at speed 2
				// otherwise.
				if (MCS.HasGangsterMission)
				{
					MovementSpeed = 3;
					if (GetComponent<PlayerShooting>().WeaponDamage == 1)
					{
						Character.GetComponent<Animator>().SetBool("PistolStrafeRight", true);
					}
					else
					{
						Character.GetComponent<Animator>().SetBool("RifleStrafeRight", true);
					}
				}
				else
				{
					MovementSpeed = 2;
					Character.GetComponent<Animator>().SetBool("TurnRight", true);
				}
			}
			else if (moveJoystick.JoystickNormals.x > -1f && moveJoystick.JoystickNormals.x < 0f && moveJoystick.JoystickNormals.y < 0.2f && moveJoystick.JoystickNormals.y > -0.2f)
			{
				//Turn on left animation
				TurnOffAllAnimations ();
				
				if (MCS.HasGangsterMission)
				{
					MovementSpeed = 3;
					if (GetComponent<PlayerShooting>().WeaponDamage == 1)
					{
						Character.GetComponent<Animator>().SetBool("PistolStrafeLeft", true);
					}
					else
					{
						Character.GetComponent<Animator>().SetBool("RifleStrafeLeft", true);
					}
				}
				else
				{
					MovementSpeed = 2;
					Character.GetComponent<Animator>().SetBool("TurnLeft", true);
				}
			}
			else if(moveJoystick.JoystickNormals.y < 0.8f && moveJoystick.JoystickNormals.y > 0f)
			{
				//Turn on walk animation
				TurnOffAllAnimations ();
				
				// Covers forward pushes between 0 and 0.8 that none of the earlier branches
				// matched.
				if (MCS.HasGangsterMission)
				{
					if (GetComponent<PlayerShooting>().WeaponDamage == 1)
					{
						Character.GetComponent<Animator>().SetBool("PistolWalk", true);
					}
					else
					{
						Character.GetComponent<Animator>().SetBool("RifleWalk", true);
					}
				}
				else
				{
					Character.GetComponent<Animator>().SetBool("Walk", true);
				}
				MovementSpeed = 2;
			}
			else if(moveJoystick.JoystickNormals.y < 0f)
			{
				//Turn on walk back animation
				TurnOffAllAnimations ();
				
				// During a gangster mission, moving backward plays the normal walk animation,
				// because there is no backward weapon animation.
				if (MCS.HasGangsterMission)
				{
					if (GetComponent<PlayerShooting>().WeaponDamage == 1)
					{
						Character.GetComponent<Animator>().SetBool("PistolWalk", true);
					}
					else
					{
						Character.GetComponent<Animator>().SetBool("RifleWalk", true);
					}
				}
				else
				{
					Character.GetComponent<Animator>().SetBool("WalkBack", true);
				}
				MovementSpeed = 2;
			}
			
			if(StartMission1Now == true )
			{
				// Once the hold passes one second, the mission state on MainCarScript is reset to
				// mission type 1, other missions are disabled, a package is spawned, and the game
				// pauses behind an info popup.
				FinishTimer += Time.deltaTime;
				if (FinishTimer > 1)
				{
					FinishTimer = 0;
					StartMission1Now = false;
					
					MCS.MissionCarInRange = false;
					MCS.HasPackage = false;
					MCS.MissionTaken = true;
					MCS.CurrentMissionType = 1;
					MCS.MissionFinishSet = false;
					//Turn on idle animation
					TurnOffAllAnimations ();
					Character.GetComponent<Animator>().SetBool("Idle", true);
					
					MCS.DisableAllMissions();
					MCS.SpawnPackage();
					
					GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionInfoMenu.SetActive(true);
					GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionInfoMenu.transform.Find("InfoLabel").GetComponent<UILabel>().text = "New mission! Go towards the package indicator to reach the package!";
					GameObject.Find("UI Root").GetComponent<PauseMenuScript>().enabled = true;
					saves.Pause = true;
				}
			}
			if(StartMission2Now == true )
			{
				// Mission type 2 spawns a drivable car with an indicator in place of a package.
				FinishTimer += Time.deltaTime;
				if (FinishTimer > 1)
				{
					FinishTimer = 0;
					StartMission2Now = false;
					
					MCS.MissionCarInRange = false;
					MCS.HasPackage = false;
					MCS.MissionTaken = true;
					MCS.CurrentMissionType = 2;
					MCS.MissionFinishSet = false;
					//Turn on idle animation
					TurnOffAllAnimations ();
					Character.GetComponent<Animator>().SetBool("Idle", true);
					
					MCS.DisableAllMissions();
					
					// SPAWN A TEMP CAR HERE7
					//int WhatCoroutine, int WhatCarSpawn, int FarAway, bool EnableIndicator
					MCS.SpawnDrivableCar(1,1,5,true);
					
					GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionInfoMenu.SetActive(true);
					GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionInfoMenu.transform.Find("InfoLabel").GetComponent<UILabel>().text = "New mission! Go towards the car indicator to find the car!";
					GameObject.Find("UI Root").GetComponent<PauseMenuScript>().enabled = true;
					saves.Pause = true;
				}
			}
			if(StartMission4Now == true )
			{
				// Mission type 4 shows the weapon buttons before StartGangsterMission runs, so
				// they are visible when the fight begins.
				FinishTimer += Time.deltaTime;
				if (FinishTimer > 1)
				{
					FinishTimer = 0;
					StartMission4Now = false;
					
					MCS.MissionCarInRange = false;
					MCS.HasPackage = false;
					MCS.MissionTaken = true;
					MCS.CurrentMissionType = 4;
					MCS.MissionFinishSet = false;
					HCS.Weapon_1_Btn.SetActive(true);
					HCS.Weapon_2_Btn.SetActive(true);
					HCS.Weapon_3_Btn.SetActive(true);
					HCS.FireButton.SetActive(true);
					HCS.CamBackToPlayerButton.SetActive(true);
					HCS.SwitchTargetButton.SetActive(true);
					
					MCS.DisableAllMissions();
					
					MCS.StartGangsterMission();
					
					//Turn on idle animation
					TurnOffAllAnimations ();
					Character.GetComponent<Animator>().SetBool("Idle", true);

					GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionInfoMenu.SetActive(true);
					GameObject.Find("UI Root").GetComponent<PauseMenuScript>().MissionInfoMenu.transform.Find("InfoLabel").GetComponent<UILabel>().text = "New mission! Go towards the target indicator and eliminate the enemy gangsters!";
					GameObject.Find("UI Root").GetComponent<PauseMenuScript>().enabled = true;
					saves.Pause = true;
				}
			}
			if(FinishingMissionNow == true )
			{
				// After one second in a start zone with a mission taken, the player goes idle and
				// MainCarScript finishes the mission. This branch does not pause the game.
				FinishTimer += Time.deltaTime;
				if (FinishTimer > 1)
				{
					FinishingMissionNow = false;
					FinishTimer = 0;
					
				TurnOffAllAnimations();
				Character.GetComponent<Animator>().SetBool("Idle", true);
					
					MCS.FinishMission();
				}
			}
		}
	}
}
