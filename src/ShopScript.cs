/*
 * Runs the in-game shop panel. While the component is enabled, labels show item counts from
 * PlayerPrefs and the player's money with dot separators. Left clicks are raycast through the
 * UICamera, and the name of the hit object picks the action. Purchases hand a product id to
 * Unibiller and then refresh the labels. Start hides the panel and disables the component, so
 * Update runs only after other code re-enables it. CloseShop reverses that and clears saves.Pause
 * and the "PopOpen" flag.
 */
using UnityEngine;


public class ShopScript : MonoBehaviour
{
	
	//REFRENCES
	public Save_score saves;
	//GameObject
	public GameObject NGUI_Shop;
	//GameObject
	public GameObject Item1Ammount;
	public GameObject Item2Ammount;
	public GameObject Item3Ammount;
	public GameObject Item4Ammount;
	public GameObject Item5Ammount;
	public GameObject Item6Ammount;
	public GameObject Item7Ammount;
	public GameObject Item8Ammount;
	private GameObject MoneyLabel;
	
	//AUDIO
	public AudioClip ClickSound;
	public AudioClip BuySound;	
	public AudioSource AudioSource;
		
    /// <summary>
    /// Adds a new AudioSource to the main camera on each call, so each call leaves one more
    /// component there.
    /// </summary>
    AudioSource SetUpAudioSource(AudioClip clip, float vol = 0.5f) 
	{
        AudioSource _source = Camera.main.gameObject.AddComponent<AudioSource>();
        _source.clip = clip;
        _source.volume = vol;
        _source.loop = false;
        _source.playOnAwake = false;
        _source.minDistance = 5;
        _source.dopplerLevel = 0f;
        return _source;
    }
	
	/// <summary>
	/// Inserts dots by digit count. 12345 (5 digits) becomes "12.345". 1234567 (7 digits) becomes
	/// "1.234567" and then "1.234.567", because the second insert position counts the first dot.
	/// Results under 4 or over 9 characters are returned unchanged.
	/// </summary>
	string TurnIntToString(int Number)
	{
		string s =  Number.ToString();
		if(s.Length == 4)
		{
			s = s.Insert(1,".");
		}
		else if(s.Length == 5)
		{
			s = s.Insert(2,".");
		}
		else if(s.Length == 6)
		{
			s = s.Insert(3,".");
		}
		else if(s.Length == 7)
		{	
			s = s.Insert(1, ".");
			s = s.Insert(5, ".");
		}		
		else if(s.Length == 8)
		{	
			s = s.Insert(2, ".");
			s = s.Insert(6, ".");
		}	
		else if(s.Length == 9)
		{	
			s = s.Insert(3, ".");
			s = s.Insert(7, ".");
		}		
		return s;
	}
	
	
	void Start () 
    {
		AudioSource = SetUpAudioSource (ClickSound, 0.5f);
		// This call replaces the field, so every PlayOneShot below goes through the source made
		// for BuySound, each passing its own clip.
		AudioSource = SetUpAudioSource (BuySound, 0.5f);
		MoneyLabel = GameObject.Find("MoneyLabel");
		MoneyLabel.GetComponent<UILabel>().text = TurnIntToString(saves.Money);		
		// The panel and this component stay off until other code turns them back on.
		NGUI_Shop.SetActive(false);
		this.enabled = false;
	}	
	
	void OnEnable () 
    {	
		// The counts are read again each time the shop is enabled.
		Item1Ammount.GetComponent<UILabel>().text = PlayerPrefs.GetInt("IAP_LoseCops").ToString();
		Item2Ammount.GetComponent<UILabel>().text = PlayerPrefs.GetInt("CasinoSpin").ToString();
		Item3Ammount.GetComponent<UILabel>().text = PlayerPrefs.GetInt("IAP_InstantCarUnlock").ToString();	
		UpdateMoneyLabels();
		// Ads count as disabled only when the key equals 1; a missing key reads as 0 and shows
		// "Ads Enabled".
		if(PlayerPrefs.GetInt("DisableAds") == 1)
		{
		Item4Ammount.GetComponent<UILabel>().text = "Ads Disabled";		
		}
		else
		{
			Item4Ammount.GetComponent<UILabel>().text = "Ads Enabled";
		}
	}
	
	void UpdateMoneyLabels()
	{
		Item5Ammount.GetComponent<UILabel>().text = TurnIntToString(saves.Money);	
		Item6Ammount.GetComponent<UILabel>().text = TurnIntToString(saves.Money);	
		Item7Ammount.GetComponent<UILabel>().text = TurnIntToString(saves.Money);	
		Item8Ammount.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
	}
		
