/*
 * Runs the in-level clock and score counter shown on ScoreLabel. SetupTimer shows the label and
 * starts counting, while StopTimer and TimeIsUp halt it, and TimeIsUp also sends the car to jail
 * or releases it. While the timer runs, Update either counts a minutes-and-seconds clock down or
 * moves RunningScore up or down, and writes the result into Save_score.current_score and the label.
 */
using UnityEngine;

public class score_counter : MonoBehaviour {
	public Save_score saves;
	public GameObject NGUIlabel;
	public int current_score;
	[HideInInspector]
    public float RunningScore;
	public bool CountDown = true;
	
	public bool  AsTime;
	
	public int AmmountOfSecondsForCountDown = 1;
	public int Minutes;
	public int Seconds;
	
	bool  score_submited = false;
    GameObject car;
	float DTSM;
	
	GameObject GameSettings;
	
	void Start () 
	{
		GameSettings = GameObject.Find("GAME_SETTINGS");
		
        car = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
        RunningScore = current_score;
		if(GameSettings != null){DTSM = GameSettings.GetComponent<GameSettings>().DamageToScoreMultiplier;}
		
		GameObject.Find("ScoreLabel").GetComponent<UILabel>().enabled = false;
		
    }
	
		
	public void SetupTimer()
	{
		GameObject.Find("ScoreLabel").GetComponent<UILabel>().enabled = true;
		
		if(AsTime)
		{
			
			// Takes off 60 at a time, so 135 seconds gives 2 minutes and 15 seconds. Minutes is
			// added to, not reset.
			for(int i = 0; i < 1000; i++)
			{
				if(AmmountOfSecondsForCountDown >= 60)
				{
					AmmountOfSecondsForCountDown -= 60;
					Minutes += 1;
				}
				else
				{
					Seconds = AmmountOfSecondsForCountDown;
					AmmountOfSecondsForCountDown = 0;
					break;
				}
			}
			

		}
		
		UpdateTimer = true;
	}
	
	public void StopTimer()
	{
		UpdateTimer = false;
		GameObject.Find("ScoreLabel").GetComponent<UILabel>().enabled = false;
		
		this.enabled = false;
	}
	
	/// <summary>
	/// A car already in jail is released and the counter shuts off. Otherwise the car is sent to
	/// jail and the component stays enabled.
	/// </summary>
	public void TimeIsUp()
	{
		UpdateTimer = false;
		if(GameObject.Find("Car").GetComponent<MainCarScript>().InJail)
		{
			GameObject.Find("Car").GetComponent<MainCarScript>().FinishedJail();
			GameObject.Find("ScoreLabel").GetComponent<UILabel>().enabled = false;
			this.enabled = false;
		}
		else
		{
			GameObject.Find("Car").GetComponent<MainCarScript>().GoToJail();
		}
		
		
	}
	
	bool UpdateTimer;
	int frameSkip;
	float SecondTimer;
	void Update () {
		
		if (UpdateTimer)
		{
		
		
		// For the first 21 frames after SetupTimer, Update only counts frames.
		if (frameSkip > 20)
		{
			// Time stands still while a popup is flagged open, unless a flashback is active, and
			// while the game is paused, won or lost.
			if(PlayerPrefs.GetInt("PopOpen") == 0 || PlayerPrefs.GetInt("ActivateFlashBack") == 1)
			{
			
			if (!saves.Pause && !saves.level_comp && !saves.level_failed)
			{
				current_score = saves.current_score;
				
			
			
				
				if(AsTime)
				{
					// A second is taken off once more than one second of frame time has built up,
					// and the leftover fraction is dropped. When Seconds drops below zero a minute
					// is borrowed; at 0:00 TimeIsUp is called.
					SecondTimer += Time.deltaTime;
					
					if(SecondTimer > 1)
					{
						SecondTimer = 0f;
						Seconds--;
						
						if(Seconds < 0)
						{
							if(Minutes >= 1)
							{
								Minutes--;
								Seconds = 59;
							}
							else
							{
								TimeIsUp();
							}
							
						}
					}
					
					
				}
				else if(CountDown)
				{
					// Without the clock, the score moves by 2 per second.
					RunningScore -= 2f * Time.deltaTime;
				}
				else
				{
					RunningScore += 2f * Time.deltaTime;
				}
				
				// The score is rounded up and clamped at 0, so 3.2 becomes 4. In clock mode
				// RunningScore never moves, so the score keeps its start value.
				current_score = Mathf.CeilToInt(RunningScore);
				if(current_score <= 0){current_score = 0;}
				
				saves.current_score = current_score;
			}
			
            current_score = saves.current_score;
			
			if(AsTime)
			{
				if(Minutes <= 0 && Seconds <= 0)
				{NGUIlabel.GetComponent<UILabel>().text = string.Empty;}
				// Pads both parts to two digits, so 5 minutes and 7 seconds show as 05:07.
				else if(Minutes >= 10)
				{
					if(Seconds >= 10)
					{NGUIlabel.GetComponent<UILabel>().text = string.Empty + Minutes + ":" + Seconds;}
					else
					{NGUIlabel.GetComponent<UILabel>().text = string.Empty + Minutes + ":0" + Seconds;}
				}
				else
				{
					if(Seconds >= 10)
					{NGUIlabel.GetComponent<UILabel>().text =  "0"+Minutes + ":" + Seconds;}
					else
					{NGUIlabel.GetComponent<UILabel>().text =  "0"+Minutes + ":0" + Seconds;}
				}
			}
			else{
            NGUIlabel.GetComponent<UILabel>().text = current_score.ToString("0");}
		}
		
		}
		
		else{frameSkip += 1;}
		}
            
	}


	
	
}
