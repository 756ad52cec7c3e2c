/*
 * Runs the bike shop. A lazily called start() registers the static instance, marks the first bike
 * as owned, slides bike 0 in and refreshes the cash label. next_bike and prev_bike play the same
 * two slide clips forward or backward, and flag_to_move_next_prev_model blocks further presses
 * until a clip length has passed. buy_or_play then shows either the play button or a lock panel
 * with the price, and Purchase spends the PlayerPrefs Score to unlock the bike. The rewarded-video
 * path sets ScoreVid and is_score_vid, and menu_start.reward2 later calls reward_Score through
 * instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
#pragma warning disable 108

public class model_selection : MonoBehaviour {

	/// <summary>
	/// Assigned in start(), so it stays null until the shop has been opened once;
	/// menu_start.reward2 reaches reward_Score through it.
	/// </summary>
	public static model_selection instance = null;

	public GameObject Model_selection_bg;
	public GameObject Model_selection_cat;
	public GameObject rewarded_videoDialogue;
	public GameObject menu_bikes;
	public GameObject store_bikes;

	[SerializeField]
	public GameObject loading_temp;

	public GameObject inap_bg;

	public static bool is_score_vid =false;

	public GameObject next_bg;
	public GameObject prev_bg;

	bool initializer = false;

	public Text score;

	public GameObject[] bikes;
	public Texture[] biker_texture;
	public Texture[] bikes_texture;
	public GameObject bike_panel;
	public GameObject[] bike_specs;
	public Sprite[] bikes_panel_sprites;

	/// <summary>
	/// Index of the centred bike; it also picks the textures, the spec panel and the price, and
	/// owned bikes are stored under keys built from bike_num+1.
	/// </summary>
	int bike_num;

	public GameObject next_bike_btn;
	public GameObject prev_bike_btn;

	bool flag_to_move_next_prev_model;

	public GameObject play_btn;
	public Text purchase_txt;
	public GameObject lock_panel;
	public GameObject inap_dia;
	public GameObject inap_btn;
	public Text message;

	public bool in_test_mode;
	public bool offer_inap;

	void start()
	{
		is_score_vid = false;
		instance = this;

		// Bike 1 is always owned, so browsing back to index 0 never shows the lock panel.
		PlayerPrefs.SetInt("Player_1Unlocked",1);

		Model_selection_bg.SetActive(true);
		Model_selection_cat.SetActive(true);
		if(!menu_initializer.ist_time)
		{
			prev_bg.GetComponent<menu_start>().deactivate_bikes();
		}
		bikes[0].SetActive(true);
		bikes[0].GetComponent<Animation>().Play("move_right_to_center");
		bikes[0].GetComponent<AudioSource>().enabled = false;
		
		// Seeks the rider's start clip to 1.66 s before playing it; next_bike and prev_bike do the
		// same.
		bikes[0].transform.FindChild("heavy_menu").GetComponent<Animation>()["start"].time = 1.66f;
		bikes[0].transform.FindChild("heavy_menu").GetComponent<Animation>().Play("start");
		bikes[0].transform.FindChild("heavy_menu/bike_crb").GetComponent<Renderer>().material.mainTexture = bikes_texture[0];
		bikes[0].transform.FindChild("heavy_menu/biker-v3").GetComponent<Renderer>().material.mainTexture = biker_texture[0];
		bike_num = 0;
		flag_to_move_next_prev_model = true;
		enable_disable_prev_next_bike_btns();
		update_score();
		play_btn.SetActive(true);
		lock_panel.SetActive(false);
		inap_dia.SetActive(false);
		if(offer_inap)
		{
			inap_btn.SetActive(true);
		}
		else{
			inap_btn.SetActive(false);
		}
	}
	
	private void update_score(){
		score.text =""+ PlayerPrefs.GetInt("Score",0);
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
			if(!loading_temp.activeSelf && !rewarded_videoDialogue.activeSelf)
				back();
		}
	}

	/// <summary>
	/// The outgoing bike plays move_center_to_left from the start and the incoming one plays
	/// move_right_to_center; the spec panel changes after 0.5 s, and presses stay blocked for one
	/// clip length. bike_num stays in range only because next_bike_btn is hidden at index 4.
	/// </summary>
	public void next_bike(){
		if(flag_to_move_next_prev_model){
			flag_to_move_next_prev_model = false;
			Invoke("change_panel_image",0.5f);
			bikes[bike_num].GetComponent<Animation>()["move_center_to_left"].normalizedTime = 0;
			bikes[bike_num].GetComponent<Animation>()["move_center_to_left"].speed = 1;
			bikes[bike_num].GetComponent<Animation>().Play("move_center_to_left");
			Invoke("disable_prev_bike",0.01f);
			bike_num++;
			bikes[bike_num].SetActive(true);
			bikes[bike_num].GetComponent<AudioSource>().enabled = false;
			bikes[bike_num].GetComponent<Animation>()["move_right_to_center"].normalizedTime = 0;
			bikes[bike_num].GetComponent<Animation>()["move_right_to_center"].speed = 1;
			bikes[bike_num].GetComponent<Animation>().Play("move_right_to_center");
			
			bikes[bike_num].transform.FindChild("heavy_menu").GetComponent<Animation>()["start"].time = 1.66f;
			bikes[bike_num].transform.FindChild("heavy_menu").GetComponent<Animation>().Play("start");
			bikes[bike_num].transform.FindChild("heavy_menu/bike_crb").GetComponent<Renderer>().material.mainTexture = bikes_texture[bike_num];
			bikes[bike_num].transform.FindChild("heavy_menu/biker-v3").GetComponent<Renderer>().material.mainTexture = biker_texture[bike_num];
			enable_disable_prev_next_bike_btns();
			Invoke("invert_flag",bikes[bike_num].GetComponent<Animation>()["move_center_to_left"].length);
			buy_or_play();
		}
	}

	/// <summary>
	/// Mirror of next_bike: each clip plays backward from its end (normalizedTime 1, speed -1), so
	/// the outgoing bike slides back to the right and the incoming one returns from the left.
	/// </summary>
	public void prev_bike(){
		if(flag_to_move_next_prev_model){
			flag_to_move_next_prev_model = false;
			Invoke("change_panel_image",0.5f);
			bikes[bike_num].GetComponent<Animation>()["move_right_to_center"].normalizedTime = 1;
			bikes[bike_num].GetComponent<Animation>()["move_right_to_center"].speed = -1;
			bikes[bike_num].GetComponent<Animation>().Play("move_right_to_center");
			Invoke("disable_next_bike",0.01f);
			bike_num--;
			bikes[bike_num].SetActive(true);
			bikes[bike_num].GetComponent<AudioSource>().enabled = false;
			
			bikes[bike_num].GetComponent<Animation>()["move_center_to_left"].normalizedTime = 1;
			bikes[bike_num].GetComponent<Animation>()["move_center_to_left"].speed = -1;
			bikes[bike_num].GetComponent<Animation>().Play("move_center_to_left");
			
			bikes[bike_num].transform.FindChild("heavy_menu").GetComponent<Animation>()["start"].time = 1.66f;
			bikes[bike_num].transform.FindChild("heavy_menu").GetComponent<Animation>().Play("start");
			bikes[bike_num].transform.FindChild("heavy_menu/bike_crb").GetComponent<Renderer>().material.mainTexture = bikes_texture[bike_num];
			bikes[bike_num].transform.FindChild("heavy_menu/biker-v3").GetComponent<Renderer>().material.mainTexture = biker_texture[bike_num];
			enable_disable_prev_next_bike_btns();
			
			Invoke("invert_flag",bikes[bike_num].GetComponent<Animation>()["move_center_to_left"].length);
			buy_or_play();
		}
	}

	public void enable_rewarded_videoDialogue(){
		rewarded_videoDialogue.SetActive(true);
	}
	
	/// <summary>
	/// ScoreVid = 1 makes menu_start.reward2 pay cash instead of reviving; any running loading
	/// coroutine is stopped first so that only one animation runs.
	/// </summary>
	public void watch_rewarded_forScore(){
		PlayerPrefs.SetInt ("ScoreVid",1);
		is_score_vid = true;
		StopAllCoroutines ();
		StartCoroutine (loading_video ());
		AdsManager.Instance.showRewardedUnityApplovin();
	}

	/// <summary>
	/// The counter rises by 0.05 each frame, because WaitForSeconds(0) resumes on the next frame,
	/// so the 7.1 limit is about 142 frames, not seconds. When it is reached, the not-found text
	/// shows for one second and is then cleared. close_rewarded_dialogue can stop this early.
	/// </summary>
	IEnumerator loading_video(){
		float i=0;
		show_loading_text("please Wait video Loading");
		while(i < 7.1f)
		{

			if(i > 0.1f && i < 0.5f)
			{
				show_loading_text("please Wait video Loading.");
			}
			else if(i > 0.5f && i < 1f)
			{
				show_loading_text("please Wait video Loading..");
			}
			else if(i > 1f && i < 1.5f)
			{
				show_loading_text("please Wait video Loading...");
			}

			
			else if(i > 1.5f && i < 2f)
			{
				show_loading_text("please Wait video Loading.");
			}
			else if(i > 2f && i < 2.5f)
			{
				show_loading_text("please Wait video Loading..");
			}
			else if(i > 2.5f && i < 3f)
			{
				show_loading_text("please Wait video Loading...");
			}
			
			else if(i > 3f && i < 3.5f)
			{
				show_loading_text("please Wait video Loading.");
			}
			else if(i > 3.5f && i < 4f)
			{
				show_loading_text("please Wait video Loading..");
			}
			else if(i > 4.5f && i < 5f)
			{
				show_loading_text("please Wait video Loading...");
			}


			else if(i > 5f && i < 5.5f)
			{
				show_loading_text("please Wait video Loading.");
			}
			else if(i > 5.5f && i < 6f)
			{
				show_loading_text("please Wait video Loading..");
			}
			else if(i > 6.5f && i < 7f)
			{
				show_loading_text("please Wait video Loading...");
			}
			
			

			i += 0.05f;
			yield return new WaitForSeconds(0);
		}
		show_loading_text("Video Not found!");
		yield return new WaitForSeconds(1);
		show_loading_text("");
	}

	void show_loading_text(string text){
		// loading_video_text may be unassigned; in that case the update is skipped.
		if(loading_video_text)
			loading_video_text.text = text;
	}
	public Text loading_video_text;

	/// <summary>
	/// reward_Score also calls this, so a granted reward closes the dialog and stops the loading
	/// animation.
	/// </summary>
	public void close_rewarded_dialogue(){
		is_score_vid = false;
		StopAllCoroutines();
		show_loading_text("");
		rewarded_videoDialogue.SetActive(false);
	}
	
	/// <summary>
	/// Adds a flat 1000 and saves at once; for example, 7600 becomes 8600, which is enough for bike
	/// 2 at 8500.
	/// </summary>
	public void reward_Score(){
		PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score",0)+1000);
		PlayerPrefs.Save();
		update_score();
		close_rewarded_dialogue();
	}

	/// <summary>
	/// Previous shows only above index 0 and next only below 4, so indices 0 to 4 can be reached
	/// whatever the array length.
	/// </summary>
	private void enable_disable_prev_next_bike_btns(){
		if(bike_num > 0)
			prev_bike_btn.SetActive(true);
		else
			prev_bike_btn.SetActive(false);
		if(bike_num < 4)
			next_bike_btn.SetActive(true);
		else
			next_bike_btn.SetActive(false);
	}

	/// <summary>
	/// Invoked 0.01 s after bike_num++, so bike_num-1 is the bike that just slid out.
	/// </summary>
	private void disable_prev_bike(){
		bikes[bike_num-1].SetActive(false);
	}

	/// <summary>
	/// Invoked 0.01 s after bike_num--, so bike_num+1 is the outgoing bike.
	/// </summary>
	private void disable_next_bike(){
		bikes[bike_num+1].SetActive(false);
	}


	private void invert_flag(){
		flag_to_move_next_prev_model = true;
	}

	private void change_panel_image(){
		switch_bikeSpecs();
	}

	/// <summary>
	/// Activates only the entry at bike_num; the match is by reference, so each entry must be a
	/// distinct object.
	/// </summary>
	private void switch_bikeSpecs(){
	
		foreach(GameObject item in bike_specs)
		{
			if(item == bike_specs[bike_num])
			{
				item.SetActive(true);
			}
			else
			{
				item.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Clears initializer, so reopening the shop starts again from bike 0.
	/// </summary>
	public void back(){
			Model_selection_bg.SetActive(false);
			Model_selection_cat.SetActive(false);
			initializer = false;
			prev_bg.SetActive(true);
		if(menu_bikes)
			menu_bikes.SetActive(true);
		if(store_bikes)
			store_bikes.SetActive(false);
			show_native_mediumDown_AD();
	}

	private void show_native_medium_AD()
	{
	}

	private void show_native_mediumDown_AD()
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

	/// <summary>
	/// Stores Player as bike_num+1 and a Health value of 8 for index 2, 10 for index 4 and 6
	/// otherwise; for example, index 3 stores Player 4 with Health 6.
	/// </summary>
	public void next(){
		bikes[bike_num].SetActive(false);
		Model_selection_bg.SetActive(false);
		Model_selection_cat.SetActive(false);
		PlayerPrefs.SetInt("Player",bike_num+1);
		if(bike_num == 2)
		{
			PlayerPrefs.SetInt("Health",8);
		}else if(bike_num == 4){
			PlayerPrefs.SetInt("Health",10);
		}else{
			PlayerPrefs.SetInt("Health",6);
		}
		initializer = false;
		next_bg.SetActive(true);
		show_native_medium_AD();
	}

	/// <summary>
	/// in_test_mode treats every bike as owned; otherwise the key "Player_" + N + "Unlocked" (N =
	/// bike_num+1) decides. A locked bike shows a price of 8500 for N 2, 19500 for N 3, 32500 for N
	/// 4 and 50000 for any other N.
	/// </summary>
	private void buy_or_play(){
		
		if(in_test_mode)
		{
			lock_panel.SetActive(false);
			play_btn.SetActive(true);
		}else{
			if(PlayerPrefs.GetInt("Player_"+(bike_num+1)+"Unlocked",0) == 0)
			{
				lock_panel.SetActive(true);
				play_btn.SetActive(false);
				score.text =""+ PlayerPrefs.GetInt("Score",0);
				if(bike_num+1 ==2)
				{
					purchase_txt.text = "8500$";
				}else if(bike_num+1 ==3){
					purchase_txt.text = "19500$";
				}else if(bike_num+1 ==4){
					purchase_txt.text = "32500$";
				}
				else{
					purchase_txt.text = "50000$";
				}
			}
			else{
				lock_panel.SetActive(false);
				play_btn.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Uses the same prices as buy_or_play, and Score must be strictly greater than the price: with
	/// 8500 cash bike 2 stays locked, while 8501 unlocks it and leaves 1. When cash is short, the
	/// purchase dialog opens if offer_inap is set; otherwise a message appears and clears after 2
	/// s, and CancelInvoke restarts that timer.
	/// </summary>
	public void Purchase()
	{
		if(bike_num+1 ==2)
		{
			if(PlayerPrefs.GetInt("Score",0) > 8500)
			{
				PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score",0) - 8500);
				PlayerPrefs.SetInt("Player_"+(bike_num+1)+"Unlocked",1);
				buy_or_play();
				message.text = "Purchased";
				CancelInvoke("remove_text_from_message");
				Invoke("remove_text_from_message",2);
			}else if(offer_inap){
				inap_dia.SetActive(true);
			}else{
				message.text = "Not enough cash";
				CancelInvoke("remove_text_from_message");
				Invoke("remove_text_from_message",2);
			}
		}else if(bike_num+1 ==3){
		if(PlayerPrefs.GetInt("Score",0) > 19500)
		{
			PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score",0) - 19500);
			PlayerPrefs.SetInt("Player_"+(bike_num+1)+"Unlocked",1);
			buy_or_play();
			message.text = "Purchased";
			CancelInvoke("remove_text_from_message");
			Invoke("remove_text_from_message",2);
		}else if(offer_inap){
			inap_dia.SetActive(true);
		}else{
			message.text = "Not enough cash";
			CancelInvoke("remove_text_from_message");
			Invoke("remove_text_from_message",2);
		}
		}else if(bike_num+1 ==4){
		if(PlayerPrefs.GetInt("Score",0) > 32500)
		{
			PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score",0) - 32500);
			PlayerPrefs.SetInt("Player_"+(bike_num+1)+"Unlocked",1);
			buy_or_play();
			message.text = "Purchased";
			CancelInvoke("remove_text_from_message");
			Invoke("remove_text_from_message",2);
		}else if(offer_inap){
			inap_dia.SetActive(true);
		}else{
			message.text = "Not enough cash";
			CancelInvoke("remove_text_from_message");
			Invoke("remove_text_from_message",2);
		}
		}
		else{
			if(PlayerPrefs.GetInt("Score",0) > 50000)
			{
				PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score",0) - 50000);
				PlayerPrefs.SetInt("Player_"+(bike_num+1)+"Unlocked",1);
				buy_or_play();
				message.text = "Purchased";
				CancelInvoke("remove_text_from_message");
				Invoke("remove_text_from_message",2);
			}else if(offer_inap){
				inap_dia.SetActive(true);
			}else{
				message.text = "Not enough cash";
				CancelInvoke("remove_text_from_message");
				Invoke("remove_text_from_message",2);
			}
		}
	}

	private void remove_text_from_message(){
		message.text = "";
	}

	/// <summary>
	/// Leaves for the purchase screen and clears initializer so that start() runs again on return.
	/// </summary>
	public void inap_call_func(){
		bikes[bike_num].SetActive(false);
		Model_selection_bg.SetActive(false);
		Model_selection_cat.SetActive(false);
		inap_dia.SetActive(false);
		initializer = false;
		inap_bg.SetActive(true);
	}

	public void cancel_inap(){
		inap_dia.SetActive(false);
	}

	public void helper_btn(){
		
		PlayerPrefs.SetInt("play_help_boost_motion",0);
		PlayerPrefs.SetInt("play_help_slow_motion",0);
		PlayerPrefs.SetInt("slow_motion",10);
		PlayerPrefs.SetInt("boost_motion",10);

	}

}
