/*
 * Hides the rating prompt when AskForRating is 2 or when fewer than 5 levels are unlocked across
 * all four areas.
 */
using UnityEngine;

public class ratebox : MonoBehaviour
{
	public Save_score saves;
	void Start ()
	{
		if(PlayerPrefs.GetInt("AskForRating") == 2 || saves.Area_1_LevelsUnlocked + saves.Area_2_LevelsUnlocked + saves.Area_3_LevelsUnlocked + saves.Area_4_LevelsUnlocked < 5)
		{
			gameObject.SetActive(false);
		}
	}
}
