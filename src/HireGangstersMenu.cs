/*
 * Runs a popup menu for hiring squad members and raising squad level, with the shared Save_score
 * object holding money, member count and level. OpenMenu pauses the game through saves.Pause and
 * PlayerPrefs "PopOpen", shows the object, picks level images by reflection and refreshes the
 * labels; CloseMenu clears both pause flags. The HG buttons forward to HireGangster while their
 * flag is false, and that method charges GangsterPrice while the squad has fewer than five
 * members. The upgrade buttons check for a building through AM and then either charge a
 * level-based cost and call UpgradeGangsters, or request a rewarded video.
 */
using UnityEngine;

public class HireGangstersMenu : MonoBehaviour {

	public Save_score saves;
	public AreaManager AM;

	public int GangsterPrice = 1000;

	public int GangsterUpgrade_1 = 1000;
	public int GangsterUpgrade_2 = 5000;
	public int GangsterUpgrade_3 = 10000;

	public UILabel GangsterAmmount;
	public UILabel GangsterLevel;

	public UILabel HireCost;
	public UILabel UpgradeCost;

	bool G_1_H = false;
	bool G_2_H = false;
	bool G_3_H = false;
	bool G_4_H = false;
	bool G_5_H = false;
	bool G_6_H = false;
	bool G_7_H = false;
	bool G_8_H = false;
	bool G_9_H = false;
	bool G_10_H = false;

	public UITexture GangsterUpgradeIG;
	public UITexture GangsterUpgradeSS;
	
	public Texture2D GangsterLevel_1IG;
	public Texture2D GangsterLevel_2IG;
	public Texture2D GangsterLevel_3IG;
	public Texture2D GangsterLevel_4IG;
	public Texture2D GangsterLevel_5IG;

	public Texture2D GangsterLevel_1SS;
	public Texture2D GangsterLevel_2SS;
	public Texture2D GangsterLevel_3SS;
	public Texture2D GangsterLevel_4SS;
	public Texture2D GangsterLevel_5SS;

	// Use this for initialization
	void Awake () {
		// Starts hidden; OpenMenu is what activates it.
		gameObject.SetActive(false);
		Debug.Log("START Hire Gangster Menu");
	}

	//Gangsters Start Price
	// Price 1.000
	public void OpenMenu()
	{
		Debug.Log("Open Hire Gangster Menu");
		G_1_H = false;
		G_2_H = false;
		G_3_H = false;
		G_4_H = false;
		G_5_H = false;
		G_6_H = false;
		G_7_H = false;
		G_8_H = false;
		G_9_H = false;
		G_10_H = false;
		saves.Pause = true;
		PlayerPrefs.SetInt ("PopOpen", 1);
		transform.gameObject.SetActive (true);
		// The field name is built from the level, e.g. level 2 gives "GangsterLevel_2IG"; only
		// levels 1–5 have matching fields.
		GangsterUpgradeIG.mainTexture = (Texture2D)GetType().GetField("GangsterLevel_"+saves.AttackSquadLevel+"IG").GetValue(this);
		GangsterUpgradeSS.mainTexture = (Texture2D)GetType().GetField("GangsterLevel_"+saves.AttackSquadLevel+"SS").GetValue(this);
		GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().UpdateGangsterAmmountLabel();

		UpgradeLabels();
	}

	public void CloseMenu()
	{
		saves.Pause = false;
		PlayerPrefs.SetInt ("PopOpen", 0);
		gameObject.SetActive (false);
	}

	public void HG1()
	{
		if(G_1_H == false){
		HireGangster();
		}
	}

	public void HG2()
	{
		if(G_2_H == false){
		HireGangster();
		}
	}

	public void HG3()
	{
		if(G_3_H == false){
		HireGangster();
		}
	}

	public void HG4()
	{
		if(G_4_H == false){
		HireGangster();
		}
	}

	public void HG5()
	{
		if(G_5_H == false){
		HireGangster();
		}
	}

	public void HG6()
	{
		if(G_6_H == false){
		HireGangster();
		}
	}

	public void HG7()
	{
		if(G_7_H == false){
		HireGangster();
		}
	}

	public void HG8()
	{
		if(G_8_H == false){
		HireGangster();
		}
	}

	public void HG9()
	{
		if(G_9_H == false){
		HireGangster();
		}
	}

	public void HG10()
	{
		if(G_10_H == false){
		HireGangster();
		}
	}


	public void HireGangster()
	{
		// Hiring needs both a free slot (below 5) and enough money. When the squad is full and
		// money suffices, nothing happens. The popup fires only on low funds, e.g. members 5 and
		// money 500 still shows it.
		if(saves.AttackSquadMembers < 5 && saves.Money >= GangsterPrice)
		{
			// Money is charged before the count rises, and both are persisted before the HUD and
			// menu labels are refreshed.
			saves.DecreaseMoney(GangsterPrice);
			saves.AttackSquadMembers++;
			saves.save_on_android();
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().UpdateGangsterAmmountLabel();
			UpgradeLabels();
			GameObject.Find ("MoneyLabel").GetComponent<UILabel>().text = TurnIntToString(saves.Money);
		}
		else if (saves.Money < GangsterPrice){
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You do not have enough money!","GoToShop");
		}
	
	}
	public void UpgradeGangsters()
	{
		// Does no cost or cap check itself; each caller must charge first.
		saves.AttackSquadLevel++;
		saves.save_on_android();
		GangsterUpgradeIG.mainTexture = (Texture2D)GetType().GetField("GangsterLevel_"+saves.AttackSquadLevel+"IG").GetValue(this);
		GangsterUpgradeSS.mainTexture = (Texture2D)GetType().GetField("GangsterLevel_"+saves.AttackSquadLevel+"SS").GetValue(this);
		GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().UpdateGangsterAmmountLabel();
		UpgradeLabels();
		GameObject.Find ("MoneyLabel").GetComponent<UILabel>().text = TurnIntToString(saves.Money);
	}

