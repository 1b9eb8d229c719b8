/*
 * Drives the end-of-level flow. ShowGameOverScreen opens the failed, finished or game-complete
 * panel, Update then tallies the score on it step by step, and once the tally ends it switches to
 * handling clicks on the panel's buttons. Clicks are resolved by raycasting from the UI camera and
 * matching the hit object's name, and most actions pass a scene number to the loading screen
 * through PlayerPrefs. Skip and flashback share the AYS confirmation panel, whose pending action
 * lives in SkipButtonPressed, FlashBackButtonPressed and NotOwned. CanClick switches between
 * tallying and clicking, and ResetText returns to the start of the tally.
 */
using UnityEngine;

public class level_complete : MonoBehaviour 
{
	public Save_score saves;
	GameObject UI_target;
	public UISprite yourSprite;
	
	public GameObject AYS;
	
	/// <summary>
	/// Level at which next_btn and SkipLevel stop advancing current_lvl.
	/// </summary>
	public int FinalLevel = 250;
	GameObject LimitedOffer;
	public MenuSettings MS;
	
	GameObject GameCompleteScreen;
	GameObject LevelFinishScreen;
	GameObject LevelFailedScreen;
	[HideInInspector]
	public GameObject FlashBackScreen;
	GameObject PauseScreen;
	GameObject wheel_obj,HUD,UIROOT,SendBTN;
	GameObject TempCar;
	[HideInInspector]
	public bool CanClick;
	/// <summary>
	/// SC_Count is the tally step (0 before the first tick, 5 once finished), SC_Timer is the time
	/// since the last step, and Tot is the running total being scaled.
	/// </summary>
	int SC_Count;
	float SC_Timer;
	float Tot;
	bool SkipButtonPressed;
	bool FlashBackButtonPressed;
	/// <summary>
	/// Set when the confirmation opens with none of the item owned, so Yes starts a purchase
	/// instead of using one.
	/// </summary>
	bool NotOwned;
	
	/// <summary>
	/// Keeps more_btn disabled until 3 seconds after this component starts updating.
	/// </summary>
	private float MG_Timer;
	private bool AllowMoreGamesButton = false;

	void Start () 
	{
		if(GameObject.Find("MENU_SETTINGS") != null)
		{
			MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();
		} else
		{
			MS = null;
		}
		wheel_obj = GameObject.Find("Wheely");
		HUD = GameObject.Find("HUD");
		UIROOT = GameObject.Find("UI Root");
		// Clears result flags carried in saves so the level starts with neither set.
		saves.level_comp = false;
		saves.level_failed = false;
		// The panels are cached before being hidden because GameObject.Find only returns active
		// objects; each must exist and be active at load or the SetActive calls below throw.
		GameCompleteScreen = GameObject.Find("NGUI_GameCompleteScreen");
		LevelFinishScreen = GameObject.Find("NGUI_LevelFinishedScreen");
		LevelFailedScreen = GameObject.Find("NGUI_LevelFailedScreen");
		PauseScreen = GameObject.Find("NGUI_PauseScreen");
		GameCompleteScreen.SetActive(false);
		LevelFinishScreen.SetActive(false);
		LevelFailedScreen.SetActive(false);
		PauseScreen.SetActive(false);
		PlayerPrefs.SetInt("PopOpen",0);
	}
	
