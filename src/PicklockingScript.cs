/*
 * Runs a picklocking minigame while MainCarScript.Picklocking is true. Every TimerInterval seconds
 * one of two buttons is highlighted at random. Tapping the highlighted button moves both lock
 * pieces toward y = 0 by Difficulty. A wrong tap counts a miss, and three misses raise the car
 * alarm and start a 300-second score countdown. When both pieces reach 0, the car is unlocked
 * through MainCarScript and the minigame exits. SetDif derives the pace and step size from a
 * number in the target car's name.
 */
using UnityEngine;

public class PicklockingScript : MonoBehaviour 
{
	private float Timer = 0;
	private float TimerInterval = 0.5f;
	int Difficulty = 10;
	/// <summary>
	/// Press holds the expected button (1 = left, 2 = right). CanPress allows one answer per
	/// highlight.
	/// </summary>
	int Press;
	int Missed;
	bool CanPress;
	
	[HideInInspector]
	public GameObject TempCar;
	
	public Texture2D NonActive;
	public Texture2D Active;
	public GameObject LeftButton;
	public GameObject RightButton;
	
	public GameObject LeftLock;
	public GameObject RightLock;
	int CarID;
	
	[HideInInspector]
	public MainCarScript MCS;
	// Use this for initialization
	void Start () 
	{
		MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
	}
	
	/// <summary>
	/// SetDif only runs here if TempCar was assigned before the component was enabled.
	/// </summary>
	void OnEnable()
	{
		if(TempCar != null)
		{
			SetDif();
		}
	}
	
	/// <summary>
	/// Parses two characters at index 4 of the name, falling back to one. The name must be at least
	/// six characters long, or Substring throws. If both parses fail, CarID is 0, which gives the
	/// easiest tier. Example: CarID 13 gives an interval of 0.6 s and a step of 12. CarIDs above 20
	/// keep the previous values.
	/// </summary>
	public void SetDif()
	{
		if(int.TryParse(TempCar.name.Substring(4, 2), out CarID))
		{
		}
		else
		{
			int.TryParse(TempCar.name.Substring(4, 1), out CarID);
		}
		
		if(CarID <= 5)
		{
			TimerInterval = 2f;
			Difficulty = 30;
		}
		else if(CarID <= 10)
		{
			TimerInterval = 0.8f;
			Difficulty = 20;
		}
		else if(CarID <= 15)
		{
			TimerInterval = 0.6f;
			Difficulty = 12;
		}
		else if(CarID <= 20)
		{
			TimerInterval = 0.4f;
			Difficulty = 5;
		}
		
		Debug.Log("Picklocking Difficulty: " + TimerInterval);
	}
	
	void SelectButton()
	{
		// The integer Range excludes 3, so this picks 1 or 2. A new highlight replaces an
		// unanswered one and re-arms CanPress.
		int Num = Random.Range(1, 3);
			//1 = LeftButton
			//2 = RightButton
		
		if(Num == 1)
		{
			Press = Num;
			LeftButton.transform.FindChild("leftbtn_bg").GetComponent<UITexture>().mainTexture = Active;
			RightButton.transform.FindChild("rightbtn_bg").GetComponent<UITexture>().mainTexture = NonActive;
		}
		else if(Num == 2)
		{
			Press = Num;
			LeftButton.transform.FindChild("leftbtn_bg").GetComponent<UITexture>().mainTexture = NonActive;
			RightButton.transform.FindChild("rightbtn_bg").GetComponent<UITexture>().mainTexture = Active;
		}
		
		CanPress = true;
	}
	
	void Correct()
	{
		// LeftLock descends and RightLock rises toward 0. Starting from the ±100 reset, a step of
		// 20 opens the lock in 5 correct taps. A step of 30 needs 4, because 100 - 120 is clamped
		// to 0 in Update.
		LeftLock.transform.localPosition = new Vector3(LeftLock.transform.localPosition.x, LeftLock.transform.localPosition.y - Difficulty, LeftLock.transform.localPosition.z);
		RightLock.transform.localPosition = new Vector3(RightLock.transform.localPosition.x, RightLock.transform.localPosition.y + Difficulty, RightLock.transform.localPosition.z);
		
		LeftButton.transform.FindChild("leftbtn_bg").GetComponent<UITexture>().mainTexture = NonActive;
		RightButton.transform.FindChild("rightbtn_bg").GetComponent<UITexture>().mainTexture = NonActive;
		
		CanPress = false;
	}
	
