/*
 * Drives the main menu: the settings panel, the music and sound toggles, the bike shop, the daily
 * wheel and the quit dialog, and it routes rewarded-video results to the shop or to gameplay.
 * Music and Sound are PlayerPrefs ints where 0 means on and 1 means off; start() reads them to set
 * each icon pair, and music() and sound() flip them. start() runs from the first Update after
 * activation, and each screen switch resets initializer and deactivates the animated menu bikes,
 * which quit_no brings back.
 */
using UnityEngine;
#pragma warning disable 109

public class menu_start : MonoBehaviour {

	public GameObject loading_temp;

	public GameObject menu_bike_group;
	public GameObject store_bike_group;
	public GameObject[] store_bikes;

	public GameObject Start_bg;
	public GameObject Start_cat;
	public GameObject daily_deals_cat;
	public GameObject next_bg;
	public GameObject prev_bg;
	public GameObject prev_cat;

	/// <summary>
	/// Static, so the loading overlay in move_to_next appears only on the first shop visit of each
	/// app run.
	/// </summary>
	public static bool show_admob_once = true;

	bool initializer = false;

	public GameObject settings_panel;

	public GameObject music_on;
	public GameObject music_off;
	
	public GameObject sound_on;
	public GameObject sound_off;
	bool settings_open = false;

	public GameObject[] bikes;
	public GameObject music_obj;

	void start()
	{
		Start_bg.SetActive(true);
		Start_cat.SetActive(true);
		settings_open = false;
		if(PlayerPrefs.GetInt("Music",0) == 0)
		{
			music_on.SetActive(true);
			music_off.SetActive(false);
			if(menu_initializer.ist_time){
				play_bg();
			}
		}else
		{
			music_on.SetActive(false);
			music_off.SetActive(true);
		}
		
		if(PlayerPrefs.GetInt("Sound",0) == 0)
		{
			sound_on.SetActive(true);
			sound_off.SetActive(false);
		}else
		{
			sound_on.SetActive(false);
			sound_off.SetActive(true);
		}
		activate_bikes();
	}
	
	void Update()
	{
		if(!initializer)
		{
			initializer = true;
			start();
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape opens the quit dialog from the bare start menu, cancels that dialog when it
			// is showing, and otherwise closes settings; the first branch skips while settings is
			// open so that Escape closes settings instead.
			if(Start_cat.activeInHierarchy && !settings_panel.activeSelf)
			{
				quit();
			}else if(prev_cat.activeInHierarchy){
				quit_no();
			}else if(settings_panel.activeSelf){
				close_setting();
			}
		}
	}
	
	public void more(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Publisher");
	}
	
	/// <summary>
	/// Setting ScoreVid to 1 first makes reward2 take the shop cash path instead of the revive
	/// path.
	/// </summary>
	public void DummyReward()
	{
		PlayerPrefs.SetInt("ScoreVid",1);
		reward2 ();
	}


	/// <summary>
	/// ScoreVid tells the two video rewards apart: a value of 1 is reset to 0 and then adds cash
	/// through model_selection.instance, and any other value calls
	/// handle_canvas_while_playing.instance.alive_Again.
	/// </summary>
	void reward2()
	{
		if(PlayerPrefs.GetInt("ScoreVid") == 1)
		{
			PlayerPrefs.SetInt("ScoreVid",0);
			model_selection.is_score_vid = false;
			model_selection.instance.reward_Score();
		}
		else{
			handle_canvas_while_playing.instance.alive_Again ();
		}
	}
	
	public void share(){
		SocialNetworks.ShareURL( "Xtreme Stunt Bike Rider", "https://play.google.com/store/apps/details?id=com.xtreme.stunt.bike.rider");		
	}
	
	public void rate(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.xtreme.stunt.bike.rider");
	}

	public void settings(){

		if(!settings_open){
			settings_open = true;
			settings_panel.SetActive(true);
		}else{
			settings_open = false;
			settings_panel.SetActive(false); 
		}
		show_native_large_AD();
		hide_native_medium_AD();
	}

	public void close_setting(){
		settings_open = false;
		settings_panel.SetActive(false);
		show_native_medium_AD();
		hide_native_large_AD();
	}

	/// <summary>
	/// Flips the stored Music flag and the icon pair together, then stops or plays the AudioSource
	/// on music_obj.
	/// </summary>
	public void music(){

		if(PlayerPrefs.GetInt("Music",0) ==0)
		{
			music_on.SetActive(false);
			music_off.SetActive(true);
			PlayerPrefs.SetInt("Music",1);
			stop_bg();
		}else{
			music_on.SetActive(true);
			music_off.SetActive(false);
			PlayerPrefs.SetInt("Music",0);
			play_bg();
		}

	}


	public void play_bg(){
		music_obj.gameObject.GetComponent<AudioSource>().Play();
	}

	public void stop_bg(){
		music_obj.gameObject.GetComponent<AudioSource>().Stop();
	}