	void OnEnable()
	{
		// Returns the tally to step 0 whenever the component is enabled.
		ResetText();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!AllowMoreGamesButton)
		{
			MG_Timer += Time.deltaTime;
			if(MG_Timer > 3)
			{
				MG_Timer = 0;
				AllowMoreGamesButton = true;
			}
		}
		if(CanClick)
		{
			// The UI camera is looked up every frame. A click only acts when the ray from it hits
			// a collider, and the handlers below compare that collider's object name.
			Camera camera = GameObject.Find("UICamera").camera;
			
	        RaycastHit checkhit; 
				Ray checkscreen = camera.ScreenPointToRay(Input.mousePosition);
				if (Input.GetMouseButtonDown(0) && Physics.Raycast(checkscreen,out checkhit)) {
	          Debug.Log(checkhit.transform.name);
				
			
			// Plays the buy sound, writes the sale values, starts the pack_10 purchase and hides
			// the offer if it is present.
			if(checkhit.transform.name == "LimitedBG")
			{
				UIROOT.GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().BuySound);
				PlayerPrefs.SetInt("salecoins",100000);
				Unibiller.initiatePurchase("pack_10");
				PlayerPrefs.SetInt("saletime",0);
				
				LimitedOffer = GameObject.Find("NGUI_LimitedOffer");
				if(LimitedOffer != null)
				{
					LimitedOffer.SetActive(false);
				}
			}
			if(checkhit.transform.name == "LimitedQuit")
			{
				LimitedOffer = GameObject.Find("NGUI_LimitedOffer");
				if(LimitedOffer != null)
				{
					LimitedOffer.SetActive(false);
				}
			}
			// Confirms whichever action opened the panel. When the item is owned, it closes the
			// panel, counts the use, rechecks achievements and applies the action. Otherwise it
			// only starts the purchase and clears NotOwned, leaving the panel open and the pressed
			// flag set, so the next Yes takes the owned path.
			if(checkhit.transform.name == "AYS_Yes")
			{
				saves.FirstTimePlaying = false;
				PlayerPrefs.SetString("PreviousScene",Application.loadedLevelName);
				if(SkipButtonPressed)
				{
					if(!NotOwned)
					{
						UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
						SkipButtonPressed = false;
						FlashBackButtonPressed = false;
						AYS.SetActive(false);
						saves.TotalUsedLevelSkip++;
						GameObject TempGoogleManager = GameObject.Find("GoogleGamesManager");
						TempGoogleManager.GetComponent<GoogleScript>().CheckAchievements();
						SkipLevel();
					}
					else
					{
						UIROOT.GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().BuySound);
						NotOwned = false;
						
						Unibiller.initiatePurchase("pack_8");
					}
				}
				if(FlashBackButtonPressed)
				{
					if(!NotOwned)
					{
						UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
						SkipButtonPressed = false;
						FlashBackButtonPressed = false;
						AYS.SetActive(false);
						saves.TotalUsedFlashback++;
						GameObject TempGoogleManager = GameObject.Find("GoogleGamesManager");
						TempGoogleManager.GetComponent<GoogleScript>().CheckAchievements();	
						GameObject TempHouseAds = GameObject.Find("HouseAds");
						TempHouseAds.GetComponent<houseadnew>().startadonce = false;
						ActivateFlashBack();
					}
					else
					{	
						UIROOT.GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().BuySound);
						NotOwned = false;
						
						Unibiller.initiatePurchase("pack_7");
					}
				}
			}
			// Cancels the pending action and clears all three confirmation flags.
			if(checkhit.transform.name == "AYS_No")
			{
				UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
				AYS.SetActive(false);
				SkipButtonPressed = false;
				FlashBackButtonPressed = false;
				NotOwned = false;
			}
			// Resumes driving after a flashback. It turns off the car's activation flag, sets its
			// flashback-drive flags and clears the stored flags. It points the HUD camera back for
			// GearMode 1 or front for GearMode 2, leaving other modes unchanged, then unpauses and
			// stops click handling.
			if(checkhit.transform.name == "SelectFlashBack")
			{
				Debug.Log("IN");
				UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
				TempCar = GameObject.Find("Car");
				TempCar.GetComponent<MainCarScript>().ActivateFlashBack = false;
				TempCar.GetComponent<MainCarScript>().FlashBackDrive = true;
				TempCar.GetComponent<MainCarScript>().FBD = true;
				
				PlayerPrefs.SetInt("ActivateFlashBack",0);
				PlayerPrefs.SetInt("PopOpen",0);
				
				GameObject TempUI = GameObject.Find("UI Root");
				TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
				if(TempCar.GetComponent<CarController>().GearMode == 1)
				{
					TempUI.GetComponent<HUD_CameraScript>().GotoBack = true;
					TempUI.GetComponent<HUD_CameraScript>().GotoFront = false;
					TempUI.GetComponent<HUD_CameraScript>().GotoLeft = false;
					TempUI.GetComponent<HUD_CameraScript>().GotoRight = false;
					TempUI.GetComponent<HUD_CameraScript>().GotoTop = false;
				}
				else if(TempCar.GetComponent<CarController>().GearMode == 2)
				{
					TempUI.GetComponent<HUD_CameraScript>().GotoBack = false;
					TempUI.GetComponent<HUD_CameraScript>().GotoFront = true;
					TempUI.GetComponent<HUD_CameraScript>().GotoLeft = false;
					TempUI.GetComponent<HUD_CameraScript>().GotoRight = false;
					TempUI.GetComponent<HUD_CameraScript>().GotoTop = false;
				}
				saves.Pause = false;
				CanClick = false;
			}
			// Resets the tally labels, then sends scene number 5 to the loading screen.
			if(checkhit.transform.name == "quit_btn")
			{
				
				saves.FirstTimePlaying = false;
				 UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
				ResetText();
				PlayerPrefs.SetInt("LoadSceneNumber",5);
				GameObject TempLoadingUp = GameObject.Find("NGUI_LoadingUP");
				TempLoadingUp.GetComponent<LoadingScreen>().OpenClose(2);
			}
			
			// The flashback, rewarded-video and skip buttons respond only while the level is
			// failed.
			if(saves.level_failed)
			{
				
				// Opens the confirmation and marks a flashback as pending. The text changes to
				// plural with the owned count, and a count below 1 turns the panel into a buy
				// offer with NotOwned set.
				if(checkhit.transform.name == "FlashBack_btn")
				{
					 UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
					AYS.SetActive(true);
					FlashBackButtonPressed = true;
					if(saves.Bought_FlashBack >=1)
					{
						AYS.transform.Find("aysbg").transform.Find("Label1").GetComponent<UILabel>().text = "Are you sure you want to use a flashback?";
						if(saves.Bought_FlashBack == 1)
						{
						AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "You have "+saves.Bought_FlashBack+" flashback left.";
						}
						else
						{
						AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "You have "+saves.Bought_FlashBack+" flashbacks left.";
						}
					}
					else
					{
						NotOwned = true;
						AYS.transform.Find("aysbg").transform.Find("Label1").GetComponent<UILabel>().text = "You do not have a flashback";
						AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "Would you like to buy 10?";
					}
				}
				if(checkhit.transform.name == "SkipVid_btn"){
					  UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
					// Marks the reward as pending in PlayerPrefs before the video is shown.
					PlayerPrefs.SetInt("SupersonicReward",1);
					Supersonic.showRewardedVideo();
				}
				// Same pattern as FlashBack_btn, checked against the skip count.
				if(checkhit.transform.name == "Skip_btn")
				{
					 UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
					AYS.SetActive(true);
					SkipButtonPressed = true;
					if(saves.Bought_SkipLevel >=1)
					{
						AYS.transform.Find("aysbg").transform.Find("Label1").GetComponent<UILabel>().text = "Are you sure you want to skip the level?";
						if(saves.Bought_SkipLevel == 1)
						{
						AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "You can skip "+saves.Bought_SkipLevel+" more time.";
						}
						else
						{
						AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "You can skip "+saves.Bought_SkipLevel+" more times.";
						}
					}
					else
					{
						NotOwned = true;
						AYS.transform.Find("aysbg").transform.Find("Label1").GetComponent<UILabel>().text = "You cannot skip the level";
						AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "Would you like to buy 5?";
					}
				}
			}
			// Navigation buttons for both result panels; each scene change goes through
			// LoadSceneNumber and OpenClose(2) on the loading screen.
			if(saves.level_comp || saves.level_failed)
			{
				// Ignored until MG_Timer has passed 3 seconds.
				if(checkhit.transform.name == "more_btn" && AllowMoreGamesButton)
				{
					 UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
					saves.more_games_fun();
				}
				if(checkhit.transform.name == "select_btn")
				{
					saves.FirstTimePlaying = false;
					 UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
					saves.level_comp = false;
					PlayerPrefs.SetInt("LoadSceneNumber",2);
					GameObject TempLoadingUp = GameObject.Find("NGUI_LoadingUP");
					TempLoadingUp.GetComponent<LoadingScreen>().OpenClose(2);
				}
				if(checkhit.transform.name == "customize_btn")
				{
					saves.FirstTimePlaying = false;
					 UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
				  	saves.level_comp = false;
					PlayerPrefs.SetInt("LoadSceneNumber",1);
					GameObject TempLoadingUp = GameObject.Find("NGUI_LoadingUP");
					TempLoadingUp.GetComponent<LoadingScreen>().OpenClose(2);
				}
				// Ignored at FinalLevel. Otherwise the incremented level is stored both in saves
				// and in PlayerPrefs before scene 4 loads.
				if(checkhit.transform.name == "next_btn" && saves.current_lvl < FinalLevel)
				{
					 UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
					saves.FirstTimePlaying = false;
					saves.level_comp = false;
					saves.current_lvl += 1;
					PlayerPrefs.SetString("PreviousScene",Application.loadedLevelName);
					PlayerPrefs.SetInt("current_lvl",saves.current_lvl);
					PlayerPrefs.SetInt("LoadSceneNumber",4);
					GameObject TempLoadingUp = GameObject.Find("NGUI_LoadingUP");
					TempLoadingUp.GetComponent<LoadingScreen>().OpenClose(2);
				}
				// Reloads scene 4 without changing current_lvl.
				if(checkhit.transform.name == "replay_btn")
				{
					PlayerPrefs.SetString("PreviousScene",Application.loadedLevelName);
					 UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
					PlayerPrefs.SetInt("LoadSceneNumber",4);
					GameObject TempLoadingUp = GameObject.Find("NGUI_LoadingUP");
					TempLoadingUp.GetComponent<LoadingScreen>().OpenClose(2);
				}
			}
			else
			{
				// Reached when neither result flag is set; reloads scene 4.
				if(checkhit.transform.name == "reset_btn")
				{
					 UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
					PlayerPrefs.SetInt("LoadSceneNumber",4);
					GameObject TempLoadingUp = GameObject.Find("NGUI_LoadingUP");
					TempLoadingUp.GetComponent<LoadingScreen>().OpenClose(2);
				}
			}
		
			}
		}
		else
		{
			// Tally branch. It runs only while a result panel is shown and a result flag is set,
			// advancing one step every 0.5 seconds with a pop sound.
			if(LevelFailedScreen.activeSelf || LevelFinishScreen.activeSelf || GameCompleteScreen.activeSelf)
			{
				
				if(saves.level_comp || saves.level_failed)
		 		{
					PlayerPrefs.SetInt("PopOpen",1);
					GameObject SC_Damage = GameObject.Find("SC_Damage");
					GameObject SC_Flashback = GameObject.Find("SC_Flashback");
					GameObject SC_GameScore = GameObject.Find("SC_GameScore");
					GameObject SC_Star = GameObject.Find("SC_Star");
					GameObject SC_Total = GameObject.Find("SC_Total");
					GameObject SC_Crash = GameObject.Find("SC_Crash");
					// Before the first step, the star label shows 0 out of the level's total.
					if(SC_Count == 0)
					{
						SC_Star.GetComponent<UILabel>().text = "0/"+saves.TotalStars;
					}
					SC_Timer += Time.deltaTime;
					if(SC_Timer > 0.5f)
					{
						SC_Timer = 0;
						SC_Count += 1;
						 UIROOT.GetComponent<HUD_CameraScript>().POPSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().POPSound);
						// Step 1 shows the raw score and seeds Tot with it.
						if(SC_Count == 1)
						{
						  	SC_GameScore.GetComponent<UILabel>().text = saves.current_score.ToString();
							Tot = saves.current_score;
						}
						else if(SC_Count == 2)
						{
						  // Step 2 shows the stars and, if there are any, their bonus at 10
						  // percent each.
						  if(saves.StarsCollected > 0)
						  {
						  	SC_Star.GetComponent<UILabel>().text = ""+saves.StarsCollected+"/"+saves.TotalStars+" +"+(saves.StarsCollected*10)+"%";
						  }
						  else
						  {
						  	SC_Star.GetComponent<UILabel>().text = ""+saves.StarsCollected+"/"+saves.TotalStars;
						  }
						}
						else if(SC_Count == 3)
						{
							// Step 3 finishes a completed level, with each star adding 10 percent.
							// For example, score 400 with 5 stars gives 400 × 1.5 = 600, which is
							// rounded up, saved and added as money. SC_Count then jumps to 5, so
							// step 4 never runs for a completed level.
							if(saves.level_comp)
							{
								float StarMultiplier = 1 +(float)saves.StarsCollected/10;
						  		if(saves.StarsCollected > 0)
						  		{
							  		Tot = Tot*StarMultiplier;
						  		}
								SC_Total.GetComponent<UILabel>().text = ""+Mathf.CeilToInt(Tot);
								saves.current_score = Mathf.CeilToInt(Tot);
								if(saves.level_comp)
								{
									saves.SaveScores();
									saves.AddMoney(saves.current_score);
									GameObject TempGoogleManager = GameObject.Find("GoogleGamesManager");
									if(TempGoogleManager != null)
									{
										TempGoogleManager.GetComponent<GoogleScript>().CheckAchievements();
									}
								}
								SC_Count = 5;
								// On a first play without ContinueAfterFristLevel, the player goes
								// straight to scene 1 if the settings report a garage, otherwise
								// to scene 2, and clicks stay off. In every other case the buttons
								// are enabled.
								if(saves.FirstTimePlaying && (MS == null || !MS.ContinueAfterFristLevel))
								{
									if(MS!=null && MS.HasGarage)
									{
										saves.FirstTimePlaying = false;
										saves.level_comp = false;
										PlayerPrefs.SetInt("LoadSceneNumber",1);
										GameObject TempLoadingUp = GameObject.Find("NGUI_LoadingUP");
										TempLoadingUp.GetComponent<LoadingScreen>().OpenClose(2);
									}
									else
									{
										saves.FirstTimePlaying = false;
										saves.level_comp = false;
										PlayerPrefs.SetInt("LoadSceneNumber",2);
										GameObject TempLoadingUp = GameObject.Find("NGUI_LoadingUP");
										TempLoadingUp.GetComponent<LoadingScreen>().OpenClose(2);
									}
								}
								else
								{
									CanClick = true;
								}
							}
							else if(saves.level_failed)
							{
								// On a failed level, step 3 only shows the penalty; the total is
								// computed in step 4.
								SC_Crash.GetComponent<UILabel>().text = "-90%";
							}
						}
						else if(SC_Count == 4)
						{
							// Step 4 is reached only after a failure. It applies the star bonus,
							// keeps a tenth, rounds up with CeilToInt, saves and pays the result,
							// and ends the tally the same way step 3 does.
							float StarMultiplier = 1 +(float)saves.StarsCollected/10;
						  	if(saves.StarsCollected > 0)
						  	{
							  Tot = Tot*StarMultiplier;
						  	}
							if(saves.level_failed)
							{
							  Tot = Tot*0.1f;
							}
							SC_Total.GetComponent<UILabel>().text = ""+Mathf.CeilToInt(Tot);
							saves.current_score = Mathf.CeilToInt(Tot);
							saves.SaveScores();
							saves.AddMoney(saves.current_score);
							GameObject TempGoogleManager = GameObject.Find("GoogleGamesManager");
							if(TempGoogleManager != null)
							{
								TempGoogleManager.GetComponent<GoogleScript>().CheckAchievements();
							}
							SC_Count = 5;
							if(saves.FirstTimePlaying && (MS == null || !MS.ContinueAfterFristLevel))
							{
								if(MS!=null && MS.HasGarage)
								{
									saves.FirstTimePlaying = false;
									saves.level_comp = false;
									PlayerPrefs.SetInt("LoadSceneNumber",1);
									GameObject TempLoadingUp = GameObject.Find("NGUI_LoadingUP");
									TempLoadingUp.GetComponent<LoadingScreen>().OpenClose(2);
								}
								else
								{
									saves.FirstTimePlaying = false;
									saves.level_comp = false;
									PlayerPrefs.SetInt("LoadSceneNumber",2);
									GameObject TempLoadingUp = GameObject.Find("NGUI_LoadingUP");
									TempLoadingUp.GetComponent<LoadingScreen>().OpenClose(2);
								}
							}
							else
							{
								CanClick = true;
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Puts the score labels back to their zero text and restarts the tally at step 0 with clicks
	/// off. Each label is null-checked because Find misses it while its panel is inactive.
	/// </summary>
	public void ResetText()
	{
			GameObject SC_Flashback = GameObject.Find("SC_Flashback");
			GameObject SC_GameScore = GameObject.Find("SC_GameScore");
			GameObject SC_Star = GameObject.Find("SC_Star");
			GameObject SC_Total = GameObject.Find("SC_Total");
			if(SC_Flashback != null)
			{
				SC_Flashback.GetComponent<UILabel>().text = "No";
			}
			if(SC_GameScore != null)
			{
				SC_GameScore.GetComponent<UILabel>().text = "0";
			}
			if(SC_Star != null)
			{
				SC_Star.GetComponent<UILabel>().text = "0/0";
			}
			if(SC_Total != null)
			{
				SC_Total.GetComponent<UILabel>().text = "0";
			}
			SC_Timer = 0;
			SC_Count = 0;
			CanClick = false;
	}
	/// <summary>
	/// Uses one owned skip when below FinalLevel. It decrements and saves the count, clears both
	/// result flags, advances current_lvl and loads scene 4. With no skips, or at FinalLevel,
	/// nothing happens.
	/// </summary>
	public void SkipLevel()
	{
		if(saves.Bought_SkipLevel >=1 && saves.current_lvl < FinalLevel)
		{
			saves.Bought_SkipLevel--;
			saves.save_on_android();
			saves.SkippingLevel();
			
			saves.level_comp = false;
			saves.level_failed = false;
			saves.current_lvl += 1;
			PlayerPrefs.SetInt("current_lvl",saves.current_lvl);
			PlayerPrefs.SetInt("LoadSceneNumber",4);
			GameObject TempLoadingUp = GameObject.Find("NGUI_LoadingUP");
			TempLoadingUp.GetComponent<LoadingScreen>().OpenClose(2);
		}
	}
	/// <summary>
	/// Uses one owned flashback. It restores the current car's parking-spot health, flags the
	/// flashback on the car and in PlayerPrefs, clears the failure and hides its panel; with none
	/// owned, nothing happens.
	/// </summary>
	public void ActivateFlashBack()
	{
		
		if(saves.Bought_FlashBack >=1)
		{
			TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
			saves.Bought_FlashBack--;
			saves.save_on_android();
			TempCar.GetComponent<ParkingSpot>().HealthAmmount = TempCar.GetComponent<ParkingSpot>().HealthOriginal;
			TempCar.GetComponent<ParkingSpot>().ChangeHealthBarWidth(123456);
			
			TempCar = GameObject.Find("Car");
			TempCar.GetComponent<MainCarScript>().ActivateFlashBack = true;
			
			PlayerPrefs.SetInt("ActivateFlashBack",1);
			
			saves.level_failed = false;
			LevelFailedScreen.SetActive(false);
			saves.FlashBackUsed = true;
			// ResetText sets CanClick to false, so it must run before CanClick is set to true;
			// clicks such as SelectFlashBack are then handled.
			ResetText();
			CanClick = true;
		}
	}
	/// <summary>
	/// Called once a result flag is set. On failure it shows the failed panel. On completion it
	/// shows either the game-complete panel (at level 50, unless the settings use random levels,
	/// and it also sends the score) or the finish panel, then counts and saves the finished level.
	/// Both paths start the house ads.
	/// </summary>
	public void ShowGameOverScreen()
	{
		if(saves.level_failed)
		{
			LevelFailedScreen.SetActive(true);
			PlayerPrefs.SetInt("PopOpen",1);
			GameObject HouseAds = GameObject.Find("HouseAds");
			HouseAds.GetComponent<houseadnew>().StartAds();
		}
		if(saves.level_comp)
	  	{
			PlayerPrefs.SetInt("PopOpen",1);
			if(saves.current_lvl == 50 && (MS == null || !MS.RandomLevels))
			{
				GameCompleteScreen.SetActive(true);
		  		GameObject TempManager = GameObject.Find("GoogleGamesManager");
		  		TempManager.GetComponent<GoogleScript>().SendScore = true;
		  		TempManager.GetComponent<GoogleScript>().CheckAchievements();
			}
			else
			{
			  LevelFinishScreen.SetActive(true);
			}
		  	saves.TotalFinishedLevels++;
			saves.save_on_android();
			
			GameObject HouseAds = GameObject.Find("HouseAds");
			HouseAds.GetComponent<houseadnew>().StartAds();
		}
	}
}
