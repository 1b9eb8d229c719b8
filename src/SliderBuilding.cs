/*
 * Fills one row of the building list, using the building whose index comes from the trailing
 * digits of this object's name. The row's data is read from the AreaManager on the "Car" object. A
 * click closes the slider menu and opens the building menu for that building.
 */
using UnityEngine;

public class SliderBuilding : MonoBehaviour {
	
	//REFRENCES
	public Save_score saves;
	private AreaManager AM;
	private HUD_CameraScript HC;
	private int ID_int;
	//LABELS
	public UILabel ID;
	public UILabel TitleLabel;
	public UILabel BuildingLevel;
	public UILabel ProducingMoneyLabel;
	public UILabel BuildingGangsterAmmount;
	public UILabel BuildingGangsterLevel;
	public UILabel BuildingsOwned;
	
	
	// Use this for initialization
	void Start () {
	  AM = GameObject.Find("Car").GetComponent<AreaManager>();
		HC = GameObject.Find("UI Root").GetComponent<HUD_CameraScript>();
		// Tries the last three, then two, then one characters of the name as the index. For
		// "Building12", "g12" fails and "12" parses. If none of them parse, ID_int ends up 0.
		if(gameObject.name.Length < 3 || !int.TryParse(gameObject.name.Substring(gameObject.name.Length - 3, 3), out ID_int))
		{
			if(gameObject.name.Length < 2 || !int.TryParse(gameObject.name.Substring(gameObject.name.Length - 2, 2), out ID_int))
				int.TryParse(gameObject.name.Substring(gameObject.name.Length - 1, 1), out ID_int);
		}
		// The displayed number is one-based, so index 12 shows 13.
		ID.text = (ID_int + 1).ToString();
		CheckName();
		BuildingLevel.text = "" + AM.Family_1_Buildings[ID_int].BuildingLevel + "/5";
		ProducingMoneyLabel.text = "" + AM.Family_1_Buildings[ID_int].ProducingMoney;
		BuildingGangsterAmmount.text = "" + AM.Family_1_Buildings[ID_int].Guards + "/5";
		BuildingGangsterLevel.text = "" + AM.Family_1_Buildings[ID_int].GuardsLevel + "/5";
	// Reads public fields by name from the AreaManager; building type 3, for example, reads
	// OwnedBuildingType_3 and TotalBuildingType_3. The casts require both fields to hold ints.
	BuildingsOwned.text = "" + ((int)AM.GetType().GetField ("OwnedBuildingType_" + AM.Family_1_Buildings[ID_int].BuildingType).GetValue (AM)) + "/" + ((int)AM.GetType().GetField ("TotalBuildingType_" + AM.Family_1_Buildings[ID_int].BuildingType).GetValue (AM));

	}
	
	/// <summary>
	/// Types 1 to 10 map to titles; any other type leaves TitleLabel as it was.
	/// </summary>
	public void CheckName()
	{
		if(AM.Family_1_Buildings[ID_int].BuildingType == 1)
		{TitleLabel.text = "Resident";}	
		if(AM.Family_1_Buildings[ID_int].BuildingType == 2)
		{TitleLabel.text = "Restaurant";}				
		if(AM.Family_1_Buildings[ID_int].BuildingType == 3)
		{TitleLabel.text = "Casino";}	
		if(AM.Family_1_Buildings[ID_int].BuildingType == 4)
		{TitleLabel.text = "Hotel";}		
		if(AM.Family_1_Buildings[ID_int].BuildingType == 5)
		{TitleLabel.text = "Garage";}	
		if(AM.Family_1_Buildings[ID_int].BuildingType == 6)
		{TitleLabel.text = "Brewery";}			
		if(AM.Family_1_Buildings[ID_int].BuildingType == 7)
		{TitleLabel.text = "Grosery Store";}		
		if(AM.Family_1_Buildings[ID_int].BuildingType == 8)
		{TitleLabel.text = "Gun Shop";}		
		if(AM.Family_1_Buildings[ID_int].BuildingType == 9)
		{TitleLabel.text = "Bank";}		
		if(AM.Family_1_Buildings[ID_int].BuildingType == 10)
		{TitleLabel.text = "Pharmacy";}				
		
	}

	
	public void OnClick()
	{
		Debug.Log(gameObject.name);
		HC.BuildingSliderMenu.GetComponent<OpenBuildingSlider>().CloseMenu();
		OpenMenu();
	}
	
	public void OpenMenu()
	{
		// The id is stored first so it is already set when BuildingMenu.OpenMenu runs.
		saves.CurrentBuildingID = AM.Family_1_Buildings[ID_int].Building_ID;
		GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuildingMenu.GetComponent<BuildingMenu>().OpenMenu();
	}
	
}