	/// <summary>
	/// Flips Sound the same way as Music; turning it on enables every menu bike's AudioSource.
	/// </summary>
	public void sound(){
		if(PlayerPrefs.GetInt("Sound",0) ==0)
		{
			sound_on.SetActive(false);
			sound_off.SetActive(true);
			PlayerPrefs.SetInt("Sound",1);
			disable_sounds_of_bikes();
		}else{
			sound_on.SetActive(true);
			sound_off.SetActive(false);
			PlayerPrefs.SetInt("Sound",0);
			enable_sounds_of_bikes();
		}
	}

	void disable_sounds_of_bikes(){

		for(int i=0 ; i < bikes.Length ; i++)
		{
			bikes[i].GetComponent<AudioSource>().enabled = false;
		}
	}

	void enable_sounds_of_bikes(){
		
		for(int i=0 ; i < bikes.Length ; i++)
		{
			bikes[i].GetComponent<AudioSource>().enabled = true;
		}	
	}

	/// <summary>
	/// Shows each menu bike and enables its animation driver, but always leaves its AudioSource
	/// disabled, whatever the Sound setting.
	/// </summary>
	void activate_bikes(){

		for(int i=0; i < bikes.Length ; i++)
		{
			bikes[i].SetActive(true);
			bikes[i].GetComponent<set_texture_of_bike_and_deactive_when_anim_complete>().enabled = true;
			bikes[i].GetComponent<AudioSource>().enabled = false;
		}

	}

	/// <summary>
	/// Reverses activate_bikes: on each bike's driver component it disables the component, clears
	/// initialize and calls not_to_invoke, then hides the bike.
	/// </summary>
	public void deactivate_bikes(){
		for(int i=0; i < bikes.Length ; i++)
		{
			bikes[i].GetComponent<set_texture_of_bike_and_deactive_when_anim_complete>().enabled = false;
			bikes[i].GetComponent<set_texture_of_bike_and_deactive_when_anim_complete>().initialize = false;
			bikes[i].GetComponent<set_texture_of_bike_and_deactive_when_anim_complete>().not_to_invoke();
			bikes[i].SetActive(false);
		}
	}

	public void disable_bikes(){
		foreach(GameObject bike in store_bikes)
		{
			bike.SetActive(false);
		}
	}
	
	/// <summary>
	/// Switches to the shop and clears initializer so that start() runs again when the menu
	/// returns; the null checks allow either bike group to be left unassigned.
	/// </summary>
	public void move_to_next()
	{
		if(show_admob_once)
		{
			show_admob_once = false;
			loading_temp.SetActive(true);
		}
		Start_cat.SetActive(false);
		Start_bg.SetActive(false);
		next_bg.SetActive(true);
		if(menu_bike_group)
		{
			menu_bike_group.SetActive(false);
		}
		if(store_bike_group)
		{
			store_bike_group.SetActive(true);
		}
		deactivate_bikes();
		settings_open = false;
		settings_panel.SetActive(false);
		initializer = false;
		disable_bikes();
		hide_native_medium_AD();
	}

	/// <summary>
	/// The quit ad fires 0.3 s later through Invoke; the start background is dimmed to alpha 0.03,
	/// and quit_no restores it to 1.
	/// </summary>
	void quit()
	{

		Invoke("show_quit_ad",0.3f);
		Start_cat.SetActive(false);
		Start_bg.GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f,0.03f);
		deactivate_bikes();
		settings_open = false;
		settings_panel.SetActive(false);
		prev_bg.SetActive(true);
		prev_cat .SetActive(true);
		hide_native_medium_AD();
		show_native_large_AD();
	}

	private void show_native_medium_AD()
	{
	}

	private void hide_native_medium_AD()
	{
	}
	
	private void show_native_large_AD()
	{

	}

	private void hide_native_large_AD()
	{
	}

	private void hide_native_small_AD()
	{
		AdsManager.Instance.HideBanner();
	}

	private void show_native_smallRight_AD()
	{
		AdsManager.Instance.ShowBannerAtTop_Right();
	}

	void show_quit_ad(){
		AdsManager.Instance.Levelquit();
	}

	public void quit_yes(){
		Application.Quit();
	}

	public void quit_no(){
		prev_bg.SetActive(false);
		prev_cat.SetActive(false);
		Start_cat.SetActive(true);
		Start_bg.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		activate_bikes();
		hide_native_large_AD();
		show_native_medium_AD();
	}

	/// <summary>
	/// Switches to the daily wheel, moving the banner from top-left to top-right, and clears
	/// initializer as move_to_next does.
	/// </summary>
	public void daily_deals(){
		Start_cat.SetActive(false);
		Start_bg.SetActive(false);
		daily_deals_cat.SetActive(true);
		deactivate_bikes();
		settings_open = false;
		settings_panel.SetActive(false);
		initializer = false;
		hide_native_small_AD();
		hide_native_medium_AD();
		show_native_smallRight_AD();

	}

	public void fb_like()
	{

	}
}
