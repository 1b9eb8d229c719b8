/*
 * Runs a daily casino wheel. Start adds spins through PlayerPrefs, finds the ten light pieces and
 * hides the casino screen. Clicks caught in Update are handled in FixedUpdate by raycasting from
 * the UI camera onto the Spin and Exit buttons. A spin starts at a random speed that falls every
 * physics step. The lit piece moves on each time its holding time divided by the speed has passed,
 * and when the speed reaches zero the lit piece sets the coin prize. Three star objects cycle as a
 * marker while spinning, after a win and while spins remain.
 */
using UnityEngine;
using System;

public class WheelOfFortune : MonoBehaviour {
	// Recommended Settings: Piece_1_HoldingTime 0.2    RotatingSpeed 1   RotatingTimer 0   RotatingSpeedDecrease 0.005
	
	public Save_score saves;
	public GameObject Stars_1;
	public GameObject Stars_2;
	public GameObject Stars_3;
	public Texture2D SpinActivate;
	public Texture2D SpinDeactivate;
	
	/// <summary>
	/// Number of pieces the lit marker cycles through. It must not exceed 10, because only ten
	/// WheelPiece_ and Piece_N_HoldingTime fields exist for the name lookups.
	/// </summary>
	public int TotalPieces = 10; // Actual total how many pieces are on the wheel
	
	/// <summary>
	/// Seconds a piece stays lit at speed 1. The real wait is this value divided by RotatingSpeed,
	/// so 0.2 at speed 4 gives 0.05 s.
	/// </summary>
	public float Piece_1_HoldingTime = 0.2f; // The time for when the timer is activated
	public float Piece_2_HoldingTime = 0.2f;
	public float Piece_3_HoldingTime = 0.2f;
	public float Piece_4_HoldingTime = 0.2f;
	public float Piece_5_HoldingTime = 0.2f;
	public float Piece_6_HoldingTime = 0.2f;
	public float Piece_7_HoldingTime = 0.2f;
	public float Piece_8_HoldingTime = 0.2f;
	public float Piece_9_HoldingTime = 0.2f;
	public float Piece_10_HoldingTime = 0.2f;
	
	public float RotatingSpeed = 1; // The Rotating between pieces Speed
	/// <summary>
	/// StartSpin overwrites this with a random value from 0.005 to 0.009, which is subtracted once
	/// per FixedUpdate.
	/// </summary>
	private float RotatingSpeedDecrease = 1; // The amount Rotating Speed gets decreases when spinning
	
	[HideInInspector] public GameObject WheelPiece_1;
	[HideInInspector] public GameObject WheelPiece_2;
	[HideInInspector] public GameObject WheelPiece_3;
	[HideInInspector] public GameObject WheelPiece_4;
	[HideInInspector] public GameObject WheelPiece_5;
	[HideInInspector] public GameObject WheelPiece_6;
	[HideInInspector] public GameObject WheelPiece_7;
	[HideInInspector] public GameObject WheelPiece_8;
	[HideInInspector] public GameObject WheelPiece_9;
	[HideInInspector] public GameObject WheelPiece_10;
	
	private float RotatingTimer;
	/// <summary>
	/// Index of the lit piece, from 1 to TotalPieces; CheckPrice pays out according to it when the
	/// spin stops.
	/// </summary>
	private int ActivatedPiece = 1; // Hardcoded, the first that is activated
	private bool Spinning;
	public bool AllowSpin;
	private float StarTimer;
	
	public AudioClip WheelOfFortuneSound;
	public AudioClip WheelOfFortuneFinishSound;
	public AudioSource WheelOfFortuneSource;
	
	private GameObject SpinsLeftTXT;
	private GameObject WinTXT;
	private Camera MyCam;
	
	private AudioSource SetUpEngineAudioSource (AudioClip clip) {
		AudioSource newSource = Camera.main.gameObject.AddComponent<AudioSource>();
		newSource.clip = clip;
		newSource.volume = 0.5f;
		newSource.loop = false;
		newSource.minDistance = 5;
		newSource.playOnAwake = false;
		newSource.dopplerLevel = 0;
		return newSource;
	}
	
