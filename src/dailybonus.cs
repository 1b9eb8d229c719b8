/*
 * Pays one daily coin reward over a seven-day streak counted from the stored FirstDay, shows that
 * day's check texture, and closes on a mouse click. If no day qualifies, Start deactivates the
 * object, so Update never runs.
 */
using UnityEngine;

public class dailybonus : MonoBehaviour 
{
	public Save_score saves;
	public Texture2D Check_1,
					 Check_2,
					 Check_3,
					 Check_4,
					 Check_5,
					 Check_6,
					 Check_7;
	private bool SetThisActive;
	
	public AudioClip BuySound;
	public AudioSource BuySoundSource;
	
	private AudioSource SetUpEngineAudioSource (AudioClip clip,float vol = 0.5f)
	{
		// create the new audio source component on the game object and set up its properties
		AudioSource source = Camera.main.gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = vol;
		source.loop = false;
		source.playOnAwake = false;
		source.minDistance = 5;
		source.dopplerLevel = 0f;

		return source;
	}

	void Start () 
	{
		BuySoundSource = SetUpEngineAudioSource(BuySound);
		SetThisActive = false;
		for(int day = 1; day <= 7; day++)
		{
			// Day d qualifies only when today's date minus d has FirstDay as its day of the year
			// and the stored streak is d-1. For example, if FirstDay was three days ago and
			// DailyReward is 2, day 3 pays 1000 coins and stores 3.
			if(System.DateTime.Now.AddDays(-day).DayOfYear == PlayerPrefs.GetInt("FirstDay"))
			if(PlayerPrefs.GetInt("DailyReward") == day - 1)
			{
				PlayerPrefs.SetInt("DailyReward",PlayerPrefs.GetInt("DailyReward") + 1);
				// The texture is found by field name through reflection, so Check_1 to Check_7
				// must stay public and keep these names.
				transform.Find("background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField("Check_"+day).GetValue(this);
				SetThisActive = true;
				BuySoundSource.PlayOneShot(BuySound);
				if(day == 1){saves.AddMoney(200);}
				if(day == 2){saves.AddMoney(600);}
				if(day == 3){saves.AddMoney(1000);}
				if(day == 4){saves.AddMoney(1600);}
				if(day == 5){saves.AddMoney(2000);}
				if(day == 6){saves.AddMoney(3000);}
				if(day == 7){saves.AddMoney(4000);}
				GameObject MoneyTextLabel = GameObject.Find("MoneyLabel");
				if(MoneyTextLabel != null)
				{
					MoneyTextLabel.GetComponent<UILabel>().text =  saves.Money.ToString();
				}

				// Only the first qualifying day is paid per Start.
				break;
			}
		}
		if(!SetThisActive){gameObject.SetActive(false);}
	}

	/// <summary>
	/// Logs the streak reached before destroying the popup.
	/// </summary>
	void CloseNow()
	{
		if(Analytics.gua != null){
			Analytics.gua.sendEventHit("DailyBonus", PlayerPrefs.GetInt("DailyReward").ToString(), null, -1);
		}

		Destroy(this.gameObject);
	}

	void Update () 
	{
		if(Input.GetMouseButtonDown(0)){
			CloseNow();
		}
	}
}
