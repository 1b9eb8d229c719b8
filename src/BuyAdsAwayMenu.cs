/*
 * A pop-up that pauses the game while open and starts a Unibill purchase of product pack_8 when
 * its buy button is pressed.
 */
using UnityEngine;

// Token: 0x02000031 RID: 49
public class BuyAdsAwayMenu : MonoBehaviour
{
	// Token: 0x040002AA RID: 682
	public Save_score saves;

	// Token: 0x040002AB RID: 683
	public AreaManager AM;

	// Token: 0x0600020C RID: 524 RVA: 0x0001542A File Offset: 0x0001362A
	private void Start()
	{
		base.gameObject.SetActive(false);
	}

	// Token: 0x0600020D RID: 525 RVA: 0x00015438 File Offset: 0x00013638
	public void BuyAdsAway()
	{
		// The menu closes right after the purchase request starts, without waiting for a result.
		Unibiller.initiatePurchase("pack_8", string.Empty);
		this.CloseMenu();
	}

	// Token: 0x0600020E RID: 526 RVA: 0x0001544F File Offset: 0x0001364F
	public void OpenMenu()
	{
		// Pause and PopOpen are set here and cleared in CloseMenu, as in the other menus.
		this.saves.Pause = true;
		PlayerPrefs.SetInt("PopOpen", 1);
		base.gameObject.SetActive(true);
	}

	// Token: 0x0600020F RID: 527 RVA: 0x00015477 File Offset: 0x00013677
	public void CloseMenu()
	{
		this.saves.Pause = false;
		PlayerPrefs.SetInt("PopOpen", 0);
		base.gameObject.SetActive(false);
	}
}