	//CLOSE SHOP//
	public void CloseShop()
	{
		MoneyLabel = GameObject.Find("MoneyLabel");
		MoneyLabel.GetComponent<UILabel>().text = TurnIntToString(saves.Money);	
		// Clears the PopOpen flag that TouchCameraOrbit checks before letting drags turn the
		// camera.
		saves.Pause = false;
		PlayerPrefs.SetInt("PopOpen", 0);	
		// Only when driving, the velocity kept in saves.CarVel is written back to the current
		// car's rigidbody.
		if(GameObject.Find("Car").GetComponent<MainCarScript>().OnFoot == false)
		{
			GameObject tempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
			tempCar.rigidbody.velocity = saves.CarVel;
		}
		NGUI_Shop.SetActive(false);
		this.enabled = false;
	}
		
	//UPDATE
    void Update () 
    {
		if(Input.GetKeyDown (KeyCode.Escape))  
        {	
	    	AudioSource.PlayOneShot (ClickSound);
		   	CloseShop();
	    }
		
		//CHECK KEYPRESSES
		Camera camera = GameObject.Find("UICamera").camera;
		RaycastHit hit = new RaycastHit();
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		if(Input.GetMouseButtonDown(0))
		{
			if(Physics.Raycast(ray, out hit))
			{
				//CLOSE SHOP
				if(hit.transform.name == "Resume_btn")
				{
					AudioSource.PlayOneShot (ClickSound);
		   			CloseShop();
				}
				if(hit.transform.name == "more_btn")
				{
					AudioSource.PlayOneShot (ClickSound);
					saves.more_games_fun();
				}
				if(hit.transform.name == "BackButton")
				{
					AudioSource.PlayOneShot (ClickSound);
		   			CloseShop();
				}
				
				// Each money pack stores its coin amount under "salecoins" before starting the
				// purchase. The labels then show saves.Money as it stands right after
				// initiatePurchase returns.
				if(hit.transform.name == "Shop_BuyMoneyPack_1")
				{				
					AudioSource.PlayOneShot (BuySound);
					PlayerPrefs.SetInt("salecoins",100000);
					Unibiller.initiatePurchase("pack_1","");
					MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = TurnIntToString(saves.Money);	
					UpdateMoneyLabels();
				}
				
				if(hit.transform.name == "Shop_BuyMoneyPack_2")
				{	
					AudioSource.PlayOneShot (BuySound);
					PlayerPrefs.SetInt("salecoins", 500000);
					Unibiller.initiatePurchase("pack_2","");
					MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = TurnIntToString(saves.Money);	
					UpdateMoneyLabels();
				}
				
				if(hit.transform.name == "Shop_BuyMoneyPack_3")
				{	
					AudioSource.PlayOneShot (BuySound);
					PlayerPrefs.SetInt("salecoins", 2000000);
					Unibiller.initiatePurchase("pack_3","");
					MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = TurnIntToString(saves.Money);	
					UpdateMoneyLabels();
				}
				
				if(hit.transform.name == "Shop_BuyMoneyPack_4")
				{		
					AudioSource.PlayOneShot (BuySound);
					PlayerPrefs.SetInt("salecoins", 5000000);
					Unibiller.initiatePurchase("pack_4","");
					MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = TurnIntToString(saves.Money);	
					UpdateMoneyLabels();
				}
				//NEW PURCHASES
				if(hit.transform.name == "Shop_BuySpins")
				{	
					AudioSource.PlayOneShot (BuySound);
					Unibiller.initiatePurchase("pack_5","");
					Item2Ammount.GetComponent<UILabel>().text = PlayerPrefs.GetInt("CasinoSpin").ToString();
				}
				
				if(hit.transform.name == "Shop_BuyInstantUnlock")
				{	
					AudioSource.PlayOneShot (BuySound);
					Unibiller.initiatePurchase("pack_6","");
					Item3Ammount.GetComponent<UILabel>().text = PlayerPrefs.GetInt("IAP_InstantCarUnlock").ToString();	
				}
				
				if(hit.transform.name == "Shop_BuyLoseCops")
				{	
					AudioSource.PlayOneShot (BuySound);
					Unibiller.initiatePurchase("pack_7","");	
					Item1Ammount.GetComponent<UILabel>().text = PlayerPrefs.GetInt("IAP_LoseCops").ToString();
				}
				
				if(hit.transform.name == "Shop_BuyNoAds")
				{	
					AudioSource.PlayOneShot (BuySound);
					Unibiller.initiatePurchase("pack_8","");	
					if(PlayerPrefs.GetInt("DisableAds") == 1)
					{
						Item4Ammount.GetComponent<UILabel>().text = "Ads Disabled";		
					}
					else
					{
						Item4Ammount.GetComponent<UILabel>().text = "Ads Enabled";
					}
				}
				
			}	
		}
    }
}
