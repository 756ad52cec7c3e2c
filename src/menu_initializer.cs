/*
 * Sets up the menu scene once: it restores normal time, opens level selection when
 * handle_canvas_while_playing.show_menuAd is set and the start screen otherwise, shows a top-left
 * banner in both cases, and starts music when the Music preference is 0 (on).
 */
using UnityEngine;
#pragma warning disable 108

public class menu_initializer : MonoBehaviour {

	public static bool ist_time = true;

	public GameObject start_bg;
	public GameObject model_selection_bg;
	public GameObject level_selection_bg;

	void Start () {
		Time.timeScale = 1f;
		if(handle_canvas_while_playing.show_menuAd)
		{
			level_selection_bg.SetActive(true);
			start_bg.SetActive(false);
			show_Native_medium_top();
			AdsManager.Instance.ShowBannerAtTop_left();
		}
		else
		{
			start_bg.SetActive(true);
			Show_banner_native();
		}

		AudioListener.volume = 1f;
		if(PlayerPrefs.GetInt("Music",0) == 0)
		{
			start_bg.GetComponent<menu_start>().play_bg();
		}
	}
	
	private void Show_banner_native()
	{
		AdsManager.Instance.ShowBannerAtTop_left();
	}
	
	private void show_Native_medium()
	{
	}

	private void show_Native_medium_top()
	{
	}
	
	private void show_Native_large()
	{
	}
}
