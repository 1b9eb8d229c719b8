/*
 * Runs a curtain-style transition between scenes. About two seconds after Start, the upper panel
 * opens, either sliding up or, when NoMovement is set, fading out. A later OpenClose(2) closes it
 * again by sliding down or fading in, and then loads the scene that PlayerPrefs "LoadSceneNumber"
 * selects. OpenClose only resets the shared flags and picks a direction, and FixedUpdate advances
 * the motion on each physics step. The flare camera is switched on when opening finishes and off
 * when closing begins, and each transition plays its sound once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingScreen : MonoBehaviour {
	public AudioClip TransitionSound;
	public AudioSource TransitionSoundSource;
	private bool set0;
	/// <summary>
	/// These latches are only ever set to true, so each flare-camera toggle happens at most once in
	/// this component's lifetime.
	/// </summary>
	private bool setlightout;
	private bool setlighton;
	/// <summary>
	/// When true, transitions fade the upper panel's alpha instead of moving it.
	/// </summary>
	public bool NoMovement;
	private GameObject flareshow;
	
	public GameObject UpperScreen;
	public GameObject LowerScreen;
	
	/// <summary>
	/// Added to or subtracted from y once per FixedUpdate, not scaled by time, so sliding from 0
	/// past 1100 takes 69 steps (16 × 69 = 1104).
	/// </summary>
	private float Speed = 16;
	
	/// <summary>
	/// Start overwrites both values through SetPositionAndSize, so closing actually stops at 0.
	/// </summary>
	private int UpperScreenStoppingPosition = 1100;
	private int LowerScreenStoppingPosition = 225;
	
	//Making sure that it is not closing or already opening
	private bool Closing;
	private bool Opening;
	
	//Sound stuff
	private bool PlayOneSound;//To Make just one Sound play
	
	
	//Async 
	AsyncOperation async;
	private int LoadingPrecent;
	
	
	/// <summary>
	/// Start sets this flag, and FixedUpdate counts StartOpenTimer up to two seconds before it
	/// opens the screen.
	/// </summary>
	private bool StartOpenBool;
	private float StartOpenTimer;
	
	/// <summary>
	/// Holds "Light_1" to "Light_220", so light n sits at index n−1; GameObject.Find can add null
	/// entries, which OpenClose skips.
	/// </summary>
	List<GameObject> LightUpList = new List<GameObject>();
	
	//Sound Method
	AudioSource SetUpEngineAudioSource(AudioClip clip, float vol=0.5f) {
        AudioSource source = Camera.main.gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = 0;
        source.loop = false;
        source.Play();
        source.playOnAwake = false;
        source.minDistance = 5;
        source.dopplerLevel = 0; // This disables the doppler effect.
        return source;
    }
	
	void Start () {
		// The flare camera stays disabled until an opening transition completes.
		if(GameObject.Find("FlareCamera"))
		{
			flareshow = GameObject.Find("FlareCamera");
			flareshow.camera.enabled = false;
		}
		
		//Adding Audio Source
		TransitionSoundSource = SetUpEngineAudioSource(TransitionSound, 0.5f);
		
		//Making sure that light has been turned off
		LowerScreen.GetComponent<UITexture>().enabled = false;
		
		// Puts the upper panel at y = 0 so the screen starts covered, and makes 0 the closing
		// target.
		SetPositionAndSize();
		
		StartOpenBool = true;
		
		for(int i = 1; i <= 220; i++)
		{
			LightUpList.Add(GameObject.Find("Light_"+i));
		}
	}
	
	public void SetPositionAndSize()
	{
		UpperScreen.transform.localPosition = new Vector3(0,0,0);
		UpperScreen.GetComponent<UITexture>().height = 800;
		UpperScreenStoppingPosition = 0;
		LowerScreenStoppingPosition = -234;
	}
	
	/// <summary>
	/// 1 opens and 2 closes; any other value clears both flags, which halts a running transition.
	/// The starting alpha matches the direction, so the fade branch has room to move.
	/// </summary>
	public void OpenClose(int num)
	{
		// Making sure the original state are for all
		Closing = false;
		Opening = false;
		
		
		//To allow the sound to play
		PlayOneSound = true;
		
		LoadingPrecent = 0;
		
		// Hides every progress light so each transition starts with none lit.
		if(LightUpList.Count > 0)
		{
			for(int i = 0; i < LightUpList.Count; i++)
			{
				if(LightUpList[i] != null )
					LightUpList[i].GetComponent<UITexture>().enabled = false;
			}
		}
		
		UpperScreen.GetComponent<UITexture>().enabled = true;
		
		//Making sure of the position
		UpperScreen.transform.localPosition = new Vector3(0,0,-1);
		
		if(num == 1)//Open
		{
			UpperScreen.GetComponent<UITexture>().alpha = 1;
			
			Opening = true;
		}
		if(num == 2)//Close
		{
			UpperScreen.GetComponent<UITexture>().alpha = 0;
			
			Closing = true;
		}
	}
	
	
	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so StartOpenTimer counts real
	/// seconds.
	/// </summary>
	void FixedUpdate () {
		
		if(StartOpenBool)
		{
			StartOpenTimer += Time.deltaTime;
			
			if(StartOpenTimer > 2)
			{
				StartOpenBool = false;
				StartOpenTimer = 0;
				OpenClose(1);
			}
		}
		
		if(NoMovement == false)
		{
			if(Opening == true)
			{
				if(PlayOneSound == true)
				{
					PlayOneSound = false;
					TransitionSoundSource.volume = 0.5f;
					TransitionSoundSource.PlayOneShot(TransitionSound);
				}
				LowerScreen.GetComponent<UITexture>().enabled = true;
				UpperScreen.GetComponent<UITexture>().enabled = true;
				
				
				UpperScreen.transform.localPosition = new Vector3(0, UpperScreen.transform.localPosition.y  + Speed, -1);
				
				// The panel is clamped at 1100 and hidden, which ends the opening.
				if(UpperScreen.transform.localPosition.y > 1100)
				{
					UpperScreen.transform.localPosition = new Vector3(0,1100,-1);
					UpperScreen.GetComponent<UITexture>().enabled = false;
					//Setting Lights
					if(setlighton == false)
					{
						if(flareshow != null)
							flareshow.camera.enabled = true;										
						setlighton = true;
					}
						
					Opening = false;
				}
				
			}
			
			if(Closing == true)
			{
				LowerScreen.GetComponent<UITexture>().enabled = true;
				UpperScreen.GetComponent<UITexture>().enabled = true;			
				//Setting Lights
				if(setlightout == false)
				{
					if(flareshow != null)
						flareshow.camera.enabled = false;										
					setlightout = true;
				}	
				if(PlayOneSound == true)
				{
					PlayOneSound = false;
					TransitionSoundSource.volume = 0.5f;
					TransitionSoundSource.PlayOneShot(TransitionSound);
				}
				
				UpperScreen.transform.localPosition = new Vector3(0, UpperScreen.transform.localPosition.y  - Speed, -1);
			
				// Starting from 1100, step 69 reaches −4, which is below 0, so y snaps to 0 and
				// the scene load starts.
				if(UpperScreen.transform.localPosition.y < UpperScreenStoppingPosition)
				{
					UpperScreen.transform.localPosition = new Vector3(0,UpperScreenStoppingPosition,-1);
					Closing = false;
					
					LoadSceneFunction();	
				}
			}
			
		}
		else//No Movement
		{
			if(Opening == true)
			{
				// At 0.5 alpha per second, the fade from 1 to 0 takes about two seconds.
				UpperScreen.GetComponent<UITexture>().alpha -= 0.5f * Time.deltaTime;
				if(UpperScreen.GetComponent<UITexture>().alpha <= 0)
				{
					UpperScreen.transform.localPosition = new Vector3(0,1100,-1);
					UpperScreen.GetComponent<UITexture>().enabled = false;
					//Setting Lights
					if(setlighton == false)
					{
						if(flareshow != null)
							flareshow.camera.enabled = true;										
						setlighton = true;
					}
						
					Opening = false;
				}
				
			}
			if(Closing == true)
			{
				// Fading in also takes about two seconds before the next scene loads.
				UpperScreen.GetComponent<UITexture>().alpha += 0.5f * Time.deltaTime;
			
				if(UpperScreen.GetComponent<UITexture>().alpha >= 1)
				{
					Closing = false;
					LoadSceneFunction();	
				}
			}
		}
	}
		
	void LoadSceneFunction()
	{
		// GetInt returns 0 for a missing key; any value outside 1–6 loads nothing and leaves the
		// screen closed.
		if(PlayerPrefs.GetInt("LoadSceneNumber") == 1)
		{
			Application.LoadLevel("CustomizeMenu");
		}
		else if(PlayerPrefs.GetInt("LoadSceneNumber") == 2)
		{
			Application.LoadLevel("level_selection");
		}
		else if(PlayerPrefs.GetInt("LoadSceneNumber") == 3)
		{
			Application.LoadLevel("GameLevel");
		}
		else if(PlayerPrefs.GetInt("LoadSceneNumber") == 4)
		{
			Application.LoadLevel(PlayerPrefs.GetString("PreviousScene"));
		}
		else if(PlayerPrefs.GetInt("LoadSceneNumber") == 5)
		{
			Application.LoadLevel("menu");
		}
		else if(PlayerPrefs.GetInt("LoadSceneNumber") == 6)
		{
			Application.LoadLevel("Shop");
		}
	}
	
	IEnumerator LoadingLevel(string levelName)
	{
		// Unity holds progress at 0.9 while activation is disallowed, so adding 0.2 gives 110,
		// which passes 95 and lets the scene activate.
		AsyncOperation operation = Application.LoadLevelAsync (levelName);
		Debug.Log(LoadingPrecent);
        operation.allowSceneActivation = false;
 
        while (!operation.isDone)
        {
			yield return operation.isDone;
			LoadingPrecent = Mathf.CeilToInt((operation.progress + 0.2f) * 100f);
			
			if(LoadingPrecent > 95)
			{
                operation.allowSceneActivation = true;
			}
            
			// Two lights per percent: progress 0.3 gives about 50 percent and lights the first 100
			// entries.
			int LightsNumber = 2 * LoadingPrecent;
			
			
            for(int i = 0;i < LightsNumber;i++)
               LightUpList[i].GetComponent<UITexture>().enabled = true;
			
       }
    }
}
