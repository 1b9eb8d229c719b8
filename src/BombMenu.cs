/*
 * Spends money to put another family out of action, with one button each for the families keyed
 * FD2, FD3 and FD4 in PlayerPrefs. IsBomb picks the option: a bomb costs 1000 and adds 1 to that
 * family's counter, while an assassin costs 2000 and adds 3. A family whose counter is above 0
 * cannot be hit again, and the player is only shown the remaining count. IsBomb must be set before
 * OpenMenu, because SetupMenu reads it to write the title.
 */
using UnityEngine;

public class BombMenu : MonoBehaviour
{
	public Save_score saves;

	public AreaManager AM;

	public UILabel Title;

	public bool IsBomb = true;

	private void Start()
	{
		// The menu is hidden from the start; only OpenMenu shows it.
		base.gameObject.SetActive(false);
	}

	public void SetupMenu()
	{
		// The title is the only thing IsBomb changes here; prices and counter steps are chosen
		// again in each Bomb method.
		if (this.IsBomb)
		{
			this.Title.text = "Bomb a family to deactivate it for 1 turn";
		}
		else
		{
			this.Title.text = "Send an assassin to deactivate a family for 3 turn";
		}
	}

	public void Bomb2()
	{
		// The counter must be 0 to get past this check, so the writes below always leave it at
		// exactly 1 or 3.
		if (PlayerPrefs.GetInt("FD2") > 0)
		{
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("This family already has bin attacked, their operation are stopped for " + PlayerPrefs.GetInt("FD2") + " days.", string.Empty);
		}
		else if (this.IsBomb)
		{
			// Money is checked before DecreaseMoney, so it never goes below the price here; with
			// 1500, a bomb leaves 500, while an assassin is refused.
			if (this.saves.Money >= 1000)
			{
				this.saves.DecreaseMoney(1000);
				// PlayerPrefs keeps the counter across sessions.
				PlayerPrefs.SetInt("FD2", PlayerPrefs.GetInt("FD2") + 1);
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("The bomb did some damage to the other family and deactivated their operations for 1 day.", string.Empty);
			}
			else
			{
				// "GoToShop" is passed to OpenTextPopUp only with the not-enough-money message;
				// every other message passes an empty string.
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You do not have enough money!", "GoToShop");
			}
		}
		else if (this.saves.Money >= 2000)
		{
			// Assassin path, reached only when IsBomb is false.
			this.saves.DecreaseMoney(2000);
			PlayerPrefs.SetInt("FD2", PlayerPrefs.GetInt("FD2") + 3);
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("The assasin did serious damage to the other family and deactivated their operations for 3 days.", string.Empty);
		}
		else
		{
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You do not have enough money!", "GoToShop");
		}
	}

	public void Bomb3()
	{
		// Same flow and prices as Bomb2, using the FD3 counter.
		if (PlayerPrefs.GetInt("FD3") > 0)
		{
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("This family already has bin attacked, their operation are stopped for " + PlayerPrefs.GetInt("FD3") + " days.", string.Empty);
		}
		else if (this.IsBomb)
		{
			if (this.saves.Money >= 1000)
			{
				this.saves.DecreaseMoney(1000);
				PlayerPrefs.SetInt("FD3", PlayerPrefs.GetInt("FD3") + 1);
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("The bomb did some damage to the other family and deactivated their operations for 1 day.", string.Empty);
			}
			else
			{
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You do not have enough money!", "GoToShop");
			}
		}
		else if (this.saves.Money >= 2000)
		{
			this.saves.DecreaseMoney(2000);
			PlayerPrefs.SetInt("FD3", PlayerPrefs.GetInt("FD3") + 3);
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("The assasin did serious damage to the other family and deactivated their operations for 3 days.", string.Empty);
		}
		else
		{
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You do not have enough money!", "GoToShop");
		}
	}

	public void Bomb4()
	{
		// Same flow and prices as Bomb2, using the FD4 counter.
		if (PlayerPrefs.GetInt("FD4") > 0)
		{
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("This family already has bin attacked, their operation are stopped for " + PlayerPrefs.GetInt("FD4") + " days.", string.Empty);
		}
		else if (this.IsBomb)
		{
			if (this.saves.Money >= 1000)
			{
				this.saves.DecreaseMoney(1000);
				PlayerPrefs.SetInt("FD4", PlayerPrefs.GetInt("FD4") + 1);
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("The bomb did some damage to the other family and deactivated their operations for 1 day.", string.Empty);
			}
			else
			{
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You do not have enough money!", "GoToShop");
			}
		}
		else if (this.saves.Money >= 2000)
		{
			this.saves.DecreaseMoney(2000);
			PlayerPrefs.SetInt("FD4", PlayerPrefs.GetInt("FD4") + 3);
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("The assasin did serious damage to the other family and deactivated their operations for 3 days.", string.Empty);
		}
		else
		{
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You do not have enough money!", "GoToShop");
		}
	}

	public void OpenMenu()
	{
		// Pause and PopOpen are set while the menu is open and cleared again in CloseMenu.
		this.saves.Pause = true;
		PlayerPrefs.SetInt("PopOpen", 1);
		base.gameObject.SetActive(true);
		this.SetupMenu();
	}

	public void CloseMenu()
	{
		this.saves.Pause = false;
		PlayerPrefs.SetInt("PopOpen", 0);
		base.gameObject.SetActive(false);
	}
}
