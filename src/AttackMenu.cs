/*
 * Offers an attack on the building chosen by saves.CurrentBuildingID. OpenMenu pauses the game and
 * titles the menu by building type. Attack shows a wait screen for five seconds and then calls the
 * building's PlayerAttack. The AttackPending flag keeps a second Attack, or a Retreat, from getting
 * in while that wait runs.
 */
using System.Collections;
using UnityEngine;

public class AttackMenu : MonoBehaviour
{
	public Save_score saves;

	public AreaManager AM;

	public UILabel TitleLabel;

	public UILabel InfoLabel;

	public UILabel GangsterAmmount;

	public UILabel GangsterLevel;

	public UILabel ProducingMoneyLabel;

	public GameObject WaitAMomentMenu;

	private AreaBuildingScript TempBuilding;

	private bool AttackPending;

	private void Start()
	{
		// The menu is hidden from the start; only OpenMenu shows it.
		base.gameObject.SetActive(false);
	}

	public void SetupMenu()
	{
		// Only the title depends on BuildingType; values outside 1 to 10 keep the previous title.
		if (this.TempBuilding.BuildingType == 1)
		{
			this.TitleLabel.text = "Resident";
		}
		if (this.TempBuilding.BuildingType == 2)
		{
			this.TitleLabel.text = "Restaurant";
		}
		if (this.TempBuilding.BuildingType == 3)
		{
			this.TitleLabel.text = "Casino";
		}
		if (this.TempBuilding.BuildingType == 4)
		{
			this.TitleLabel.text = "Hotel";
		}
		if (this.TempBuilding.BuildingType == 5)
		{
			this.TitleLabel.text = "Garage";
		}
		if (this.TempBuilding.BuildingType == 6)
		{
			this.TitleLabel.text = "Brewery";
		}
		if (this.TempBuilding.BuildingType == 7)
		{
			this.TitleLabel.text = "Grosery Store";
		}
		if (this.TempBuilding.BuildingType == 8)
		{
			this.TitleLabel.text = "Gun Shop";
		}
		if (this.TempBuilding.BuildingType == 9)
		{
			this.TitleLabel.text = "Bank";
		}
		if (this.TempBuilding.BuildingType == 10)
		{
			this.TitleLabel.text = "Pharmacy";
		}
	}

	public void Attack()
	{
		// AttackPending stays set for the whole five-second wait, so repeated taps start only one
		// AttackTimer.
		if (!this.AttackPending)
		{
			// With no attack squad members, the player is told to hire gangsters and nothing else
			// happens.
			if (this.saves.AttackSquadMembers > 0)
			{
				this.AttackPending = true;
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().POPSoundSource.PlayOneShot(GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().SearchSound);
				this.WaitAMomentMenu.SetActive(true);
				base.StartCoroutine(this.AttackTimer());
			}
			else
			{
				Debug.Log("You dant have any gangsters");
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You need more gangsters! Now press the gangster button on top to hire some gangsters!", string.Empty);
			}
		}
	}

	public void Retreat()
	{
		// Retreat does nothing during the wait. Closing deactivates this GameObject, and Unity
		// stops the coroutines of a deactivated object, so AttackTimer would then never reach
		// PlayerAttack.
		if (!this.AttackPending)
		{
			this.CloseMenu();
		}
	}

	public void OpenMenu()
	{
		this.saves.Pause = true;
		PlayerPrefs.SetInt("PopOpen", 1);
		base.gameObject.SetActive(true);
		// The building must be named "Building_ID_" plus saves.CurrentBuildingID, or GetComponent
		// is called on null.
		this.TempBuilding = GameObject.Find("Building_ID_" + this.saves.CurrentBuildingID).GetComponent<AreaBuildingScript>();
		this.SetupMenu();
	}

	public void CloseMenu()
	{
		this.saves.Pause = false;
		PlayerPrefs.SetInt("PopOpen", 0);
		base.gameObject.SetActive(false);
	}

	private IEnumerator AttackTimer()
	{
		// WaitForSeconds counts scaled game time. Only after it ends is the wait screen hidden and
		// AttackPending cleared, and then PlayerAttack runs.
		yield return new WaitForSeconds(5f);
		this.WaitAMomentMenu.SetActive(false);
		this.AttackPending = false;
		this.TempBuilding.PlayerAttack();
	}
}