	/// <summary>
	/// Adds dot group separators according to digit count. For example, 1234 gives "1.234", 12345
	/// gives "12.345", and 1234567 becomes "1.234567" and then "1.234.567". Numbers under four or
	/// over nine digits come back unchanged.
	/// </summary>
	private string TurnIntToString(int Number) {
	  string TempString = (Number).ToString();
	  
	  if (TempString.Length == 4) { TempString = TempString.Insert(1,"."); }
	  
	  else if (TempString.Length == 5) { TempString = TempString.Insert(2,"."); }
	  
	  else if (TempString.Length == 6) { TempString = TempString.Insert(3,"."); }

	  else if (TempString.Length == 7) { TempString = TempString.Insert(1,"."); TempString = TempString.Insert(5,"."); }
	  
	  else if (TempString.Length == 8) { TempString = TempString.Insert(2,"."); TempString = TempString.Insert(6,"."); }
	  
	  else if (TempString.Length == 9) { TempString = TempString.Insert(3,"."); TempString = TempString.Insert(7,"."); }
	  return TempString;
	}
	
	void Start() {
		WheelOfFortuneSource = SetUpEngineAudioSource(WheelOfFortuneSound);
		SpinsLeftTXT = GameObject.Find("SpinsLeft");
		WinTXT = GameObject.Find("WinText");
		
		if (!PlayerPrefs.HasKey("CasinoSpin")) {
			PlayerPrefs.SetInt("CasinoSpin",2);
		}
		
		// A missing LastDayOfSpin reads as 0, which never equals a day of year (1 to 366). So a
		// first run also gets the extra spin, for a total of 3. After that, one spin is added
		// whenever the stored day number differs from today's.
		if (PlayerPrefs.GetInt("LastDayOfSpin") != DateTime.Now.DayOfYear) {
			PlayerPrefs.SetInt("LastDayOfSpin",DateTime.Now.DayOfYear);
			PlayerPrefs.SetInt("CasinoSpin",PlayerPrefs.GetInt("CasinoSpin")+1);
		}
		
		SpinsLeftTXT.GetComponent<UILabel>().text = string.Empty+PlayerPrefs.GetInt("CasinoSpin");	
		
		WheelPiece_1 = transform.Find("LightPiece_1").gameObject;
		WheelPiece_2 = transform.Find("LightPiece_2").gameObject;
		WheelPiece_3 = transform.Find("LightPiece_3").gameObject;
		WheelPiece_4 = transform.Find("LightPiece_4").gameObject;
		WheelPiece_5 = transform.Find("LightPiece_5").gameObject;
		WheelPiece_6 = transform.Find("LightPiece_6").gameObject;
		WheelPiece_7 = transform.Find("LightPiece_7").gameObject;
		WheelPiece_8 = transform.Find("LightPiece_8").gameObject;
		WheelPiece_9 = transform.Find("LightPiece_9").gameObject;
		WheelPiece_10 = transform.Find("LightPiece_10").gameObject;
	
		WheelPiece_1.SetActive(false);
		WheelPiece_2.SetActive(false);
		WheelPiece_3.SetActive(false);
		WheelPiece_4.SetActive(false);
		WheelPiece_5.SetActive(false);
		WheelPiece_6.SetActive(false);
		WheelPiece_7.SetActive(false);
		WheelPiece_8.SetActive(false);
		WheelPiece_9.SetActive(false);
		WheelPiece_10.SetActive(false);
		
		WinTXT.GetComponent<UILabel>().text = string.Empty;
		
		// Hides the casino screen and unpauses at load, because Spinning is still false here.
		CloseCasino();
	}
	
	/// <summary>
	/// When spins remain, Stars_1 is switched on to start the star cycle. With none left, all three
	/// stars are off and the button shows the inactive texture.
	/// </summary>
	public void CheckForSpin() {
		AllowSpin = false;
		
		if (PlayerPrefs.GetInt("CasinoSpin") > 0) {
			AllowSpin = true;
			Stars_1.SetActive(true);
			GameObject.Find("SpinNow_bg").GetComponent<UITexture>().mainTexture = SpinActivate;
		} else {
			GameObject.Find("SpinNow_bg").GetComponent<UITexture>().mainTexture = SpinDeactivate;
			Stars_1.SetActive(false);
			Stars_2.SetActive(false);
			Stars_3.SetActive(false);
		}
	}
	
	/// <summary>
	/// Does nothing while the wheel is spinning, so the screen cannot be left mid-spin.
	/// </summary>
	private void CloseCasino() {
		if (!Spinning) {
			GameObject.Find("Car").GetComponent<MainCarScript>().NGUI_CasinoScreen.SetActive(false);
			saves.Pause = false;
		}
	}
	
