/*
 * Drives the main menu: each frame it casts a ray from the UI camera under the mouse and, on a
 * click, acts on the name of the hit object. A click can open or close the settings and quit
 * panels, flip the stored quality and sound flags, or store a scene number and open the loading
 * screen. Start must run first, since it finds MenuSettings, creates the click AudioSource and
 * loads the save through Save_score. Settings live in PlayerPrefs, and the alpha of S1 to S3
 * mirrors them.
 */
using UnityEngine;
using System.Collections;

public class menu_script : MonoBehaviour {
	
	public Save_score saves;
	private GameObject UI_target;
	
	public MenuSettings MS;
	public GameObject SettingsMenu;
	public GameObject QuitMenu;
	public UISprite yourSprite;
	
	public GameObject S1,S2,S3;
	
	public AudioClip ClickSound,TransitionSound;
	public AudioSource ClickSoundSource;
	
	/// <summary>
	/// Each call adds another AudioSource to the main camera. A looping source starts at once; a
	/// one-shot source stays silent until it is played.
	/// </summary>
	private AudioSource SetUpEngineAudioSource(AudioClip clip, float vol = 0.5f, bool loop = false)
	{
	    AudioSource source = Camera.main.gameObject.AddComponent<AudioSource>();
	    source.clip = clip;
	    source.volume = vol;
	    source.loop = loop;
	    if (loop) source.Play();
	    source.minDistance = 5f;
	    source.playOnAwake = false;
	    source.dopplerLevel = 0;
		return source;
	}
	
	
	/// <summary>
	/// Groups digits with dots from the right for numbers of 4 to 9 digits. For example, 12345
	/// becomes 12.345, and 1234567 becomes 1.234567 and then 1.234.567 once the second dot goes in
	/// at index 5. Other lengths come back unchanged.
	/// </summary>
	private string TurnIntToString(int Number)
	{
		string Temp_string = Number.ToString();
		
		// 4 digets
		if(Temp_string.Length == 4) {Temp_string = Temp_string.Insert(1,".");}			
		
		// 5 digets
		else if(Temp_string.Length == 5) {Temp_string = Temp_string.Insert(2,".");}
		
		// 6 digets
		else if(Temp_string.Length == 6) {Temp_string = Temp_string.Insert(3,".");}
		
		// 7 digets
		else if(Temp_string.Length == 7) {Temp_string = Temp_string.Insert(1,".");Temp_string = Temp_string.Insert(5,".");}
		
		// 8 digets
		else if(Temp_string.Length == 8) {Temp_string = Temp_string.Insert(2,".");Temp_string = Temp_string.Insert(6,".");}
		
		// 9 digets
		else if(Temp_string.Length == 9) {Temp_string = Temp_string.Insert(3,".");Temp_string = Temp_string.Insert(7,".");}
		
		
		return Temp_string;
	}
	
	
	
	void Start () {
		
		// Resets PopOpen to 0, because score_counter only runs its clock while PopOpen is 0 or
		// ActivateFlashBack is 1.
		PlayerPrefs.SetInt("PopOpen",0);
		PlayerPrefs.SetInt("currentdayofyear",System.DateTime.Now.DayOfYear);
		
		MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();
		
		ClickSoundSource = SetUpEngineAudioSource(ClickSound,0.5f,false);
		
		SettingsMenu.SetActive(false);
		QuitMenu.SetActive(false);
		
		
		
		SetSAVES();
		
		SetSettingsButtons(1);
		SetSettingsButtons(2);
		SetSettingsButtons(3);
		
		
		// The first-login panel is hidden when the player has signed in before or when
		// GoogleScript has Google services switched off.
		if(PlayerPrefs.GetInt("LoginGooglePlus") == 1 || !GameObject.Find("GoogleGamesManager").GetComponent<GoogleScript>().UseGoogleServices)
		{
			GameObject FirstLogin = GameObject.Find("FirstLogin");
			if(FirstLogin != null){FirstLogin.SetActive(false);}
		}
		
		
		
		
		
		// A missing key marks the first launch. The key is written at once, so FirstTimePlaying is
		// true on that launch only.
		if(!PlayerPrefs.HasKey("FirstPlayTutorial"))
		{
			PlayerPrefs.SetInt("FirstPlayTutorial",1);
			saves.FirstTimePlaying = true;
		}
		else{saves.FirstTimePlaying = false;}
	}	
		
		
		
	
	
