/*
 * Shows a sale countdown until the stored saletime, in seconds since 1970, has passed, then hides
 * itself and deletes the key. The label is refreshed every frame, and BuyNow starts a Unibill
 * purchase of the stored offerid.
 */
using UnityEngine;
using System;

public class sale : MonoBehaviour
{
	public UILabel time;
	
    void  Awake ()
    {
		if(PlayerPrefs.GetInt("saletime") - GetUnixTime() < 0)
		{
			NGUITools.SetActive(gameObject, false);
		}
 	}
	
	void  Start ()
    {
		time.text = ReturnTimeS(PlayerPrefs.GetInt("saletime") - GetUnixTime());

		if(PlayerPrefs.GetInt("saletime") - GetUnixTime() < 0)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
 	}
	

	
	void  BuyNow()
	{
		Unibiller.initiatePurchase(PlayerPrefs.GetString("offerid"),string.Empty);
	}
	
	
    public static int GetUnixTime(){
        long retval = 0;
        // A tick is 100 ns, so dividing the tick difference by 10000000 gives whole seconds.
        retval = DateTime.UtcNow.Ticks - DateTime.Parse("01/01/1970 00:00:00").Ticks;
        retval /= 10000000;
        return (int) retval;
    }
	
	
    public static String ReturnTimeS(float i) 
	{
		string text;
		// For example, 125 seconds gives minutes 2 and seconds 5, which prints as "02:05".
		int minutes = (int)(i / 60);
		float seconds = i - (minutes * 60);
		text = minutes.ToString("00") + ":" + seconds.ToString("00");
		return text;
	}

    void  Update ()
    {
		if(PlayerPrefs.GetInt("saletime") - GetUnixTime() < 0)
		{
			NGUITools.SetActive(gameObject, false);
			PlayerPrefs.DeleteKey("saletime");
		}
		else
		{
			time.text = ReturnTimeS(PlayerPrefs.GetInt("saletime") - GetUnixTime());
		}
		
 	}
	
}
