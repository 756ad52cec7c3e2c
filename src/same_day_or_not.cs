/*
 * Grants daily wheel spins: 2 on the very first launch, then 1 more on each launch whose day of
 * the month differs from the stored one. Only the day number is stored, as a string.
 */
using UnityEngine;

public class same_day_or_not : MonoBehaviour {

	private string date;

	// Use this for initialization
	void Start () {

		if (PlayerPrefs.GetString("Daily_Deals","null")=="null")
		{
			PlayerPrefs.SetString("Daily_Deals",System.DateTime.Now.Day.ToString());
			PlayerPrefs.SetInt("daily_deals_chances", PlayerPrefs.GetInt("daily_deals_chances", 0)+2);
		}
		else 
		{
			date = PlayerPrefs.GetString("Daily_Deals","null");
			if (date!=System.DateTime.Now.Day.ToString ()) {
				PlayerPrefs.SetString("Daily_Deals",System.DateTime.Now.Day.ToString());
				PlayerPrefs.SetInt("daily_deals_chances",PlayerPrefs.GetInt("daily_deals_chances", 0)+1);
			}
		}
	
	}
}