	void Wrong()
	{
		Missed++;
		
		// Missed is reset only when this call raises the alarm. If the alarm is already active,
		// the count keeps growing.
		if(Missed >= 3)
		{
			if(!MCS.AlarmActive)
			{
				MCS.AlarmActive = true;
				
				GameObject.Find("ScoreCounterScript").GetComponent<score_counter>().enabled = true;
				GameObject.Find("ScoreCounterScript").GetComponent<score_counter>().AmmountOfSecondsForCountDown = 300;
				GameObject.Find("ScoreCounterScript").GetComponent<score_counter>().SetupTimer();
				
				Missed = 0;
			}
		}
		
		LeftButton.transform.FindChild("leftbtn_bg").GetComponent<UITexture>().mainTexture = NonActive;
		RightButton.transform.FindChild("rightbtn_bg").GetComponent<UITexture>().mainTexture = NonActive;
		
		CanPress = false;
	}
	
	void FinishPicklock()
	{
		// Both pieces are reset to ±100 before unlocking, so the next attempt starts from a closed
		// lock.
		LeftLock.transform.localPosition = new Vector3(LeftLock.transform.localPosition.x, 100, LeftLock.transform.localPosition.z);
		RightLock.transform.localPosition = new Vector3(RightLock.transform.localPosition.x, -100, RightLock.transform.localPosition.z);
		
		Missed = 0;
		
		MCS.UnlockCar(TempCar);
		
		// If the tutorial is showing screen 8, it advances to screen 9.
		if(GameObject.Find("NGUI_Tutorial") != null)
		{
			TutorialScript TS = GameObject.Find("UI Root").GetComponent<TutorialScript>();
			if(TS.AtScreen == 8)
			{
				TS.NextTutorialScreen(9);
			}
		}
	}
	
	public void ExitPicklock()
	{
		LeftLock.transform.localPosition = new Vector3(LeftLock.transform.localPosition.x, 100, LeftLock.transform.localPosition.z);
		RightLock.transform.localPosition = new Vector3(RightLock.transform.localPosition.x, -100, RightLock.transform.localPosition.z);
		
		MCS.ExitPicklockFunction();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(MCS.Picklocking)
		{
			bool Left = false;
			bool Right = false;
			
			// Each piece is clamped to the range 0 to ±200. A piece counts as open only when the
			// clamp to 0 fires on this frame.
			if(LeftLock.transform.localPosition.y < 0)
			{
				LeftLock.transform.localPosition = new Vector3(LeftLock.transform.localPosition.x, 0, LeftLock.transform.localPosition.z);
				Left = true;
			}
			if(LeftLock.transform.localPosition.y > 200)
			{
				LeftLock.transform.localPosition = new Vector3(LeftLock.transform.localPosition.x, 200, LeftLock.transform.localPosition.z);
			}
			
			if(RightLock.transform.localPosition.y > 0)
			{
				RightLock.transform.localPosition = new Vector3(RightLock.transform.localPosition.x, 0, RightLock.transform.localPosition.z);
				Right = true;
			}
			if(RightLock.transform.localPosition.y < -200)
			{
				RightLock.transform.localPosition = new Vector3(RightLock.transform.localPosition.x, -200, RightLock.transform.localPosition.z);
			}
			
			if(Left && Right)
			{
				FinishPicklock();
				ExitPicklock();
			}
			
			
			
			Timer += Time.deltaTime;
			if(Timer > TimerInterval)
			{
				Timer = 0;
				SelectButton();
			}
			
			
			Camera MyCam = GameObject.Find("UICamera").camera;
			
			if(Input.GetMouseButtonDown(0))
			{
				RaycastHit Hit;
				Ray ray = MyCam.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out Hit))
				{
					// While any "IAP_InstantCarUnlock" charge remains, a click that hits any
					// collider spends one charge and unlocks the car. Here ExitPicklock is not
					// called, unlike the path where both locks open.
					if(PlayerPrefs.GetInt("IAP_InstantCarUnlock") > 0)
					{
						PlayerPrefs.SetInt("IAP_InstantCarUnlock", PlayerPrefs.GetInt("IAP_InstantCarUnlock") - 1);
						FinishPicklock();
					}
					
					if(Hit.transform.name == "left_btn" && CanPress == true)
					{
						if(Press == 1)
						{
							Correct();
						}
						else
						{
							Wrong();
						}
					}
					
					if(Hit.transform.name == "right_btn" && CanPress == true)
					{
						if(Press == 2)
						{
							Correct();
						}
						else
						{
							Wrong();
						}
					}
					
					if(Hit.transform.name == "ExitPicklocking_btn")
					{
						ExitPicklock();
					}
				}
			}
		}
	}
}
