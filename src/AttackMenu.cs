/*
 * Offers an attack on the building chosen by saves.CurrentBuildingID. OpenMenu pauses the game and
 * titles the menu by building type. Attack shows a wait screen for five seconds and then calls the
 * building's PlayerAttack. The bl flag keeps a second Attack, or a Retreat, from getting in while
 * that wait runs.
 */
using System.Collections;
using UnityEngine;

// Token: 0x02000023 RID: 35
public class AttackMenu : MonoBehaviour
{
	// Token: 0x0400023A RID: 570
	public Save_score saves;

	// Token: 0x0400023B RID: 571
	public AreaManager AM;

	// Token: 0x0400023C RID: 572
	public UILabel TitleLabel;

	// Token: 0x0400023D RID: 573
	public UILabel InfoLabel;

	// Token: 0x0400023E RID: 574
	public UILabel GangsterAmmount;

	// Token: 0x0400023F RID: 575
	public UILabel GangsterLevel;

	// Token: 0x04000240 RID: 576
	public UILabel ProducingMoneyLabel;

	// Token: 0x04000241 RID: 577
	public GameObject WaitAMomentMenu;

	// Token: 0x04000242 RID: 578
	private AreaBuildingScript TempBuilding;

	// Token: 0x04000243 RID: 579
	private bool bl;

	// Token: 0x060000F3 RID: 243 RVA: 0x00008F28 File Offset: 0x00007128
	private void Start()
	{
		// The menu is hidden from the start; only OpenMenu shows it.
		base.gameObject.SetActive(false);
	}

	// Token: 0x060000F4 RID: 244 RVA: 0x00008F38 File Offset: 0x00007138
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

	// Token: 0x060000F5 RID: 245 RVA: 0x0000906F File Offset: 0x0000726F
	public void Attack()
	{
		// bl stays set for the whole five-second wait, so repeated taps start only one
		// AttackTimer.
		if (!this.bl)
		{
			// With no attack squad members, the player is told to hire gangsters and nothing else
			// happens.
			if (this.saves.AttackSquadMembers > 0)
			{
				this.bl = true;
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

	// Token: 0x060000F6 RID: 246 RVA: 0x0000910A File Offset: 0x0000730A
	public void Retreat()
	{
		// Retreat does nothing during the wait. Closing deactivates this GameObject, and Unity
		// stops the coroutines of a deactivated object, so AttackTimer would then never reach
		// PlayerAttack.
		if (!this.bl)
		{
			this.CloseMenu();
		}
	}

	// Token: 0x060000F7 RID: 247 RVA: 0x00009120 File Offset: 0x00007320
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

	// Token: 0x060000F8 RID: 248 RVA: 0x00009181 File Offset: 0x00007381
	public void CloseMenu()
	{
		this.saves.Pause = false;
		PlayerPrefs.SetInt("PopOpen", 0);
		base.gameObject.SetActive(false);
	}

	// Token: 0x060000F9 RID: 249 RVA: 0x000091AC File Offset: 0x000073AC
	private IEnumerator AttackTimer()
	{
		// WaitForSeconds counts scaled game time. Only after it ends is the wait screen hidden and
		// bl cleared, and then PlayerAttack runs.
		yield return new WaitForSeconds(5f);
		this.WaitAMomentMenu.SetActive(false);
		this.bl = false;
		this.TempBuilding.PlayerAttack();
		yield break;
	}
}
