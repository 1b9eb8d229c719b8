/*
 * Shows and manages a building the player owns. OpenMenu pauses the game, finds the building named
 * after saves.CurrentBuildingID and calls SetupMenu. SetupMenu first has the building run
 * CheckProduction, then copies its type text, level, guard count and level, money output and three
 * prices into the labels. The buy and upgrade buttons forward straight to the matching
 * AreaBuildingScript methods.
 */
using UnityEngine;

public class BuildingMenu : MonoBehaviour
{
	public Save_score saves;

	public AreaManager AM;

	public UILabel TitleLabel;

	public UILabel InfoLabel;

	public UILabel GangsterAmmount;

	public UILabel GangsterLevel;

	public UILabel ProducingMoneyLabel;

	public UILabel BuildingLevel;

	public UILabel HireCost;

	public UILabel UpgradeGunCost;

	public UILabel UpgradeBuildingCost;

	public UILabel BuildingGangsterAmmount;

	private AreaBuildingScript TempBuilding;

	private void Start()
	{
		// The menu is hidden from the start; only OpenMenu shows it.
		base.gameObject.SetActive(false);
	}

	public void SetupMenu()
	{
		// CheckProduction runs before any building field is read, so whatever it changes is what
		// the labels show.
		this.TempBuilding.CheckProduction();
		// Types 3 and 8 get their own info text, the other types from 1 to 10 share the ordinary
		// text, and any other value leaves both labels as they were.
		if (this.TempBuilding.BuildingType == 1)
		{
			this.TitleLabel.text = "Resident";
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		if (this.TempBuilding.BuildingType == 2)
		{
			this.TitleLabel.text = "Restaurant";
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		if (this.TempBuilding.BuildingType == 3)
		{
			this.TitleLabel.text = "Casino";
			this.InfoLabel.text = "This is a casino.\nEach day you will get an additional spin! ";
		}
		if (this.TempBuilding.BuildingType == 4)
		{
			this.TitleLabel.text = "Hotel";
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		if (this.TempBuilding.BuildingType == 5)
		{
			this.TitleLabel.text = "Garage";
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		if (this.TempBuilding.BuildingType == 6)
		{
			this.TitleLabel.text = "Brewery";
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		if (this.TempBuilding.BuildingType == 7)
		{
			this.TitleLabel.text = "Grosery Store";
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		if (this.TempBuilding.BuildingType == 8)
		{
			this.TitleLabel.text = "Gun Shop";
			this.InfoLabel.text = "This is a gun shop.\nWith this building you are able\nto upgrade your gangsters.";
		}
		if (this.TempBuilding.BuildingType == 9)
		{
			this.TitleLabel.text = "Bank";
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		if (this.TempBuilding.BuildingType == 10)
		{
			this.TitleLabel.text = "Pharmacy";
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		// Level is shown out of 3 and guards out of 5, so level 2 reads "2/3" and 4 guards read
		// "4/5"; these are label text only, and no limit is checked here.
		this.BuildingLevel.text = this.TempBuilding.BuildingLevel + "/3";
		this.GangsterAmmount.text = string.Empty + this.TempBuilding.Guards;
		this.GangsterLevel.text = string.Empty + this.TempBuilding.GuardsLevel;
		this.ProducingMoneyLabel.text = string.Empty + this.TempBuilding.ProducingMoney;
		this.BuildingGangsterAmmount.text = string.Empty + this.TempBuilding.Guards + "/5";
		// Prices get a dollar sign and are printed as stored; for example, a GuardCost of 500
		// shows "$500".
		this.HireCost.text = "$" + this.TempBuilding.GuardCost;
		this.UpgradeGunCost.text = "$" + this.TempBuilding.GuardUpgradeCost;
		this.UpgradeBuildingCost.text = "$" + this.TempBuilding.UpgradeCost;
	}

	public void UpgradeBuildingIG()
	{
		// These handlers only forward to the building; the labels change only when SetupMenu runs
		// again.
		this.TempBuilding.UpgradeBuildingIG();
	}

	public void UpgradeBuildingSS()
	{
		this.TempBuilding.UpgradeBuildingSS();
	}

	public void BuyGuard()
	{
		this.TempBuilding.BuyGuard();
	}

	public void UpgradeGuardIG()
	{
		this.TempBuilding.UpgradeGuardsIG();
	}

	public void UpgradeGuardSS()
	{
		this.TempBuilding.UpgradeGuardsSS();
	}

	public void OpenMenu()
	{
		this.saves.Pause = true;
		PlayerPrefs.SetInt("PopOpen", 1);
		base.gameObject.SetActive(true);
		// TempBuilding is fetched again on every open, so the menu always shows the building
		// currently held in CurrentBuildingID; an object with that name must exist.
		this.TempBuilding = GameObject.Find("Building_ID_" + this.saves.CurrentBuildingID).GetComponent<AreaBuildingScript>();
		this.SetupMenu();
	}

	public void CloseMenu()
	{
		// Clears the pause and PopOpen set by OpenMenu before hiding the menu.
		this.saves.Pause = false;
		PlayerPrefs.SetInt("PopOpen", 0);
		base.gameObject.SetActive(false);
	}
}