	void UpgradeLabels(){
		// Count is shown out of 5 and level out of 4; for a level outside 1–4 UpgradeCost keeps
		// its previous text.
		GangsterAmmount.text = saves.AttackSquadMembers+"/5";
		GangsterLevel.text = saves.AttackSquadLevel+"/4";

		HireCost.text = "$"+GangsterPrice;
		if(saves.AttackSquadLevel == 1){
			UpgradeCost.text = "$"+GangsterUpgrade_1;
		}
		if(saves.AttackSquadLevel == 2){
			UpgradeCost.text = "$"+GangsterUpgrade_2;
		}
		if(saves.AttackSquadLevel == 3){
			UpgradeCost.text = "$"+GangsterUpgrade_3;
		}
		if(saves.AttackSquadLevel == 4){
			UpgradeCost.text = "Max";
		}
	}

	public void UpgradeGangsters_1IG()
	{
		// The whole upgrade is gated on AM.CheckForBuildingType(1, 8); a false result only shows
		// the gun shop popup.
		if(AM.CheckForBuildingType(1, 8) == true){

			// Costs by level: 1 uses GangsterUpgrade_1 (default 1000), 2 uses 5000, 3 uses 10000
			// and also needs the building Building_ID_{CheckedBuilingID} at level 2 or more. At
			// level 4, or with too little money, no branch runs and nothing is shown.
			if(saves.AttackSquadLevel == 1 && saves.Money >= GangsterUpgrade_1){

				saves.DecreaseMoney(GangsterUpgrade_1);
				UpgradeGangsters();
			}
			else if(saves.AttackSquadLevel == 2 && saves.Money >= GangsterUpgrade_2)
			{
				saves.DecreaseMoney(GangsterUpgrade_2);
				UpgradeGangsters();
			}
			else if(saves.AttackSquadLevel == 3 && saves.Money >= GangsterUpgrade_3)
			{
				if(GameObject.Find("Building_ID_"+saves.CheckedBuilingID).GetComponent<AreaBuildingScript>().BuildingLevel >= 2){
					saves.DecreaseMoney(GangsterUpgrade_3);
						UpgradeGangsters();
				}
				else
					{
					GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You need to upgrade your gun shop! Go to the nearest gun indicator and upgrade it.","");
					}
				
			}
		}
		else
		GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You need a gunshop to upgrade your gangsters! Go to the nearest gun indicator to capture it.","");

	}
	public void UpgradeGangsters_1SS()
	{
		if(AM.CheckForBuildingType(1, 8) == true){
			if(saves.AttackSquadLevel == 1){
				// This path charges no money and does not change the level here; it stores 4 under
				// "SupersonicReward" before the video is shown.
				PlayerPrefs.SetInt("SupersonicReward", 4);
				Supersonic.showRewardedVideo();
			}
			else if(saves.AttackSquadLevel == 2)
			{
				PlayerPrefs.SetInt("SupersonicReward", 4);
				Supersonic.showRewardedVideo();
			}
			else if(saves.AttackSquadLevel == 3)
			{
				if(GameObject.Find("Building_ID_"+saves.CheckedBuilingID).GetComponent<AreaBuildingScript>().BuildingLevel >= 2){
				
					PlayerPrefs.SetInt("SupersonicReward", 4);
					Supersonic.showRewardedVideo();
				}
				else
				{
					GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You need to upgrade your gun shop! Go to the nearest gun indicator and upgrade it.","");
				}
				
			}
		}
		else
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You need a gunshop to upgrade your gangsters! Go to the nearest gun indicator to capture it.","");

	}
	/// <summary>
	/// Adds dots as thousands separators for 4 to 9 digits, e.g. 1234567 becomes "1.234567" then
	/// "1.234.567"; other lengths return unchanged.
	/// </summary>
	private string TurnIntToString(int Number){
		string Text = Number.ToString();
		if(Text.Length == 4){
			Text = Text.Insert(1,".");
		}
		else if (Text.Length == 5){
			Text = Text.Insert(2,".");
		}
		else if (Text.Length == 6){
			Text = Text.Insert(3,".");
		}
		else if (Text.Length == 7){
			Text = Text.Insert(1,".");
			Text = Text.Insert(5,".");
		}
		else if (Text.Length == 8){
			Text = Text.Insert(2,".");
			Text = Text.Insert(6,".");
		}
		else if (Text.Length == 9){
			Text = Text.Insert(3,".");
			Text = Text.Insert(7,".");
		}
		return Text;
	}

}
