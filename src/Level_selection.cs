/*
 * Drives the level-selection screen. Start loads MenuSettings, resets the play area to 1, creates
 * a click sound source on the camera cc, fills the level buttons and shows the money. Update
 * handles Escape and mouse clicks by raycasting from UICamera and matching the hit object's name.
 * Navigation buttons store a scene number in PlayerPrefs "LoadSceneNumber" and open the loading
 * screen. Window buttons switch area and refill the buttons. Level buttons load a level only if it
 * is unlocked. detect_level reads per-area fields on saves by reflection, with names built from
 * PlayArea and the level number.
 */
using UnityEngine;
using System.Collections;
using System;

public class Level_selection : MonoBehaviour{

	public Save_score saves;
	GameObject UI_target;
	public UISprite yourSprite;
	
	/// <summary>
	/// Adds a new AudioSource to cc on every call, non-looping and silent until played, with
	/// Doppler off; Start calls it once.
	/// </summary>
	AudioSource SetUpEngineAudioSource(AudioClip clip , float vol = 0.5f)
	{
		AudioSource source = cc.gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = vol;
		source.loop = false;
		source.playOnAwake = false;
		source.minDistance = 5;
		source.dopplerLevel = 0;
		return source;
	}

	public MenuSettings MS;
	public GameObject W1;
	public GameObject W2;
	public GameObject W3;
	public GameObject W4;
	public GameObject LTU1;
	public GameObject LTU2;
	public GameObject BackgroundPicture;
	public Texture2D Picture_1;
	public Texture2D Picture_2;
	public Texture2D Picture_3;
	public Texture2D Picture_4;
	public Camera cc;
	
	public AudioClip ClickSound;
	public AudioClip TransitionSound;
	public AudioSource ClickSoundSource;
	private int AreaNum = 1;
	
	void Start () {
		MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();
		// Area 1 is forced on start so the reflection lookups and AreaNum's default agree before
		// any window is clicked.
		saves.PlayArea = 1;
		ClickSoundSource = SetUpEngineAudioSource(ClickSound,0.5f);
		detect_level();
		GameObject moneyL = GameObject.Find("MoneyLabel");
		moneyL.GetComponent<UILabel>().text = saves.Money.ToString();
	}
	
	
	