	void SetSAVES()
	{
	    // Any stored value other than 5, including a missing key read as 0, runs assign_vars once
	    // and then stamps the save with 5.
	    if ( PlayerPrefs.GetInt("SAVEHERE") != 5 )
	    {
	      PlayerPrefs.SetInt("SAVEHERE" , 5 );            
			Debug.Log("New save!");
	      saves.assign_vars();        
	    }
		
		// Sound and music are unmuted and the listener volume is set to full on every launch,
		// whatever was stored before.
		PlayerPrefs.SetInt("MuteSound", 0);
		PlayerPrefs.SetInt("MuteMusic", 0);
		
		AudioListener.volume = 1;
	    saves.load_game(); 
	    saves.save_on_android();
	}
	
	void Update () {
		
		// Escape acts like BackButton: it closes the settings panel first, then the quit panel,
		// and only opens the quit panel when neither is showing.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ClickSoundSource.PlayOneShot(ClickSound);
			
			if(SettingsMenu.activeSelf){SettingsMenu.SetActive(false);}
			else if(QuitMenu.activeSelf){QuitMenu.SetActive(false);}
			else{QuitMenu.SetActive(true);}
		}


	    Camera UI_cam = GameObject.Find("UICamera").camera;
	    RaycastHit hit;
	    Ray ray = UI_cam.ScreenPointToRay(Input.mousePosition);