	/// <summary>
	/// Restarts from piece 1 with a random speed from 3 to 6 and a random decay. The star counter
	/// is reset and saved before the spin runs.
	/// </summary>
	private void StartSpin() {
		RotatingTimer = 0;
		ActivatedPiece = 1;
		RotatingSpeed = UnityEngine.Random.Range(3f,6f);
		RotatingSpeedDecrease = UnityEngine.Random.Range(0.005f,0.009f);
		saves.StarsCollectedForFreeSpin = 0;
		saves.save_on_android();
		
		WheelOfFortuneSource.loop = true;
		WheelOfFortuneSource.volume = 0.4f;
		WheelOfFortuneSource.clip = WheelOfFortuneSound;
		WheelOfFortuneSource.Play();
		
		Spinning = true;
	}
	
	/// <summary>
	/// CheckPrice runs while ActivatedPiece still holds the stopping piece. Finished then starts
	/// six seconds of star animation, and CheckForSpin refreshes the button.
	/// </summary>
	private void StopSpin() {
		WheelOfFortuneSource.loop = false;
		WheelOfFortuneSource.Stop();
		
		WheelOfFortuneSource.volume = 1;
		WheelOfFortuneSource.PlayOneShot(WheelOfFortuneFinishSound);
		
		Spinning = false;
		CheckPrice();
		Finished = true;
		
		CheckForSpin();
	}
	
	private bool Finished;
	private float BackTim;
	
	private bool Clicked;
	
