/*
 * A pop-up that pauses the game while open and starts a Unibill purchase of product pack_8 when
 * its buy button is pressed.
 */
using UnityEngine;

public class BuyAdsAwayMenu : MonoBehaviour
{
	public Save_score saves;

	public AreaManager AM;

	private void Start()
	{
		base.gameObject.SetActive(false);
	}

	public void BuyAdsAway()
	{
		// The menu closes right after the purchase request starts, without waiting for a result.
		Unibiller.initiatePurchase("pack_8", string.Empty);
		this.CloseMenu();
	}

	public void OpenMenu()
	{
		// Pause and PopOpen are set here and cleared in CloseMenu, as in the other menus.
		this.saves.Pause = true;
		PlayerPrefs.SetInt("PopOpen", 1);
		base.gameObject.SetActive(true);
	}

	public void CloseMenu()
	{
		this.saves.Pause = false;
		PlayerPrefs.SetInt("PopOpen", 0);
		base.gameObject.SetActive(false);
	}
}
