/*
 * Shows and manages a building the player owns. OpenMenu pauses the game, finds the building named
 * after saves.CurrentBuildingID and calls SetupMenu. SetupMenu first has the building run
 * CheckProduction, then copies its type text, level, guard count and level, money output and three
 * prices into the labels. The buy and upgrade buttons forward straight to the matching
 * AreaBuildingScript methods.
 */
using UnityEngine;

// Token: 0x02000057 RID: 87
public class BuildingMenu : MonoBehaviour
{
	// Token: 0x0400052F RID: 1327
	public Save_score saves;

	// Token: 0x04000530 RID: 1328
	public AreaManager AM;

	// Token: 0x04000531 RID: 1329
	public UILabel TitleLabel;

	// Token: 0x04000532 RID: 1330
	public UILabel InfoLabel;

	// Token: 0x04000533 RID: 1331
	public UILabel GangsterAmmount;

	// Token: 0x04000534 RID: 1332
	public UILabel GangsterLevel;

	// Token: 0x04000535 RID: 1333
	public UILabel ProducingMoneyLabel;

	// Token: 0x04000536 RID: 1334
	public UILabel BuildingLevel;

	// Token: 0x04000537 RID: 1335
	public UILabel HireCost;

	// Token: 0x04000538 RID: 1336
	public UILabel UpgradeGunCost;

	// Token: 0x04000539 RID: 1337
	public UILabel UpgradeBuildingCost;

	// Token: 0x0400053A RID: 1338
	public UILabel BuildingGangsterAmmount;

	// Token: 0x0400053B RID: 1339
	private AreaBuildingScript TempBuilding;

	// Token: 0x0600037F RID: 895 RVA: 0x00021DC0 File Offset: 0x0001FFC0
	private void Start()
	{
		// The menu is hidden from the start; only OpenMenu shows it.
		base.gameObject.SetActive(false);
	}

	// Token: 0x06000380 RID: 896 RVA: 0x00021DD0 File Offset: 0x0001FFD0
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

	// Token: 0x06000381 RID: 897 RVA: 0x00022150 File Offset: 0x00020350
	public void UpgradeBuildingIG()
	{
		// These handlers only forward to the building; the labels change only when SetupMenu runs
		// again.
		this.TempBuilding.UpgradeBuildingIG();
	}

	// Token: 0x06000382 RID: 898 RVA: 0x0002215D File Offset: 0x0002035D
	public void UpgradeBuildingSS()
	{
		this.TempBuilding.UpgradeBuildingSS();
	}

	// Token: 0x06000383 RID: 899 RVA: 0x0002216A File Offset: 0x0002036A
	public void BuyGuard()
	{
		this.TempBuilding.BuyGuard();
	}

	// Token: 0x06000384 RID: 900 RVA: 0x00022177 File Offset: 0x00020377
	public void UpgradeGuardIG()
	{
		this.TempBuilding.UpgradeGuardsIG();
	}

	// Token: 0x06000385 RID: 901 RVA: 0x00022184 File Offset: 0x00020384
	public void UpgradeGuardSS()
	{
		this.TempBuilding.UpgradeGuardsSS();
	}

	// Token: 0x06000386 RID: 902 RVA: 0x00022191 File Offset: 0x00020391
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

	// Token: 0x06000387 RID: 903 RVA: 0x000221CD File Offset: 0x000203CD
	public void CloseMenu()
	{
		// Clears the pause and PopOpen set by OpenMenu before hiding the menu.
		this.saves.Pause = false;
		PlayerPrefs.SetInt("PopOpen", 0);
		base.gameObject.SetActive(false);
	}
}