	/// <summary>
	/// Clicks are stored here because GetMouseButtonDown is true only in the frame of the press,
	/// and FixedUpdate may not run in that frame.
	/// </summary>
	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			Clicked = true;
		}
	}
	
	/// <summary>
	/// The three star blocks below share StarTimer, so in a step where more than one applies it
	/// advances more than once.
	/// </summary>
	void FixedUpdate() {
		if (Finished) {
			BackTim += Time.deltaTime;
			if (BackTim > 6) {
				BackTim = 0;
				Finished = false;
			}
			
			StarTimer += Time.deltaTime;
			if (StarTimer > 0.25f) {
				StarTimer = 0;
			
				if (Stars_1.activeSelf) {
					Stars_1.SetActive(false);
					Stars_2.SetActive(true);
					Stars_3.SetActive(false);
				} else if (Stars_2.activeSelf) {
					Stars_1.SetActive(false);
					Stars_3.SetActive(true);
					Stars_2.SetActive(false);
				} else if (Stars_3.activeSelf) {
					Stars_2.SetActive(false);
					Stars_1.SetActive(true);
					Stars_3.SetActive(false);
				}
			}
		}
		
		if (MyCam == null) {
			MyCam = GameObject.Find("UICamera").camera;
		}
		
		RaycastHit hit;
		Ray ray = MyCam.ScreenPointToRay(Input.mousePosition);

			// Uses up the stored click; a click that hits neither button is dropped.
			if (Clicked) {
				Clicked = false;
				if (Physics.Raycast(ray, out hit)) {
	
					if (hit.transform.name == "SpinNow_Btn") {
						CheckForSpin();
						// A spin is taken from the stored count only if one is left and no spin is
						// running; CheckForSpin refreshes AllowSpin just before this check.
						if (AllowSpin && !Spinning) {
							PlayerPrefs.SetInt("CasinoSpin",PlayerPrefs.GetInt("CasinoSpin")-1);
							SpinsLeftTXT.GetComponent<UILabel>().text = string.Empty+PlayerPrefs.GetInt("CasinoSpin");	
							StartSpin();
						}
					}
	
					if (hit.transform.name == "ExitCasino_Btn") {
						if (PlayerPrefs.GetInt("DisableAds") != 1) {
							Debug.Log("Casino Ad");
							saves.ShowAdvertisement();
						}
						CloseCasino();
					}
				}
			}
		
		if (AllowSpin) { // Lets the star marker on Spin Now button go around while can spin
			StarTimer += Time.deltaTime;
			if (StarTimer > 0.5f) {
				StarTimer = 0;
			
				if (Stars_1.activeSelf) {
					Stars_1.SetActive(false);
					Stars_2.SetActive(true);
					Stars_3.SetActive(false);
				} else if (Stars_2.activeSelf) {
					Stars_1.SetActive(false);
					Stars_3.SetActive(true);
					Stars_2.SetActive(false);
				} else if (Stars_3.activeSelf) {
					Stars_2.SetActive(false);
					Stars_1.SetActive(true);
					Stars_3.SetActive(false);
				}
			}
		}
		
		if (Spinning) { // The Wheel Timer processes
			RotatingTimer += Time.deltaTime;
			// Reads the lit piece's holding time by field name; for example, piece 3 reads
			// Piece_3_HoldingTime. As RotatingSpeed drops, the wait grows and the marker slows.
			if (RotatingTimer > (float)GetType().GetField("Piece_"+ActivatedPiece+"_HoldingTime").GetValue(this) / RotatingSpeed) {
				RotatingTimer = 0;
				RotateNow();
			}
			
			// The decrease is per physics step, not per second. Speed 4.5 with decay 0.006 reaches
			// zero after 750 steps, which is 15 s at a 0.02 s step.
			RotatingSpeed -= RotatingSpeedDecrease; // Decrease the RotatingSpeed so it stops someday
			if (RotatingSpeed < 0) {
				RotatingSpeed = 0;
				StopSpin();
			}
			
			StarTimer += Time.deltaTime;
			if (StarTimer > 0.25f) {
				StarTimer = 0;
			
				if (Stars_1.activeSelf) {
					Stars_1.SetActive(false);
					Stars_2.SetActive(true);
					Stars_3.SetActive(false);
				} else if (Stars_2.activeSelf) {
					Stars_1.SetActive(false);
					Stars_3.SetActive(true);
					Stars_2.SetActive(false);
				} else if (Stars_3.activeSelf) {
					Stars_2.SetActive(false);
					Stars_1.SetActive(true);
					Stars_3.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Moves the light on by one piece, wrapping from TotalPieces back to 1, and switches off every
	/// other piece. The first move after StartSpin lights piece 2.
	/// </summary>
	private void RotateNow() {
		ActivatedPiece++;
		if (ActivatedPiece > TotalPieces) {
			ActivatedPiece = 1;
		}
		
		for (int i = 1;i<=TotalPieces;i++) {
			GameObject TempGO = (GameObject)GetType().GetField("WheelPiece_"+i).GetValue(this);
			if (i == ActivatedPiece) {
				TempGO.SetActive(true);
			}else {
				TempGO.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Pays a fixed coin amount for each piece from 1 to 10 and shows it in the win label; any
	/// other index pays nothing. The money label is then refreshed from saves.Money through
	/// TurnIntToString.
	/// </summary>
	public void CheckPrice() {
		if (ActivatedPiece == 1) {
			Debug.Log("Price: "+ActivatedPiece);
			saves.AddMoney(3000);
			WinTXT.GetComponent<UILabel>().text = "You have won 3000 coins!";
		}
		
		if (ActivatedPiece == 2) {
			Debug.Log("Price: "+ActivatedPiece);
			saves.AddMoney(3000);
			WinTXT.GetComponent<UILabel>().text = "You have won 3000 coins!";
		}
		
		if (ActivatedPiece == 3) {
			Debug.Log("Price: "+ActivatedPiece);
			saves.AddMoney(1500);
			WinTXT.GetComponent<UILabel>().text = "You have won 1500 coins!";
		}
		
		if (ActivatedPiece == 4) {
			Debug.Log("Price: "+ActivatedPiece);
			saves.AddMoney(750);
			WinTXT.GetComponent<UILabel>().text = "You have won 750 coins!";
		}
		
		if (ActivatedPiece == 5) {
			Debug.Log("Price: "+ActivatedPiece);
			saves.AddMoney(4500);
			WinTXT.GetComponent<UILabel>().text = "You have won 4500 coins!";
		}
		
		if (ActivatedPiece == 6) {
			Debug.Log("Price: "+ActivatedPiece);
			saves.AddMoney(2000);
			WinTXT.GetComponent<UILabel>().text = "You have won 2000 coins!";
		}
		
		if (ActivatedPiece == 7) {
			Debug.Log("Price: "+ActivatedPiece);
			saves.AddMoney(8000);
			WinTXT.GetComponent<UILabel>().text = "You have won 8000 coins!";
		}
		
		if (ActivatedPiece == 8) {
			Debug.Log("Price: "+ActivatedPiece);
			saves.AddMoney(1500);
			WinTXT.GetComponent<UILabel>().text = "You have won 1500 coins!";
		}
		
		if (ActivatedPiece == 9) {
			Debug.Log("Price: "+ActivatedPiece);
			saves.AddMoney(750);
			WinTXT.GetComponent<UILabel>().text = "You have won 750 coins!";
		}
		
		if (ActivatedPiece == 10) {
			Debug.Log("Price: "+ActivatedPiece);
			saves.AddMoney(4000);
			WinTXT.GetComponent<UILabel>().text = "You have won 4000 coins!";
		}
		
		GameObject MoneyLabel = GameObject.Find("MoneyLabel");
		MoneyLabel.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
	}
}
