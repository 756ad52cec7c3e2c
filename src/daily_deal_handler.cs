/*
 * Runs the daily prize-wheel screen. A lazily called start() shows the spin count stored in
 * PlayerPrefs and chooses between the no-more-chances panel and the shine effect. Each
 * rotate_wheel call spends one stored chance, passes a random negative angle to the wheel's
 * rotate_wheel component and sets wait_for_touch_again to block further spins. back_to_menu hides
 * the screen, swaps the banner ad and clears the init flag, so the count is read again on the next
 * visit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class daily_deal_handler : MonoBehaviour {

	private bool initializer = false;
	public GameObject prev_cat;
	public GameObject no_more_daily_deals;
	public GameObject wheel;
	public GameObject shine;
	public bool wait_for_touch_again;
	public Text chances_remm;

	void start()
	{
		chances_remm.text = "" + PlayerPrefs.GetInt("daily_deals_chances",0);
		if(PlayerPrefs.GetInt("daily_deals_chances",0) == 0)
		{
			no_more_daily_deals.SetActive(true);
			shine.SetActive(false);
		}
		else
		{
			no_more_daily_deals.SetActive(false);
			shine.SetActive(true);
		}
	}
	
	void Update()
	{
		// start() runs from the first Update after activation rather than from Unity's Start, so
		// it repeats every time back_to_menu resets the flag and the screen is reopened.
		if(!initializer)
		{
			initializer = true;
			start();
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			back_to_menu();
		}
	}

	public void back_to_menu(){


			this.gameObject.SetActive(false);
			initializer = false;
			prev_cat.SetActive(true);
			hide_native_smallBanner();
			show_native_medium();
			show_native_smallBanner();

	}

	private void show_native_smallBanner()
	{
		AdsManager.Instance.ShowBannerAtTop_left();
	}
	
	private void hide_native_smallBanner()
	{
		AdsManager.Instance.HideBanner();
	}
	
	private void show_native_medium()
	{
	}
	public void close_no_more_daily_deals()
	{
		no_more_daily_deals.SetActive(false);
	}

	public void rotate_wheel()
	{
		if(PlayerPrefs.GetInt("daily_deals_chances",0) > 0)
		{
			if(!wait_for_touch_again){
				wait_for_touch_again = true;
				// Integer Random.Range excludes its upper bound, so the spin is a whole number
				// from 200 to 499, negated before use.
				float temp = Random.Range(200,500);
				wheel.GetComponent<rotate_wheel>().rotation = -temp;
				wheel.GetComponent<rotate_wheel>().activate_transparent_image(-temp);
				PlayerPrefs.SetInt("daily_deals_chances",  PlayerPrefs.GetInt("daily_deals_chances",0) -1);
				chances_remm.text = "" + PlayerPrefs.GetInt("daily_deals_chances",0);
				if(PlayerPrefs.GetInt("Sound",0) == 0)
				{
					wheel.GetComponent<play_tik_tik>().play_tik_tik_sound = true;
				}
			}
			// This check runs after the decrement, so shine stays on while a chance remains.
			if(PlayerPrefs.GetInt("daily_deals_chances",0) > 0)
			{
				shine.SetActive(true);
			}
			else
			{
				shine.SetActive(false);
			}
		}else
			no_more_chances();
	}

	void no_more_chances()
	{
		shine.SetActive(false);
		// While a spin is in progress, the empty-chances panel is held back and only the shine is
		// turned off.
		if(!wait_for_touch_again){
			no_more_daily_deals.SetActive(true);
		}
	}
}