	void Update () {
		if( Input.GetKeyDown( KeyCode.Escape ) )
        {
			ClickSoundSource.PlayOneShot(ClickSound);
			// The scene number is stored before the loading screen is opened; 1 is used for Escape
			// and Back, 6 for the shop and 3 for a level.
			PlayerPrefs.SetInt("LoadSceneNumber", 1);
			GameObject LoadingUI = GameObject.Find("NGUI_LoadingUP");
			LoadingUI.GetComponent<LoadingScreen>().OpenClose(2);
        }
		
		
		Camera cam;
		cam = GameObject.Find("UICamera").camera;
		
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		// The name checks are independent ifs; a single hit name matches at most one of them.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit)){
			if(hit.transform.name == "more_btn")
			{
				ClickSoundSource.PlayOneShot(ClickSound);
				saves.more_games_fun();
			}
			if(hit.transform.name == "Shop_btn")
			{
				ClickSoundSource.PlayOneShot(ClickSound);
				PlayerPrefs.SetInt("LoadSceneNumber", 6);
				GameObject LoadingUI = GameObject.Find("NGUI_LoadingUP");
				LoadingUI.GetComponent<LoadingScreen>().OpenClose(2);
			}
			if(hit.transform.name == "BackButton")
			{
				ClickSoundSource.PlayOneShot(ClickSound);
				PlayerPrefs.SetInt("LoadSceneNumber", 1);
				GameObject LoadingUI = GameObject.Find("NGUI_LoadingUP");
				LoadingUI.GetComponent<LoadingScreen>().OpenClose(2);
			}
			if(hit.transform.name == "Window_1")
			{
				ClickSoundSource.PlayOneShot(ClickSound);
				BackgroundPicture.GetComponent<UITexture>().mainTexture = Picture_1;
				AreaNum = 1;
				saves.PlayArea = 1;
				detect_level();
			}
			if(hit.transform.name == "Window_2")
			{
				ClickSoundSource.PlayOneShot(ClickSound);
				BackgroundPicture.GetComponent<UITexture>().mainTexture = Picture_2;
				AreaNum = 2;
				saves.PlayArea = 2;
				detect_level();
			}
			if(hit.transform.name == "Window_3")
			{
				ClickSoundSource.PlayOneShot(ClickSound);
				BackgroundPicture.GetComponent<UITexture>().mainTexture = Picture_3;
				AreaNum = 3;
				saves.PlayArea = 3;
				detect_level();
			}
			
			if(hit.transform.name == "Window_4")
			{
				ClickSoundSource.PlayOneShot(ClickSound);
				BackgroundPicture.GetComponent<UITexture>().mainTexture = Picture_4;
				AreaNum = 4;
				saves.PlayArea = 4;
				detect_level();
			}
			// The length test guards Substring(0,11). The level number then comes from the last
			// two characters, e.g. "LevelButton_12" gives 12, while "LevelButton_7" fails on "_7"
			// and falls back to "7".
			if(hit.transform.name.Length >10){
			if(hit.transform.name.Substring(0,11) == "LevelButton")
			{
				ClickSoundSource.PlayOneShot(ClickSound);
				int lastnum;
				int num2;
				if(Int32.TryParse( hit.transform.name.Substring(hit.transform.name.Length-2), out num2 )) {
            		lastnum = num2;
      			}
				else{
					lastnum = int.Parse(hit.transform.name.Substring(hit.transform.name.Length-1));
				}
				// A level loads only if it is at or below the area's unlocked count, e.g.
				// Area_2_LevelsUnlocked = 5 allows buttons 1–5.
				if(((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_LevelsUnlocked").GetValue(saves)) >= lastnum)
				{
				level_selected(lastnum);
				}
			}
			}
		}
		
	}
	
	void detect_level(){
		// The total unlocked across all areas drives the thresholds: 32 unlocks area 3 and 42
		// unlocks area 4. E.g. a total of 20 with areas 3 and 4 at 0 shows "12levels  to unlock"
		// and "22levels  to unlock".
		int num_of_lvl = saves.Area_1_LevelsUnlocked+saves.Area_2_LevelsUnlocked+saves.Area_3_LevelsUnlocked+saves.Area_4_LevelsUnlocked;
		if(num_of_lvl < 32 && saves.Area_3_LevelsUnlocked == 0 && saves.Area_4_LevelsUnlocked == 0){
			LTU1.GetComponent<UILabel>().text = (32-num_of_lvl)+"levels  to unlock";
			LTU2.GetComponent<UILabel>().text = (42-num_of_lvl)+"levels  to unlock";
		}
		if(num_of_lvl < 32 && saves.Area_3_LevelsUnlocked == 0){
			LTU1.GetComponent<UILabel>().text = (32-num_of_lvl)+"levels  to unlock";
		}
		if(num_of_lvl < 42 && saves.Area_4_LevelsUnlocked == 0){
			LTU2.GetComponent<UILabel>().text = (42-num_of_lvl)+"levels  to unlock";
		}
		// Once a threshold is reached, a zero count is raised to 1 and saved, so the unlock
		// persists and the label is cleared.
		if(num_of_lvl >= 32 || saves.Area_3_LevelsUnlocked > 0){
			if(saves.Area_3_LevelsUnlocked == 0)
			{
				saves.Area_3_LevelsUnlocked = 1;
				saves.save_on_android();
			}
			LTU1.GetComponent<UILabel>().text = "";
		}
		
		if(num_of_lvl >= 42 || saves.Area_4_LevelsUnlocked > 0){
			if(saves.Area_4_LevelsUnlocked == 0)
			{
				saves.Area_4_LevelsUnlocked = 1;
				saves.save_on_android();
			}
			LTU2.GetComponent<UILabel>().text = "";
		}
		
		
		// Expects LevelButton_1 to LevelButton_25 all present, since each Find result is used
		// directly.
		for(int i=1;i<=25;i++){
			
			GameObject this_btn = GameObject.Find("LevelButton_"+i);
			int lastnum;
			int num2;
			
			if(Int32.TryParse( this_btn.transform.name.Substring(this_btn.transform.name.Length-2), out num2 )) {
            		lastnum = num2;
      			}
				else{
					lastnum = int.Parse(this_btn.transform.name.Substring(this_btn.transform.name.Length-1));
				}
			this_btn.transform.Find("LVL").GetComponent<UILabel>().text = lastnum.ToString();
			
			
			string score = "";
			
			// Pads the score to four digits, e.g. 7 → "0007", 42 → "0042", 999 → "0999"; 1000 and
			// above stay as is. The field Area_{area}_Level_{n}_Score must exist for each n from 1
			// to 25.
			if(((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_Level_"+lastnum+"_Score").GetValue(saves))<10){
				score = "000"+((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_Level_"+lastnum+"_Score").GetValue(saves)).ToString();
			}
			else if(((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_Level_"+lastnum+"_Score").GetValue(saves))<100){
				score = "00"+((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_Level_"+lastnum+"_Score").GetValue(saves)).ToString();
			}
			else if(((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_Level_"+lastnum+"_Score").GetValue(saves))<1000){
				score = "0"+((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_Level_"+lastnum+"_Score").GetValue(saves)).ToString();
			}else{
				score = ((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_Level_"+lastnum+"_Score").GetValue(saves)).ToString();
			}
			this_btn.transform.Find("SCORE").GetComponent<UILabel>().text = score;
			
			// The lock icon is hidden exactly when the button's level is within the area's
			// unlocked count.
			if(((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_LevelsUnlocked").GetValue(saves)) >= lastnum){
				this_btn.transform.Find("Lock").gameObject.SetActive(false);
			}else{
				this_btn.transform.Find("Lock").gameObject.SetActive(true);
			}
			
			
			
			
		}
		
	}
	
	
	// Used to select the level
	void level_selected(int num){
	
		// The level is recorded both on saves and in PlayerPrefs "current_lvl". Areas 1–4 all load
		// scene 3, and any other PlayArea loads nothing.
		saves.current_lvl = num;
		PlayerPrefs.SetInt("current_lvl" , num);
		
		if(saves.PlayArea == 1){
			if(num == 1){
			}
			PlayerPrefs.SetInt("LoadSceneNumber", 3);
			GameObject LoadingUI = GameObject.Find("NGUI_LoadingUP");
			LoadingUI.GetComponent<LoadingScreen>().OpenClose(2);
		}
		if(saves.PlayArea == 2){
			PlayerPrefs.SetInt("LoadSceneNumber", 3);
			GameObject LoadingUI = GameObject.Find("NGUI_LoadingUP");
			LoadingUI.GetComponent<LoadingScreen>().OpenClose(2);
		}
		if(saves.PlayArea == 3){
			PlayerPrefs.SetInt("LoadSceneNumber", 3);
			GameObject LoadingUI = GameObject.Find("NGUI_LoadingUP");
			LoadingUI.GetComponent<LoadingScreen>().OpenClose(2);
		}
		if(saves.PlayArea == 4){
			PlayerPrefs.SetInt("LoadSceneNumber", 3);
			GameObject LoadingUI = GameObject.Find("NGUI_LoadingUP");
			LoadingUI.GetComponent<LoadingScreen>().OpenClose(2);
		}
	}
	
	// Loading levels in background
	IEnumerator LoadingLevel(string Name) {
		// Loads the named scene additively, keeping the current one, and logs once the operation
		// finishes.
		AsyncOperation async = Application.LoadLevelAdditiveAsync(Name);
		yield return async;
		
		Debug.Log("Loading complete");
	}
}
