/*
 * Shows the result of an attack on the building that saves.CurrentBuildingID points to. OpenMenu
 * pauses the game, sets PopOpen to 1 in PlayerPrefs, finds the building by name and fills the
 * labels. OpenBuildingMenu closes this menu and hands over to the building menu after a win, or to
 * the attack menu after a loss.
 */
using UnityEngine;

public class AttackCompletedMenu : MonoBehaviour
{
	public Save_score saves;

	public AreaManager AM;

	public UILabel TitleLabel;

	public UILabel InfoLabel;

	public UILabel GangstersLost;

	public UILabel gangstersKilled;

	private AreaBuildingScript TempBuilding;

	private bool AttackWon;

	private void Start()
	{
		// The menu is hidden from the start; only OpenMenu shows it.
		base.gameObject.SetActive(false);
	}

	public void SetupMenu(int GangstersKilled, int GangstersLostt)
	{
		// SetupMenu reads TempBuilding and AttackWon, so OpenMenu must set both before calling it.
		this.GangstersLost.text = string.Empty + GangstersLostt;
		this.gangstersKilled.text = string.Empty + GangstersKilled;
		if (this.AttackWon)
		{
			this.TitleLabel.text = "You won!";
		}
		else
		{
			this.TitleLabel.text = "You lost!";
		}
		// Types 3 and 8 get their own text, the other types from 1 to 10 share the ordinary text,
		// and any other value leaves whatever InfoLabel showed before.
		if (this.TempBuilding.BuildingType == 1)
		{
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		if (this.TempBuilding.BuildingType == 2)
		{
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		if (this.TempBuilding.BuildingType == 3)
		{
			this.InfoLabel.text = "This is a casino.\nEach day you will get an additional spin! ";
		}
		if (this.TempBuilding.BuildingType == 4)
		{
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		if (this.TempBuilding.BuildingType == 5)
		{
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		if (this.TempBuilding.BuildingType == 6)
		{
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		if (this.TempBuilding.BuildingType == 7)
		{
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		if (this.TempBuilding.BuildingType == 8)
		{
			this.InfoLabel.text = "This is a gun shop.\nWith this building you are able\nto upgrade your gangsters.";
		}
		if (this.TempBuilding.BuildingType == 9)
		{
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		if (this.TempBuilding.BuildingType == 10)
		{
			this.InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
	}

	public void Retreat()
	{
		this.CloseMenu();
	}

	public void OpenMenu(int GangstersKilled, int GangstersLost, bool won)
	{
		this.saves.Pause = true;
		PlayerPrefs.SetInt("PopOpen", 1);
		base.gameObject.SetActive(true);
		// The building object must be named "Building_ID_" plus the current ID, for example
		// Building_ID_7; if no such object exists, Find returns null and GetComponent throws.
		this.TempBuilding = GameObject.Find("Building_ID_" + this.saves.CurrentBuildingID).GetComponent<AreaBuildingScript>();
		this.AttackWon = won;
		// won is stored before SetupMenu runs because the title reads AttackWon.
		this.SetupMenu(GangstersKilled, GangstersLost);
	}

	public void CloseMenu()
	{
		this.saves.Pause = false;
		PlayerPrefs.SetInt("PopOpen", 0);
		base.gameObject.SetActive(false);
	}

	public void OpenBuildingMenu()
	{
		// CloseMenu runs first and clears Pause and PopOpen; the menu opened next sets them again
		// itself.
		this.CloseMenu();
		if (this.AttackWon)
		{
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuildingMenu.GetComponent<BuildingMenu>().OpenMenu();
		}
		else
		{
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().AttackMenu.GetComponent<AttackMenu>().OpenMenu();
		}
	}
}
