/*
 * Drives one vehicle and stores its customization. On each physics step it reads throttle and
 * steering from the HUD object and passes them to the attached CarController. It also switches the
 * brake and reverse flare objects, and freezes the rigidbody while paused or while the PopOpen
 * preference is 1. The selected paint, decal, wheel, wheel colour, glass and neon numbers, plus
 * one Bought flag per option, are saved to and loaded from PlayerPrefs under keys built from
 * CarID. Start derives CarType and CarID from the object's name, then calls LoadCar before
 * SetCarCustomization so that the materials show the saved choices.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Guarantees a CarController on the same object, which Awake caches and FixedUpdate drives.
/// </summary>
[RequireComponent (typeof(CarController))]
public class CarUserControl : MonoBehaviour {

	public bool CarLocked;
	public int CarPrice;
	/// <summary>
	/// FixedUpdate only drives the car when this is true and the loaded scene is not CustomizeMenu.
	/// </summary>
	public bool CarActive;
	/// <summary>
	/// When true, DeactivateWheels and SetCarCustomization return without doing anything.
	/// </summary>
	public bool ManualCustomized;
		
	/// <summary>
	/// Negated for CarType 3 before it reaches car.Move.
	/// </summary>
	[HideInInspector] public float h;	// Store Steering Position
	/// <summary>
	/// A negative value while not reversing sets Braking, which lights the flares.
	/// </summary>
	[HideInInspector] public float v;	// Store Throttle Position
	[HideInInspector] public bool IsFreeRideCar;
		
	private CarController car; // the car controller we want to use

//-------------	
//NEW CONTROLS (12/29/13)
	[HideInInspector] public bool Braking;
	/// <summary>
	/// The four wheel holders are filled by FindWheels and read back by name through reflection in
	/// DeactivateWheels, so they must stay public and keep the Wheel_1 to Wheel_4 names.
	/// </summary>
	[HideInInspector] public GameObject Wheel_1;
	[HideInInspector] public GameObject Wheel_2;
	[HideInInspector] public GameObject Wheel_3;
	[HideInInspector] public GameObject Wheel_4;
	/// <summary>
	/// Assigned only when the CustomizeMenu scene is loaded.
	/// </summary>
	[HideInInspector] private GameObject Icon_Unlock;
	/// <summary>
	/// Found by the name "UI Root" in Start. FixedUpdate reads its HUD_CameraScript on every driven
	/// step, so it must exist whenever the car is active outside the menu.
	/// </summary>
	private GameObject HUD;
	/// <summary>
	/// Looked up by name in Start.
	/// </summary>
	private GameObject SteerW;
	
	/// <summary>
	/// Filled by FindDecals with 13 slots, indexed by the last two digits of each texture name.
	/// </summary>
	public Texture2D[] TempCarDecals;
	
	// License Plate "TXT" Object
	private GameObject LicensePlateFront;
	private GameObject LicensePlateBack;	
	
	
//NEW CONTROLS (12/29/13)
//-------------

	public int CarID;
	/// <summary>
	/// Its Pause, level_comp and level_failed flags decide whether input is applied, and its
	/// LicensePlate text is written onto both plates.
	/// </summary>
	public Save_score saves;
	public RotatableGuiItem Steer;
	public Material BrakeShader;
	public GameObject Body;
	public GameObject Door1;
	public GameObject Door2;
	public GameObject LenseFlare_1;
	public GameObject LenseFlare_2;
	/// <summary>
	/// Assigned to the _DecalMap slot of every body material this class loads, right after that
	/// slot is cleared.
	/// </summary>
	public Texture2D APzero;
	public GameObject TempLight;
	/// <summary>
	/// Read from the Car_&lt;CarID&gt;_FirstSave preference in Start.
	/// </summary>
	public bool FirstSave;

	/// <summary>
	/// Each option category keeps one flag per option, numbered from 1: paint 10, decals 13, wheels
	/// 14, wheel colour 10, glass 10, neon 10. These counts match the loops in SaveCar and the
	/// assignments in LoadCar. The number 1 flags are declared further down.
	/// </summary>
	public bool Bought_Paint_2;
	[HideInInspector] public bool Bought_Paint_3;
	[HideInInspector] public bool Bought_Paint_4;
	[HideInInspector] public bool Bought_Paint_5;
	[HideInInspector] public bool Bought_Paint_6;
	[HideInInspector] public bool Bought_Paint_7;
	[HideInInspector] public bool Bought_Paint_8;
	[HideInInspector] public bool Bought_Paint_9;
	[HideInInspector] public bool Bought_Paint_10;

	public bool Bought_Decals_2;
	[HideInInspector] public bool Bought_Decals_3;
	[HideInInspector] public bool Bought_Decals_4;
	[HideInInspector] public bool Bought_Decals_5;
	[HideInInspector] public bool Bought_Decals_6;
	[HideInInspector] public bool Bought_Decals_7;
	[HideInInspector] public bool Bought_Decals_8;
	[HideInInspector] public bool Bought_Decals_9;
	[HideInInspector] public bool Bought_Decals_10;
	[HideInInspector] public bool Bought_Decals_11;
	[HideInInspector] public bool Bought_Decals_12;
	[HideInInspector] public bool Bought_Decals_13;

	[HideInInspector] public bool Bought_Wheels_2;
	[HideInInspector] public bool Bought_Wheels_3;
	[HideInInspector] public bool Bought_Wheels_4;
	[HideInInspector] public bool Bought_Wheels_5;
	[HideInInspector] public bool Bought_Wheels_6;
	[HideInInspector] public bool Bought_Wheels_7;
	[HideInInspector] public bool Bought_Wheels_8;
	[HideInInspector] public bool Bought_Wheels_9;
	[HideInInspector] public bool Bought_Wheels_10;
	[HideInInspector] public bool Bought_Wheels_11;
	[HideInInspector] public bool Bought_Wheels_12;
	[HideInInspector] public bool Bought_Wheels_13;
	[HideInInspector] public bool Bought_Wheels_14;

	[HideInInspector] public bool Bought_WheelsColor_2;
	[HideInInspector] public bool Bought_WheelsColor_3;
	[HideInInspector] public bool Bought_WheelsColor_4;
	[HideInInspector] public bool Bought_WheelsColor_5;
	[HideInInspector] public bool Bought_WheelsColor_6;
	[HideInInspector] public bool Bought_WheelsColor_7;
	[HideInInspector] public bool Bought_WheelsColor_8;
	[HideInInspector] public bool Bought_WheelsColor_9;
	[HideInInspector] public bool Bought_WheelsColor_10;

	public bool Bought_Glass_2;
	[HideInInspector] public bool Bought_Glass_3;
	[HideInInspector] public bool Bought_Glass_4;
	[HideInInspector] public bool Bought_Glass_5;
	[HideInInspector] public bool Bought_Glass_6;
	[HideInInspector] public bool Bought_Glass_7;
	[HideInInspector] public bool Bought_Glass_8;
	[HideInInspector] public bool Bought_Glass_9;
	[HideInInspector] public bool Bought_Glass_10;

	[HideInInspector] public bool Bought_Neon_2;
	[HideInInspector] public bool Bought_Neon_3;
	[HideInInspector] public bool Bought_Neon_4;
	[HideInInspector] public bool Bought_Neon_5;
	[HideInInspector] public bool Bought_Neon_6;
	[HideInInspector] public bool Bought_Neon_7;
	[HideInInspector] public bool Bought_Neon_8;
	[HideInInspector] public bool Bought_Neon_9;
	[HideInInspector] public bool Bought_Neon_10;

	/// <summary>
	/// When true, Start skips the first-save, loading and customization steps.
	/// </summary>
	[HideInInspector] public bool NoStartFunction;

	/// <summary>
	/// Runs before Start, so car is already set for Start and FixedUpdate.
	/// </summary>
	void Awake()
	{
		// get the car controller
		car = GetComponent<CarController>();
	}
	
	void Start(){
		
		// Sets CarType first, because SetCarCustomization, called later in Start, branches on it.
		CheckCarType();
		
		if(Application.loadedLevelName == "CustomizeMenu")
		{	Icon_Unlock = GameObject.Find("UnlockBG");	}
		
		//Turn LenseFlares off on start
		LenseFlare_1.SetActive(false);
		LenseFlare_2.SetActive(false);
		
		HUD = GameObject.Find("UI Root");
		SteerW = GameObject.Find("SteeringWheel");
				
		// Trucks and forklifts skip ID parsing, saving and loading entirely. The object name needs
		// at least five characters for these Substring calls.
		if(gameObject.name.Substring(0,5) != "Truck" && gameObject.name.Substring(0,5) != "ForkL"){
		
			// Two digits are tried first. For example, "Car_12" gives CarID 12. "Car_3" has length
			// 5, so it falls through and uses "3". "Car_3x" fails to parse "3x" and then parses
			// "3".
			if (gameObject.name.Length > 5 && int.TryParse(gameObject.name.Substring(4,2), out CarID)){
				CarID = CarID;
			}
			else if (int.TryParse(gameObject.name.Substring(4,1), out CarID)){
				CarID = CarID;
			}
			else if (gameObject.name.Substring(0,5) != "Truck"){
				CarID = int.Parse(gameObject.name.Substring(4,1));
			}

		// Garage cars and objects marked NoStartFunction keep their default selections.
		if(!NoStartFunction && !IsGarageCar){
							
			// The flag counts as set only when the stored value is exactly 1. In that case the key
			// is reset to 0 and the current defaults (every Selected value 1, number 1 options
			// bought) are saved once. Without this, LoadCar would read missing keys as 0, giving
			// selection 0 and no bought options.
			FirstSave = PlayerPrefs.GetInt("Car_" + CarID + "_FirstSave") == 1 ?  true : false;

			if(FirstSave)
			{
				FirstSave = false;
				Debug.Log("First Save Car: " + CarID);
				PlayerPrefs.SetInt("Car_" + CarID + "_FirstSave", 0);
				SaveCar();
			}
						
		// Loading must come before SetCarCustomization, which builds resource paths from the
		// loaded Selected values.
		LoadCar();
		SetCarCustomization();
		}//NoStart Function
		}//Truck_Name
	}
	
	/// <summary>
	/// Maps the name prefix to a type: "Car" gives 1, "Truck" gives 2, "ForkL" gives 3. Any other
	/// name leaves CarType at its current value, which defaults to 1.
	/// </summary>
	void CheckCarType(){
		if(gameObject.name.Substring(0,3) == "Car")
		{	CarType = 1;	}
		else if(gameObject.name.Substring(0,5) == "Truck")
		{	CarType = 2;    }	
		else if(gameObject.name.Substring(0,5) == "ForkL")
		{	CarType = 3;    }	
	}


	/// <summary>
	/// Counts unpaused physics steps. It reaches 21, resets to 0, and reloads popOpen, so the
	/// preference is read once every 21 unpaused steps.
	/// </summary>
	int frameskip;
	/// <summary>
	/// A cached copy of the PopOpen preference. It can lag the stored value by up to 20 unpaused
	/// steps.
	/// </summary>
	int popOpen;
	
	bool ForkLift_Up;
	bool ForkLift_Down;

	/// <summary>
	/// When true, Start skips loading and applying the saved customization.
	/// </summary>
	[HideInInspector] public bool IsGarageCar;
	private Texture2D[] LoadedDecals;
	/// <summary>
	/// 1 is a car, 2 a truck and 3 a forklift, as set by CheckCarType. Material swapping only
	/// happens for 1, and steering is negated for 3.
	/// </summary>
	public int CarType = 1;
	public bool CanEnter = true;
	/// <summary>
	/// Indexes into the Body renderer's material array for the paint slot and the glass slot.
	/// </summary>
	public int BodyShaderNum = 1;
	public int GlassShaderNum = 1;
	public bool LightsOn = true;

	/// <summary>
	/// Option numbers starting at 1. Each one is appended to a resource path, so a SelectedPaint of
	/// 4 loads Materials/Body_4.
	/// </summary>
	public int SelectedPaint = 1;
	public int SelectedDecals = 1;
	public int SelectedWheels = 1;
	public int SelectedWheelsColor = 1;
	public int SelectedGlass = 1;
	public int SelectedNeon = 1;

	/// <summary>
	/// BackToOriginal copies these back into the Selected values.
	/// </summary>
	[HideInInspector] public int OriginalSelectedPaint = 1;
	[HideInInspector] public int OriginalSelectedDecals = 1;
	[HideInInspector] public int OriginalSelectedWheels = 1;
	[HideInInspector] public int OriginalSelectedWheelsColor = 1;
	[HideInInspector] public int OriginalSelectedGlass = 1;
	[HideInInspector] public int OriginalSelectedNeon = 1;

	/// <summary>
	/// Option 1 of each category starts as bought, but LoadCar replaces these with the stored
	/// values.
	/// </summary>
	[HideInInspector] public bool Bought_Paint_1 = true;
	[HideInInspector] public bool Bought_Decals_1 = true;
	[HideInInspector] public bool Bought_Wheels_1 = true;
	[HideInInspector] public bool Bought_WheelsColor_1 = true;
	[HideInInspector] public bool Bought_Glass_1 = true;
	[HideInInspector] public bool Bought_Neon_1 = true;
	

	/// <summary>
	/// Input and physics work only happens outside the customize menu and only for the active car.
	/// popOpen is refreshed only while unpaused.
	/// </summary>
	void FixedUpdate() {
		//Done because an issue was being repoted randomly about the Garage Car turning after pausing,
		//which could be fixed several ways, however it was not possible to determine all the causes.
		if(!saves.Pause){
			frameskip += 1;
				if(frameskip > 20)
				{	frameskip = 0;
					popOpen = PlayerPrefs.GetInt("PopOpen");
				}			
		}
			
		//Must be in world and car must be active
		if(Application.loadedLevelName != "CustomizeMenu" && CarActive )
		{
			// While the popup preference is 1, the wheels are processed with zero input and the
			// body is frozen in place.
			if(popOpen == 1){
				
				car.ProcessWheels(0);
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;

			}else if(!saves.Pause){
				
				// Unfreezing runs on every unpaused step, which undoes any freeze left over from a
				// pause or popup.
				if(rigidbody != null){rigidbody.constraints = RigidbodyConstraints.None;}	
				
				// Brake/Reverse LenseFlare Code
				if(!car.GoReverse){
					if(Braking){
						LenseFlare_1.SetActive (true);
						LenseFlare_2.SetActive (true);
					}else{
						LenseFlare_1.SetActive (false);
						LenseFlare_2.SetActive (false);
					}
				}else{
						LenseFlare_1.SetActive (true);
						LenseFlare_2.SetActive (true);						
				}
				
				// After the level is complete or failed, h and v keep their last values, but
				// car.Move is no longer called.
				if(!saves.level_comp && !saves.level_failed){
					//NEW CONTROLS (12/29/13)
					v = HUD.GetComponent<HUD_CameraScript>().CarThrottle;
					h = HUD.GetComponent<HUD_CameraScript>().wheelAngleScaledToOne;	
					// Forklift steering is negated, so a wheel value of 0.5 becomes -0.5.
					if(CarType == 3)
					{	h *= -1;	}
					//NEW CONTROLS (12/29/13)
						
						if(!car.GoReverse){
							if(v < 0){	Braking = true;	}else{	Braking = false;	}
						}						
					
					// pass the input to the car!
					car.Move (h, v);
				}			
			}else if(rigidbody != null){
				//Just incase the game pauses while the player is braking
				car.ProcessWheels(0);
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			}
		}
	}
	
	// Back To Original Car Save
	public void BackToOriginal(){
		// Restores all six selections and reapplies the materials. It does not save them.
		SelectedPaint = OriginalSelectedPaint;
		SelectedDecals = OriginalSelectedDecals;
		SelectedWheels = OriginalSelectedWheels;
		SelectedWheelsColor = OriginalSelectedWheelsColor;
		SelectedGlass = OriginalSelectedGlass;
		SelectedNeon = OriginalSelectedNeon;
		
		SetCarCustomization();
	}

	/// <summary>
	/// Loads every texture under Resources/Decals/Car_&lt;TCarID&gt;. Each name must end in two
	/// digits from 00 to 12 to fit the 13-slot array; for example, a name ending "_07" goes into
	/// slot 7. The folder must hold at least one texture, because slot 0 is first filled from
	/// LoadedDecals[0]. That texture is replaced if one of the names ends in 00.
	/// </summary>
	public void FindDecals(int TCarID){

		Debug.Log("DECAL ID FOR SEARCHING: " + TCarID);
		LoadedDecals = Resources.LoadAll<Texture2D>("Decals/Car_" + TCarID);
		TempCarDecals = new Texture2D[13];
		TempCarDecals[0] = LoadedDecals[0];
		for(int i = 0; i < LoadedDecals.Length; i++){
			TempCarDecals[int.Parse(LoadedDecals[i].name.Substring(LoadedDecals[i].name.Length - 2))] = LoadedDecals[i];
		}
	}
	
	/// <summary>
	/// One array per wheel position, holding up to 14 wheel variants. DeactivateWheels fills these.
	/// </summary>
	private GameObject[] WheelList1 = new GameObject[14];
	private GameObject[] WheelList2 = new GameObject[14];
	private GameObject[] WheelList3 = new GameObject[14];
	private GameObject[] WheelList4 = new GameObject[14];

	/// <summary>
	/// Only for CarType 1. Must run before DeactivateWheels, which reads Wheel_1 to Wheel_4 through
	/// reflection.
	/// </summary>
	public void FindWheels(){
		if(CarType == 1){
			Wheel_1 = transform.FindChild("Wheel_1").gameObject;
			Wheel_2 = transform.FindChild("Wheel_2").gameObject;
			Wheel_3 = transform.FindChild("Wheel_3").gameObject;
			Wheel_4 = transform.FindChild("Wheel_4").gameObject;
		}
	}
	
	/// <summary>
	/// For each of the four wheel holders, it finds children named "Wheel_1" up to
	/// "Wheel_&lt;childCount-1&gt;", records each in the matching list at index i-1, and hides it.
	/// With 15 children, variants 1 to 14 fill indexes 0 to 13. Every child found this way is
	/// deactivated.
	/// </summary>
	public void DeactivateWheels(){
		if(!ManualCustomized){


		if(CarType == 1){
			
		for(int j = 1; j <= 4; j++){
		
		// GetField by name finds only public fields, so the Wheel_N fields must stay public.
		GameObject TempObj = (GameObject)this.GetType().GetField("Wheel_" + j).GetValue(this);
		
			for(int i = 1; i <= TempObj.transform.childCount-1; i++){
				if(j == 1){
					WheelList1[i-1] = TempObj.transform.FindChild("Wheel_" + i).gameObject;
				}
				if(j == 2){
					WheelList2[i-1] = TempObj.transform.FindChild("Wheel_" + i).gameObject;
				}
				if(j == 3){
					WheelList3[i-1] = TempObj.transform.FindChild("Wheel_" + i).gameObject;	
				}
				if(j == 4){
					WheelList4[i-1] = TempObj.transform.FindChild("Wheel_" + i).gameObject;
				}
					TempObj.transform.FindChild("Wheel_" + i).gameObject.SetActive(false);
			}
		}
		}//CarType = 1
		}//Manual Customize
	}//DeactivateWheels
	
	public void SetCarCustomization(){

		if(!ManualCustomized){
		
		// Each plate object must have a child called TXT with a TextMesh component.
		LicensePlateFront = transform.FindChild("LicensePlateFront").transform.FindChild("TXT").gameObject;
		LicensePlateBack = transform.FindChild("LicensePlateBack").transform.FindChild("TXT").gameObject;

		LicensePlateFront.GetComponent<TextMesh>().text = saves.LicensePlate;
		LicensePlateBack.GetComponent<TextMesh>().text = saves.LicensePlate;


		// Renderer.materials returns an array of instance copies. Changes only take effect when
		// the array is assigned back further down.
		Material[] BodyMaterials = Body.GetComponent<MeshRenderer>().materials;
		Material[] DoorMaterials = Door1.GetComponent<MeshRenderer>().materials;
		Material[] DoorMaterials2 = Door2.GetComponent<MeshRenderer>().materials;

		if(CarType == 1){
		// Paint and glass materials are loaded by option number into the slots given by
		// BodyShaderNum and GlassShaderNum.
		BodyMaterials[BodyShaderNum] = Resources.Load("Materials/Body_" + SelectedPaint) as Material;
		BodyMaterials[GlassShaderNum] = Resources.Load("Materials/Glass_" + SelectedGlass) as Material;
		
		// The decal texture is cleared and then set to APzero, so every paint change shows APzero
		// rather than a chosen decal.
		BodyMaterials[BodyShaderNum].SetTexture("_DecalMap", null);
		BodyMaterials[BodyShaderNum].SetTexture("_DecalMap", APzero);
		
			// Door glass sits in a slot that depends on the car. CarID 3 uses slot 2, CarID 4 uses
			// slot 1, and the others use GlassShaderNum.
			if(CarID == 3){
				DoorMaterials[BodyShaderNum] = Resources.Load("Materials/Body_" + SelectedPaint) as Material;
				DoorMaterials[2] = Resources.Load("Materials/Glass_" + SelectedGlass) as Material;
				DoorMaterials[BodyShaderNum].SetTexture("_DecalMap", null);
				DoorMaterials[BodyShaderNum].SetTexture("_DecalMap", APzero);
				
				DoorMaterials2[BodyShaderNum] = Resources.Load("Materials/Body_" + SelectedPaint) as Material;
				DoorMaterials2[2] = Resources.Load("Materials/Glass_" + SelectedGlass) as Material;
				DoorMaterials2[BodyShaderNum].SetTexture("_DecalMap", null);
				DoorMaterials2[BodyShaderNum].SetTexture("_DecalMap", APzero);
			}
			else if(CarID == 4)
			{
				DoorMaterials[BodyShaderNum] = Resources.Load("Materials/Body_" + SelectedPaint) as Material;
				DoorMaterials[1] = Resources.Load("Materials/Glass_" + SelectedGlass) as Material;
				DoorMaterials[BodyShaderNum].SetTexture("_DecalMap", null);
				DoorMaterials[BodyShaderNum].SetTexture("_DecalMap", APzero);
				
				DoorMaterials2[BodyShaderNum] = Resources.Load("Materials/Body_" + SelectedPaint) as Material;
				DoorMaterials2[1] = Resources.Load("Materials/Glass_" + SelectedGlass) as Material;
				DoorMaterials2[BodyShaderNum].SetTexture("_DecalMap", null);
				DoorMaterials2[BodyShaderNum].SetTexture("_DecalMap", APzero);
			}
			else
			{
				DoorMaterials[BodyShaderNum] = Resources.Load("Materials/Body_" + SelectedPaint) as Material;
				DoorMaterials[GlassShaderNum] = Resources.Load("Materials/Glass_" + SelectedGlass) as Material;
				DoorMaterials[BodyShaderNum].SetTexture("_DecalMap", null);
				DoorMaterials[BodyShaderNum].SetTexture("_DecalMap", APzero);
				
				DoorMaterials2[BodyShaderNum] = Resources.Load("Materials/Body_" + SelectedPaint) as Material;
				DoorMaterials2[GlassShaderNum] = Resources.Load("Materials/Glass_" + SelectedGlass) as Material;
				DoorMaterials2[BodyShaderNum].SetTexture("_DecalMap", null);
				DoorMaterials2[BodyShaderNum].SetTexture("_DecalMap", APzero);
			}


		// Each reflection is regenerated before the new material array is assigned to that part.
		Body.GetComponent<RenderCubemapReflection>().Regenerate();
		Body.GetComponent<MeshRenderer>().materials = BodyMaterials;
		
		Door1.GetComponent<RenderCubemapReflection>().Regenerate();
		Door1.GetComponent<MeshRenderer>().materials = DoorMaterials;
		
		Door2.GetComponent<RenderCubemapReflection>().Regenerate();
		Door2.GetComponent<MeshRenderer>().materials = DoorMaterials2;
		}//CarType = 1;
		
		// Forklifts only regenerate the body reflection here. Their materials are not changed, and
		// trucks do nothing in this block.
		if(CarType != 2){
			Body.GetComponent<RenderCubemapReflection>().Regenerate();
			// A second regenerate runs when the paint material has no main texture.
			if(BodyMaterials[BodyShaderNum].mainTexture == null)
			{	Body.GetComponent<RenderCubemapReflection>().Regenerate();	}
		}
		}//ManuallyCustomized
	}
	
	
	/// <summary>
	/// Writes the six selections and every Bought flag under keys that join CarID to the name with
	/// no separator. For example, CarID 5 with paint 3 stores "Car_5SelectedPaint" = 3 and
	/// "Car_5Bought_Paint_3" = 1 or 0.
	/// </summary>
	public void SaveCar(){
			
		int i =0;

		PlayerPrefs.SetInt("Car_" + CarID + "SelectedPaint", SelectedPaint);
		PlayerPrefs.SetInt("Car_" + CarID + "SelectedDecals", SelectedDecals);
		PlayerPrefs.SetInt("Car_" + CarID + "SelectedWheels", SelectedWheels);
		PlayerPrefs.SetInt("Car_" + CarID + "SelectedWheelsColor", SelectedWheelsColor);
		PlayerPrefs.SetInt("Car_" + CarID + "SelectedGlass", SelectedGlass);
		PlayerPrefs.SetInt("Car_" + CarID + "SelectedNeon", SelectedNeon);
		
		CustomizeMenu CustomizePTR = null;
		if(GameObject.Find("CustomizeMenuScript") != null){
		CustomizePTR = GameObject.Find("CustomizeMenuScript").GetComponent<CustomizeMenu>();
		}

		// Flags are read by reflection on "Bought_<Category>_<n>". The loop bounds must match the
		// declared fields, or GetField returns null.
		for(i=1; i <= 10; i++)
		{
			PlayerPrefs.SetInt("Car_" + CarID + "Bought_Paint_" + i,  (bool)this.GetType().GetField("Bought_Paint_" + i).GetValue(this) ? 1 : 0 );
		}
		for(i=1; i <= 13; i++)
		{
			PlayerPrefs.SetInt("Car_" + CarID + "Bought_Decals_" + i,  (bool)this.GetType().GetField("Bought_Decals_" + i).GetValue(this) ? 1 : 0 );
		}
		for(i=1; i <= 14; i++)
		{
			PlayerPrefs.SetInt("Car_" + CarID + "Bought_Wheels_" + i,  (bool)this.GetType().GetField("Bought_Wheels_" + i).GetValue(this) ? 1 : 0 );
		}
		for(i=1; i <= 10; i++)
		{
			PlayerPrefs.SetInt("Car_" + CarID + "Bought_WheelsColor_" + i,  (bool)this.GetType().GetField("Bought_WheelsColor_" + i).GetValue(this) ? 1 : 0 );
		}
	
		for(i=1; i <= 10; i++)
		{
			PlayerPrefs.SetInt("Car_" + CarID + "Bought_Glass_" + i,  (bool)this.GetType().GetField("Bought_Glass_" + i).GetValue(this) ? 1 : 0 );
		}
		
		for(i=1; i <= 10; i++)
		{
			PlayerPrefs.SetInt("Car_" + CarID + "Bought_Neon_" + i,  (bool)this.GetType().GetField("Bought_Neon_" + i).GetValue(this) ? 1 : 0 );
		}
	}
	
	/// <summary>
	/// Keys that were never written read as 0, which gives selection 0 and a false flag. Start's
	/// first-save step avoids this for new cars. A flag is true only when the stored value is
	/// exactly 1.
	/// </summary>
	public void LoadCar(){
		
		SelectedPaint = PlayerPrefs.GetInt("Car_" + CarID + "SelectedPaint");
		SelectedDecals = PlayerPrefs.GetInt("Car_" + CarID + "SelectedDecals");
		SelectedWheels = PlayerPrefs.GetInt("Car_" + CarID + "SelectedWheels");
		SelectedWheelsColor = PlayerPrefs.GetInt("Car_" + CarID + "SelectedWheelsColor");
		SelectedGlass = PlayerPrefs.GetInt("Car_" + CarID + "SelectedGlass");
		SelectedNeon = PlayerPrefs.GetInt("Car_" + CarID + "SelectedNeon");

		Bought_Paint_1 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Paint_1") == 1 ? true : false;
		Bought_Paint_2 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Paint_2") == 1 ? true : false;
		Bought_Paint_3 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Paint_3") == 1 ? true : false;
		Bought_Paint_4 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Paint_4") == 1 ? true : false;
		Bought_Paint_5 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Paint_5") == 1 ? true : false;
		Bought_Paint_6 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Paint_6") == 1 ? true : false;
		Bought_Paint_7 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Paint_7") == 1 ? true : false;
		Bought_Paint_8 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Paint_8") == 1 ? true : false;
		Bought_Paint_9 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Paint_9") == 1 ? true : false;
		Bought_Paint_10 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Paint_10") == 1 ? true : false;

		Bought_Decals_1 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Decals_1") == 1 ? true : false;
		Bought_Decals_2 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Decals_2") == 1 ? true : false;
		Bought_Decals_3 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Decals_3") == 1 ? true : false;
		Bought_Decals_4  = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Decals_4") == 1 ? true : false;
		Bought_Decals_5 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Decals_5") == 1 ? true : false;
		Bought_Decals_6 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Decals_6") == 1 ? true : false;
		Bought_Decals_7 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Decals_7") == 1 ? true : false;
		Bought_Decals_8 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Decals_8") == 1 ? true : false;
		Bought_Decals_9 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Decals_9") == 1 ? true : false;
		Bought_Decals_10 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Decals_10") == 1 ? true : false;
		Bought_Decals_11 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Decals_11") == 1 ? true : false;
		Bought_Decals_12 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Decals_12") == 1 ? true : false;
		Bought_Decals_13 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Decals_13") == 1 ? true : false;

		Bought_Wheels_1 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Wheels_1") == 1 ? true : false;
		Bought_Wheels_2 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Wheels_2") == 1 ? true : false;
		Bought_Wheels_3 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Wheels_3") == 1 ? true : false;
		Bought_Wheels_4 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Wheels_4") == 1 ? true : false;
		Bought_Wheels_5 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Wheels_5") == 1 ? true : false;
		Bought_Wheels_6 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Wheels_6") == 1 ? true : false;
		Bought_Wheels_7 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Wheels_7") == 1 ? true : false;
		Bought_Wheels_8 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Wheels_8") == 1 ? true : false;
		Bought_Wheels_9 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Wheels_9") == 1 ? true : false;
		Bought_Wheels_10 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Wheels_10") == 1 ? true : false;
		Bought_Wheels_11 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Wheels_11") == 1 ? true : false;
		Bought_Wheels_12 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Wheels_12") == 1 ? true : false;
		Bought_Wheels_13 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Wheels_13") == 1 ? true : false;
		Bought_Wheels_14 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Wheels_14") == 1 ? true : false;
				
		Bought_WheelsColor_1 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_WheelsColor_1") == 1 ? true : false;
		Bought_WheelsColor_2 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_WheelsColor_2") == 1 ? true : false;
		Bought_WheelsColor_3 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_WheelsColor_3") == 1 ? true : false;
		Bought_WheelsColor_4 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_WheelsColor_4") == 1 ? true : false;
		Bought_WheelsColor_5 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_WheelsColor_5") == 1 ? true : false;
		Bought_WheelsColor_6 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_WheelsColor_6") == 1 ? true : false;
		Bought_WheelsColor_7 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_WheelsColor_7") == 1 ? true : false;
		Bought_WheelsColor_8 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_WheelsColor_8") == 1 ? true : false;
		Bought_WheelsColor_9 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_WheelsColor_9") == 1 ? true : false;
		Bought_WheelsColor_10 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_WheelsColor_10") == 1 ? true : false;

		Bought_Glass_1 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Glass_1") == 1 ? true : false;
		Bought_Glass_2 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Glass_2") == 1 ? true : false;
		Bought_Glass_3 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Glass_3") == 1 ? true : false;
		Bought_Glass_4 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Glass_4") == 1 ? true : false;
		Bought_Glass_5 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Glass_5") == 1 ? true : false;
		Bought_Glass_6 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Glass_6") == 1 ? true : false;
		Bought_Glass_7 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Glass_7") == 1 ? true : false;
		Bought_Glass_8 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Glass_8") == 1 ? true : false;
		Bought_Glass_9 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Glass_9") == 1 ? true : false;
		Bought_Glass_10 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Glass_10") == 1 ? true : false;

		Bought_Neon_1 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Neon_1") == 1 ? true : false;
		Bought_Neon_2 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Neon_2") == 1 ? true : false;
		Bought_Neon_3 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Neon_3") == 1 ? true : false;
		Bought_Neon_4 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Neon_4") == 1 ? true : false;
		Bought_Neon_5 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Neon_5") == 1 ? true : false;
		Bought_Neon_6 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Neon_6") == 1 ? true : false;
		Bought_Neon_7 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Neon_7") == 1 ? true : false;
		Bought_Neon_8 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Neon_8") == 1 ? true : false;
		Bought_Neon_9 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Neon_9") == 1 ? true : false;
		Bought_Neon_10 = PlayerPrefs.GetInt("Car_" + CarID + "Bought_Neon_10") == 1 ? true : false;		
	}
	
	/// <summary>
	/// Accepts the type strings "Paint", "Glass", "Decal", "Wheel", "WheelsColor" and "Neon". An
	/// unknown type, or an ID outside the category's range, changes nothing. SaveCar and LoadCar
	/// still run.
	/// </summary>
	public void UnlockItem(string Type, int ID){
		if(Type == "Paint"){
			if(ID == 1){	Bought_Paint_1 = true;	}
			if(ID == 2){	Bought_Paint_2 = true;	}
			if(ID == 3){	Bought_Paint_3 = true;	}
			if(ID == 4){	Bought_Paint_4 = true;	}
			if(ID == 5){	Bought_Paint_5 = true;	}
			if(ID == 6){	Bought_Paint_6 = true;	}
			if(ID == 7){	Bought_Paint_7 = true;	}
			if(ID == 8){	Bought_Paint_8 = true;	}
			if(ID == 9){	Bought_Paint_9 = true;	}
			if(ID == 10){	Bought_Paint_10 = true;	}
		}
		if(Type == "Glass"){
			if(ID == 1){	Bought_Glass_1 = true;	}
			if(ID == 2){	Bought_Glass_2 = true;	}
			if(ID == 3){	Bought_Glass_3 = true;	}
			if(ID == 4){	Bought_Glass_4 = true;	}
			if(ID == 5){	Bought_Glass_5 = true;	}
			if(ID == 6){	Bought_Glass_6 = true;	}
			if(ID == 7){	Bought_Glass_7 = true;	}
			if(ID == 8){	Bought_Glass_8 = true;	}
			if(ID == 9){	Bought_Glass_9 = true;	}
			if(ID == 10){	Bought_Glass_10 = true;	}
		}
		if(Type == "Decal"){
			if(ID == 1){	Bought_Decals_1 = true;	}
			if(ID == 2){	Bought_Decals_2 = true;	}
			if(ID == 3){	Bought_Decals_3 = true;	}
			if(ID == 4){	Bought_Decals_4 = true;	}
			if(ID == 5){	Bought_Decals_5 = true;	}
			if(ID == 6){	Bought_Decals_6 = true;	}
			if(ID == 7){	Bought_Decals_7 = true;	}
			if(ID == 8){	Bought_Decals_8 = true;	}
			if(ID == 9){	Bought_Decals_9 = true;	}
			if(ID == 10){	Bought_Decals_10 = true;}
			if(ID == 11){	Bought_Decals_11 = true;}
			if(ID == 12){	Bought_Decals_12 = true;}
			if(ID == 13){	Bought_Decals_13 = true;}
		}
		if(Type == "Wheel"){
			if(ID == 1){	Bought_Wheels_1 = true;	}
			if(ID == 2){	Bought_Wheels_2 = true;	}
			if(ID == 3){	Bought_Wheels_3 = true;	}
			if(ID == 4){	Bought_Wheels_4 = true;	}
			if(ID == 5){	Bought_Wheels_5 = true;	}
			if(ID == 6){	Bought_Wheels_6 = true;	}
			if(ID == 7){	Bought_Wheels_7 = true;	}
			if(ID == 8){	Bought_Wheels_8 = true;	}
			if(ID == 9){	Bought_Wheels_9 = true;	}
			if(ID == 10){	Bought_Wheels_10 = true;}
			if(ID == 11){	Bought_Wheels_11 = true;}
			if(ID == 12){	Bought_Wheels_12 = true;}
			if(ID == 13){	Bought_Wheels_13 = true;}
			if(ID == 14){	Bought_Wheels_14 = true;}
		}
		if(Type == "WheelsColor"){
			if(ID == 1){	Bought_WheelsColor_1 = true;	}
			if(ID == 2){	Bought_WheelsColor_2 = true;	}
			if(ID == 3){	Bought_WheelsColor_3 = true;	}
			if(ID == 4){	Bought_WheelsColor_4 = true;	}
			if(ID == 5){	Bought_WheelsColor_5 = true;	}
			if(ID == 6){	Bought_WheelsColor_6 = true;	}
			if(ID == 7){	Bought_WheelsColor_7 = true;	}
			if(ID == 8){	Bought_WheelsColor_8 = true;	}
			if(ID == 9){	Bought_WheelsColor_9 = true;	}
			if(ID == 10){	Bought_WheelsColor_10 = true;	}
		}
		if(Type == "Neon"){
			if(ID == 1){	Bought_Neon_1 = true;	}
			if(ID == 2){	Bought_Neon_2 = true;	}
			if(ID == 3){	Bought_Neon_3 = true;	}
			if(ID == 4){	Bought_Neon_4 = true;	}
			if(ID == 5){	Bought_Neon_5 = true;	}
			if(ID == 6){	Bought_Neon_6 = true;	}
			if(ID == 7){	Bought_Neon_7 = true;	}
			if(ID == 8){	Bought_Neon_8 = true;	}
			if(ID == 9){	Bought_Neon_9 = true;	}
			if(ID == 10){	Bought_Neon_10 = true;	}
		}
		// Saving and then reloading persists the new flag together with the current selections.
		SaveCar();
		LoadCar();
	}

	/// <summary>
	/// Runs as a coroutine, so the changes show up over the next few frames.
	/// </summary>
	public void RandomizeCar(){
			
			StartCoroutine(IERandomizeCar());
	}
	
	/// <summary>
	/// Splits the work across frames with yield return null. It picks random options and applies
	/// them to the body and both doors. Nothing is written to PlayerPrefs, and CarType is not
	/// checked.
	/// </summary>
	IEnumerator IERandomizeCar(){

		Material[] mats = Body.GetComponent<MeshRenderer>().materials;
		Material[] mats2 = Door1.GetComponent<MeshRenderer>().materials;
		Material[] mats3 = Door2.GetComponent<MeshRenderer>().materials;


		// Uses the same two-step name parsing as Start.
		if (gameObject.name.Length > 5 && int.TryParse(gameObject.name.Substring(4,2), out CarID)){
			CarID = CarID;
		}
		else if (int.TryParse(gameObject.name.Substring(4,1), out CarID)){
			CarID = CarID;
		}
		yield return null;


		// The integer Random.Range excludes its upper bound. Range(1,11) gives 1 to 10, and
		// Range(1,14) gives wheels 1 to 13, so wheel 14 is never picked. Decals are always set to
		// 1.
		SelectedPaint = UnityEngine.Random.Range(1,11);
		SelectedDecals = 1;
		SelectedWheels = UnityEngine.Random.Range(1,14);
		SelectedWheelsColor = UnityEngine.Random.Range(1,11);
		SelectedGlass = UnityEngine.Random.Range(1,11);
		SelectedNeon = UnityEngine.Random.Range(1,11);
		
		yield return null;

		mats[BodyShaderNum] = Resources.Load("Materials/Body_" + SelectedPaint) as Material;	
		mats[GlassShaderNum] = Resources.Load("Materials/Glass_" + SelectedGlass) as Material;
		
		mats[BodyShaderNum].SetTexture("_DecalMap", null);
		mats[BodyShaderNum].SetTexture("_DecalMap", APzero);
		
			// Uses the same door glass slot rule as SetCarCustomization: slot 2 for CarID 3 and
			// slot 1 for CarID 4.
			if(CarID == 3 || CarID == 4){
				mats2[BodyShaderNum] = Resources.Load("Materials/Body_" + SelectedPaint) as Material;
				mats2[CarID == 3 ? 2 : 1] = Resources.Load("Materials/Glass_" + SelectedGlass) as Material;
				mats2[BodyShaderNum].SetTexture("_DecalMap", null);
				mats2[BodyShaderNum].SetTexture("_DecalMap", APzero);
				
				mats3[BodyShaderNum] = Resources.Load("Materials/Body_" + SelectedPaint) as Material;
				mats3[CarID == 3 ? 2 : 1] = Resources.Load("Materials/Glass_" + SelectedGlass) as Material;
				mats3[BodyShaderNum].SetTexture("_DecalMap", null);
				mats3[BodyShaderNum].SetTexture("_DecalMap", APzero);
			}else{
				mats2[BodyShaderNum] = Resources.Load("Materials/Body_" + SelectedPaint) as Material;
				mats2[GlassShaderNum] = Resources.Load("Materials/Glass_" + SelectedGlass) as Material;
				mats2[BodyShaderNum].SetTexture("_DecalMap", null);
				mats2[BodyShaderNum].SetTexture("_DecalMap", APzero);
				
				mats3[BodyShaderNum] = Resources.Load("Materials/Body_" + SelectedPaint) as Material;
				mats3[GlassShaderNum] = Resources.Load("Materials/Glass_" + SelectedGlass) as Material;
				mats3[BodyShaderNum].SetTexture("_DecalMap", null);
				mats3[BodyShaderNum].SetTexture("_DecalMap", APzero);
			}

		// Regenerates each part's reflection before assigning its new materials, in the same order
		// as SetCarCustomization.
		Body.GetComponent<RenderCubemapReflection>().Regenerate();
		Body.GetComponent<MeshRenderer>().materials = mats;
		
		Door1.GetComponent<RenderCubemapReflection>().Regenerate();
		Door1.GetComponent<MeshRenderer>().materials = mats2;
		
		Door2.GetComponent<RenderCubemapReflection>().Regenerate();
		Door2.GetComponent<MeshRenderer>().materials = mats3;
		
		yield return null;
		// Releases the array loaded by FindDecals once the random look has been applied.
		LoadedDecals = null;
	}
	
	public void LightSwitch(){
		
	}
}
