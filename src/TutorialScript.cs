/*
 * Runs the tutorial in one of two modes chosen by ScreensTutorial. In screen mode StartTutorial
 * shows ten full-screen pages in order, each with its own camera. Update advances a page every six
 * seconds, NextTutorial and SkipToNextScreen advance it sooner, and stepping past page ten calls
 * CloseTutorial. In assignment mode StartTutorial hides the mission objects. Each later call to
 * NextTutorialAssignment pauses play and shows the next text pop-up, and the twelfth call also
 * closes the tutorial. CloseTutorial stores the TutorialFinished flag and brings back the normal
 * cameras and HUD.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	public Save_score saves;
	
	// Show Tutorial
	public GameObject Tutorial;
	public GameObject NextButton;
	/// <summary>
	/// Screen_N is shown together with Cam_N. NextTutorialScreen finds the camera by building the
	/// name "Cam_" plus the page number, so these fields must stay public and keep this naming.
	/// </summary>
	public GameObject Screen_1;
	public GameObject Screen_2;
	public GameObject Screen_3;
	public GameObject Screen_4;
	public GameObject Screen_5;
	public GameObject Screen_6;
	public GameObject Screen_7;
	public GameObject Screen_8;
	public GameObject Screen_9;
	public GameObject Screen_10;
	
	// Show Tutorial
	public Camera Cam_1;
	public Camera Cam_2;
	public Camera Cam_3;
	public Camera Cam_4;
	public Camera Cam_5;
	public Camera Cam_6;
	public Camera Cam_7;
	public Camera Cam_8;
	public Camera Cam_9;
	public Camera Cam_10;
	
	// Check while Tutorial Screens
	public int AtScreen = 0;
	private int MaxScreens = 10;
	public bool ScreensTutorial = true;
	public bool TutorialIsActive = false;
	
	public MainCarScript MCS;
	
	/// <summary>
	/// Seconds the current page has been shown; Update advances the page once this passes 6.
	/// </summary>
	private float TutorialTimer;
	private GameObject MCam;
	
	// Assignment
	public int AtAssignment;
	public GameObject TutorialArea;
	public GameObject StartMission1;
	public GameObject StartMission2;
	public GameObject StartMission3;
	public GameObject StartMission4;
	public GameObject PackageObject;
	public GameObject TutorialCar;
	public GameObject Gangster1;
	public GameObject Gangster2;
	public GameObject Gangster3;
	public GameObject TutorialGangsterPosition;
	public GameObject DropOff1;
	public GameObject DropOff2;
	public GameObject DropOff3;
	/// <summary>
	/// NextTutorialAssignment closes the tutorial when this count is reached, which matches the
	/// twelve texts below.
	/// </summary>
	private int MaxAssignments = 12;
	[HideInInspector] public int GangstersKilled;
	
	private string TutText_1 = "Welcome to the tutorial.\n First Assignment: Package delivery.";
	private string TutText_2 = "Tutorial\n Move towards the package Indicator to get the mission.";
	private string TutText_3 = "Tutorial\n Move towards the package to collect the package!";
	private string TutText_4 = "Tutorial\n Move towards the dollar indicator to get paid!";
	private string TutText_5 = "Tutorial\n Good job! Now move towards the car indicator to steal your first car!";
	private string TutText_6 = "Tutorial\n Move towards the car indicator and press the enter vehicle button in the top left.";
	private string TutText_7 = "Tutorial\n Drive close to the dollar indicator, get out of the car and move to the indicator to get paid!";
	private string TutText_8 = "Tutorial\n Well done! Now get in your car and drive towards the taxi indicator to start your first taxi mission.";
	private string TutText_9 = "Tutorial\n Now drive towards the dollar indicator to get paid!";
	private string TutText_10 = "Tutorial\n Excellent! Now get out of the car and go towards the Target indicator to start your first gangster mission.";
	private string TutText_11 = "Tutorial\n Now you have your weapons equipped, when you are close to a gangster choose your target and shoot!";
	private string TutText_12 = "Tutorial\n Well done! Now you know the basics of becoming the best gangster!";
	
	void Start() {
	
	}
	
	/// <summary>
	/// Resets the counters so that a restart begins again at page or assignment 1.
	/// </summary>
	public void StartTutorial() {
		TutorialIsActive = true;
		AtScreen = 0;
		AtAssignment = 0;
		GangstersKilled = 0;
		
		if (ScreensTutorial) {
			// Turns off the game camera, its arrow indicator and the HUD background, so only the
			// page cameras and the UI camera draw. UICamera is enabled again at the end.
			GameObject.Find("UICamera").GetComponent<Camera>().enabled = false;
			GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
			GameObject.Find("Main Camera").GetComponent<ArrowIndicator>().enabled = false;
			GameObject.Find("EEbg").GetComponent<UISprite>().enabled = false;
			
			GameObject.Find("UICamera").GetComponent<Camera>().enabled = true;
		
			Tutorial.SetActive(true);
		
			// Page 1 is opened twice. Each pass first clears every page and camera, so the end
			// state is page 1 with Cam_1 and the Next button active.
			CloseAllScreens();
			NextTutorialScreen(1);
			CloseAllScreens();
			NextTutorialScreen(1);
		} else {
			// Hides every mission object; the first assignment call then shows StartMission1 only.
			TutorialArea.SetActive(true);
			DisableAllObjects();
			NextTutorialAssignment();
		}
	}
	
	public void CloseTutorial() {
		Debug.Log("CLOSE TUTORIAL");
		PlayerPrefs.SetInt("TutorialFinished",1);
		// Pause and TutorialIsActive are reset here only in screen mode; in assignment mode they
		// keep their values.
		if (ScreensTutorial) {
			TutorialIsActive = false;
			saves.Pause = false;
		}
		
		// Leaves the main camera, its arrow indicator, the UI camera and the HUD background all
		// enabled, the reverse of StartTutorial's screen setup.
		GameObject.Find("UICamera").GetComponent<Camera>().enabled = false;
		GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;
		GameObject.Find("Main Camera").GetComponent<ArrowIndicator>().enabled = true;
		
		GameObject.Find("UICamera").GetComponent<Camera>().enabled = true;
		GameObject.Find("EEbg").GetComponent<UISprite>().enabled = true;
		
		TutorialArea.SetActive(false);
		
		CloseAllScreens();
		Tutorial.SetActive(false);
	}
	
	/// <summary>
	/// Raises AtAssignment by one on each call, so the caller decides when a step is done. Calls
	/// past 12 show no text and run CloseTutorial again.
	/// </summary>
	public void NextTutorialAssignment() {
		AtAssignment++;
		
		// Pauses the game for the pop-up; nothing in this method unpauses it.
		saves.Pause = true;
		if (MCS.OnFoot) {
			MCS.TempCharacter.GetComponent<PlayerMovement>().TurnOffAllAnimations();
			MCS.TempCharacter.GetComponent<PlayerMovement>().Character.GetComponent<Animator>().SetBool("Idle",true);
		}
		
		// Only the first step also activates a mission trigger; the other steps only show text.
		if (AtAssignment == 1) {
			GetComponent<HUD_CameraScript>().OpenTextPopUp(TutText_1,string.Empty);
			StartMission1.SetActive(true);
		}
		
		if (AtAssignment == 2) {
			GetComponent<HUD_CameraScript>().OpenTextPopUp(TutText_2,string.Empty);
		}
		
		if (AtAssignment == 3) {
			GetComponent<HUD_CameraScript>().OpenTextPopUp(TutText_3,string.Empty);
		}
		
		if (AtAssignment == 4) {
			GetComponent<HUD_CameraScript>().OpenTextPopUp(TutText_4,string.Empty);
		}
		
		if (AtAssignment == 5) {
			GetComponent<HUD_CameraScript>().OpenTextPopUp(TutText_5,string.Empty);
		}
		
		if (AtAssignment == 6) {
			GetComponent<HUD_CameraScript>().OpenTextPopUp(TutText_6,string.Empty);
		}
		
		if (AtAssignment == 7) {
			GetComponent<HUD_CameraScript>().OpenTextPopUp(TutText_7,string.Empty);
		}
		
		if (AtAssignment == 8) {
			GetComponent<HUD_CameraScript>().OpenTextPopUp(TutText_8,string.Empty);
		}
		
		if (AtAssignment == 9) {
			GetComponent<HUD_CameraScript>().OpenTextPopUp(TutText_9,string.Empty);
		}
		
		if (AtAssignment == 10) {
			GetComponent<HUD_CameraScript>().OpenTextPopUp(TutText_10,string.Empty);
		}
		
		if (AtAssignment == 11) {
			GetComponent<HUD_CameraScript>().OpenTextPopUp(TutText_11,string.Empty);
		}
		
		if (AtAssignment == 12) {
			GetComponent<HUD_CameraScript>().OpenTextPopUp(TutText_12,string.Empty);
		}
		
		// On step 12 the last text is opened and CloseTutorial runs in the same call.
		if (AtAssignment >= MaxAssignments) {
			CloseTutorial();
		}
	}
	
	/// <summary>
	/// num must be 1 or more. For 0 or less no page matches and no Cam_ field exists, so the camera
	/// lookup returns null. Values above MaxScreens close the tutorial instead of showing a page.
	/// </summary>
	public void NextTutorialScreen(int num) {
		AtScreen = num;
		if (AtScreen > MaxScreens) {
			CloseTutorial();
			return;
		}
		
		CloseAllScreens();
		
		if (AtScreen == 1) {
			Screen_1.SetActive(true);
		}
		
		if (AtScreen == 2) {
			Screen_2.SetActive(true);
		}
		
		if (AtScreen == 3) {
			Screen_3.SetActive(true);
		}
		
		if (AtScreen == 4) {
			Screen_4.SetActive(true);
		}
		
		if (AtScreen == 5) {
			Screen_5.SetActive(true);
		}
		
		if (AtScreen == 6) {
			Screen_6.SetActive(true);
		}
		
		if (AtScreen == 7) {
			Screen_7.SetActive(true);
		}
		
		if (AtScreen == 8) {
			Screen_8.SetActive(true);
		}
		
		if (AtScreen == 9) {
			Screen_9.SetActive(true);
		}
		
		if (AtScreen == 10) {
			Screen_10.SetActive(true);
		}
		
		NextButton.SetActive(true);
		
		// Reflection picks the page's camera by name; for example, AtScreen 3 reads the field
		// Cam_3.
		Camera cam = (Camera)GetType().GetField("Cam_"+AtScreen).GetValue(this);
		cam.enabled = true;
		
		GameObject.Find("UICamera").GetComponent<Camera>().enabled = false;		
		GameObject.Find("UICamera").GetComponent<Camera>().enabled = true;
	}
	
	/// <summary>
	/// A value of 10 makes the next Update see more than 6 seconds, so the page advances on that
	/// frame.
	/// </summary>
	public void SkipToNextScreen() {
		TutorialTimer = 10;
	}
	
	public void SkipTutorial() {
		CloseTutorial();
	}
	
	private void DisableAllObjects() {
		StartMission1.SetActive(false);
		StartMission2.SetActive(false);
		StartMission3.SetActive(false);
		StartMission4.SetActive(false);
		PackageObject.SetActive(false);
		TutorialCar.SetActive(false);
		Gangster1.SetActive(false);
		Gangster2.SetActive(false);
		Gangster3.SetActive(false);
		DropOff1.SetActive(false);
		DropOff2.SetActive(false);
		DropOff3.SetActive(false);
	}
	
	private void CloseAllScreens() {
		GameObject.Find("UICamera").GetComponent<Camera>().enabled = false;
		Screen_1.SetActive(false);
		Screen_2.SetActive(false);
		Screen_3.SetActive(false);
		Screen_4.SetActive(false);
		Screen_5.SetActive(false);
		Screen_6.SetActive(false);
		Screen_7.SetActive(false);
		Screen_8.SetActive(false);
		Screen_9.SetActive(false);
		Screen_10.SetActive(false);
		
		Cam_1.enabled = false;
		Cam_2.enabled = false;
		Cam_3.enabled = false;
		Cam_4.enabled = false;
		Cam_5.enabled = false;
		Cam_6.enabled = false;
		Cam_7.enabled = false;
		Cam_8.enabled = false;
		Cam_9.enabled = false;
		Cam_10.enabled = false;
		
		NextButton.SetActive(false);
		GameObject.Find("UICamera").GetComponent<Camera>().enabled = true;
	}
	
	/// <summary>
	/// Resets the timer so the new page gets a full six seconds. From page 10 this asks for page
	/// 11, which closes the tutorial.
	/// </summary>
	public void NextTutorial() {
		TutorialTimer = 0;
		CloseAllScreens();
		NextTutorialScreen(AtScreen+1);
	}
	
	/// <summary>
	/// Only screen mode is timed; assignment mode advances only through NextTutorialAssignment.
	/// </summary>
	void Update() {
		if (TutorialIsActive && ScreensTutorial) {
			TutorialTimer += Time.deltaTime;
			if (TutorialTimer > 6) {
				TutorialTimer = 0;
				NextTutorial();
			}
		}
	}
}