	    if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit)){
	        if (hit.transform.name == "sound_btn"){
				ClickSoundSource.PlayOneShot(ClickSound);
				saves.sound_fun();
				SetSettingsButtons(2);}
	        
	        if (hit.transform.name == "play_btn"){
				ClickSoundSource.PlayOneShot(ClickSound);
				
				if(SettingsMenu.activeSelf){SettingsMenu.SetActive(false);}
				
				// A first-time player with StartLevelFirst goes to area 1, level 1 with scene
				// number 3 in both branches. Otherwise the garage branch stores 1, and the other
				// branch stores 3 for RandomLevels and 2 in every other case.
				if(MS.HasGarage)
				{
					if(MS.StartLevelFirst && saves.FirstTimePlaying)
					{
						saves.PlayArea = 1;
						saves.current_lvl = 1;
						PlayerPrefs.SetInt("LoadSceneNumber",3);
					}
					else
					{
						PlayerPrefs.SetInt("LoadSceneNumber",1);
					}
				}
				else
				{
				
					if(MS.StartLevelFirst && saves.FirstTimePlaying)
					{
						saves.PlayArea = 1;
						saves.current_lvl = 1;
						PlayerPrefs.SetInt("LoadSceneNumber",3);
					}
					else if(MS.RandomLevels)
					{
						saves.PlayArea = 1;
						saves.current_lvl = 1;
						PlayerPrefs.SetInt("LoadSceneNumber",3);
					}
					else{

						PlayerPrefs.SetInt("LoadSceneNumber",2);

					}
				
				}
				
				// The scene number has to be stored before the loading screen opens with
				// OpenClose(2).
				GameObject NGUI_LoadingUP = GameObject.Find("NGUI_LoadingUP");
				NGUI_LoadingUP.GetComponent<LoadingScreen>().OpenClose(2);
			}
			           
	        
	        if (hit.transform.name == "more_btn"){
				ClickSoundSource.PlayOneShot(ClickSound);
				saves.more_games_fun();}
						
			if (hit.transform.name == "Settings_Btn"){
				ClickSoundSource.PlayOneShot(ClickSound);
				
				if(!SettingsMenu.activeSelf)
				{
					SettingsMenu.SetActive(true);
					GameObject MoneyLabel = GameObject.Find("MoneyLabel");
					// The money label is only filled when the panel opens.
					MoneyLabel.GetComponent<UILabel>().text =  TurnIntToString(saves.Money);
				}
				else{SettingsMenu.SetActive(false);}
				
			}
			
			if (hit.transform.name == "Like_btn"){
				ClickSoundSource.PlayOneShot(ClickSound);
				Application.OpenURL("https://www.facebook.com/ZenmerexGames");
				// The 1000 bonus is paid once, because the flag is set before the money is added;
				// later clicks only open the page.
				if(PlayerPrefs.GetInt("LikedOnFacebook") == 0)
				{
					PlayerPrefs.SetInt("LikedOnFacebook",1);
					saves.AddMoney(1000);
				}
			}

				
			if (hit.transform.name == "BackButton"){
				ClickSoundSource.PlayOneShot(ClickSound);
				if(SettingsMenu.activeSelf){SettingsMenu.SetActive(false);}
				else if(QuitMenu.activeSelf){QuitMenu.SetActive(false);}
				else{QuitMenu.SetActive(true);}}
				
			
	        
	        if (hit.transform.name == "Shop_btn")
			{
				ClickSoundSource.PlayOneShot(ClickSound);
				SettingsMenu.SetActive(false);
				PlayerPrefs.SetInt("LoadSceneNumber",6);
				GameObject NGUI_LoadingUP = GameObject.Find("NGUI_LoadingUP");
				NGUI_LoadingUP.GetComponent<LoadingScreen>().OpenClose(2);
			}
					
			
			
			
		// Quit and settings buttons only respond while their panel is active.
		if(QuitMenu.activeSelf)
		{
			
		   if (hit.transform.name == "QuitNo"){
			ClickSoundSource.PlayOneShot(ClickSound);
			QuitMenu.SetActive(false);
			}
			
		   if (hit.transform.name == "QuitYes"){
			Application.Quit();
			}
		}
		
		
		
		
		
		if(SettingsMenu.activeSelf)
		{
			if (hit.transform.name == "QualityButton"){
				ClickSoundSource.PlayOneShot(ClickSound);
				if(PlayerPrefs.GetInt("HighQualityCars") == 1){
					PlayerPrefs.SetInt("HighQualityCars",0);
				}
				else{PlayerPrefs.SetInt("HighQualityCars",1);}
				SetSettingsButtons(1);
			}
			
			// AudioListener.volume silences every source, so the click only plays after unmuting,
			// when it can be heard.
			if (hit.transform.name == "MuteSound"){
				
				if(PlayerPrefs.GetInt("MuteSound") == 1){
					PlayerPrefs.SetInt("MuteSound",0);
					
					AudioListener.volume = 1;
					
					ClickSoundSource.PlayOneShot(ClickSound);
				}
				else{
					
					PlayerPrefs.SetInt("MuteSound",1);
					AudioListener.volume = 0;
					
				}
				SetSettingsButtons(2);
			}
			
			// Only the stored flag and its indicator change here.
			if (hit.transform.name == "MuteMusic"){
				if(PlayerPrefs.GetInt("MuteMusic") == 1){
					
					PlayerPrefs.SetInt("MuteMusic",0);
				}
				else{
					PlayerPrefs.SetInt("MuteMusic",1);
				}
				ClickSoundSource.PlayOneShot(ClickSound);
				SetSettingsButtons(3);
			}
		}
		
		
		}
		
	}
	
	/// <summary>
	/// num picks one indicator: 1 for quality, 2 for sound, 3 for music. The indicator is made
	/// opaque when its flag is 1 and clear when it is 0; any other stored value leaves it as it
	/// was.
	/// </summary>
	void SetSettingsButtons(int num)
	{
		Color col;
		if(PlayerPrefs.GetInt("HighQualityCars") == 1 && num == 1)
		{
       		col = S1.GetComponent<UITexture>().color;
       		col.a = 1;
       		S1.GetComponent<UITexture>().color = col;
		}
		else if(PlayerPrefs.GetInt("HighQualityCars") == 0 && num == 1)
		{
       		col = S1.GetComponent<UITexture>().color;
       		col.a = 0;
       		S1.GetComponent<UITexture>().color = col;
		}
		
		
		if(PlayerPrefs.GetInt("MuteSound") == 1 && num == 2)
		{
       		col = S2.GetComponent<UITexture>().color;
       		col.a = 1;
       		S2.GetComponent<UITexture>().color = col;
		}
		else if(PlayerPrefs.GetInt("MuteSound") == 0 && num == 2)
		{
       		col = S2.GetComponent<UITexture>().color;
       		col.a = 0;
       		S2.GetComponent<UITexture>().color = col;
		}
		
		if(PlayerPrefs.GetInt("MuteMusic") == 1 && num == 3)
		{
       		col = S3.GetComponent<UITexture>().color;
       		col.a = 1;
       		S3.GetComponent<UITexture>().color = col;
		}
		else if(PlayerPrefs.GetInt("MuteMusic") == 0 && num == 3)
		{
       		col = S3.GetComponent<UITexture>().color;
       		col.a = 0;
       		S3.GetComponent<UITexture>().color = col;
		}
		
		
		
	}
	
	
	
	/// <summary>
	/// Must run as a coroutine. It loads the named scene on top of the current one.
	/// </summary>
	IEnumerator LoadingLevel(string Name)
	{
		
		AsyncOperation async = Application.LoadLevelAdditiveAsync (Name);
 
     	yield return async;
 
    	Debug.Log ("Loading complete");
		
		
	}
	
		
}
