/*
 * Level selection screen that shows one lev_num panel and one objective at a time for the 1-based
 * level_num. Next, previous and direct selection change the level and update the background
 * through level_screen_fade_inout, the arrow buttons and a lock overlay driven by saved level_N
 * flags. Play hides the menu, shows a loading screen and loads scene Level_N after 3 seconds,
 * possibly showing an interstitial first. Update runs setup whenever initializer is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class level_selection : MonoBehaviour {
	/// <summary>
	/// Static, so it keeps its value across scene loads; once it is set, showADsss does nothing
	/// more in the session.
	/// </summary>
	public static bool onceAd = false;
	
	public GameObject level_selection_cat;

	public GameObject loading_cat;

	public GameObject prev_bg;
	public GameObject more_levels;
	
	public GameObject next_level_btn;
	public GameObject prev_level_btn;

	bool initializer;
	int level_num;

	AsyncOperation obj;
	public Text loading_percent;
	public GameObject lock_panel;

	public GameObject tap_to_continue;
	
	
	
	public GameObject[] lev_num;
	public GameObject[] lev_obj;
	public GameObject[] objective;

	level_screen_fade_inout ls;
	
	public bool in_test_mode;
	public int total_level;
	// Use this for initialization
	bool again;
	
	/// <summary>
	/// Lowercase start is not a Unity message, so Update calls it. Level 1 is saved as unlocked
	/// when no value exists yet.
	/// </summary>
	void start () {
		 if (!PlayerPrefs.HasKey("level_1")) {
 
       // Set the value
       PlayerPrefs.SetInt("level_1", 1);
    	}
		level_selection_cat.SetActive(true);
		level_num = 1;
		lock_panel.SetActive(false);
		
		enable_disable_next_prev_level_btn();
		
		// Shows only index 0 of lev_num and objective. The two arrays are indexed together, so
		// objective needs at least as many entries as lev_num.
		for(int i = 0; i<lev_num.Length;i++){
			if(i == 0){
				lev_num[i].SetActive(true);
				objective[i].SetActive(true);
			}else{
				lev_num[i].SetActive(false);
				objective[i].SetActive(false);
			}
		}
		after_level_comp();
		ls = gameObject.GetComponent<level_screen_fade_inout>();
		ls.show_ist_level_img();
		
		again = true;
	}
	
	void after_level_comp(){
	}
	
	void next_level_(){
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!initializer){
			initializer = true;
			start ();
		}
		
		
		
	
		
		if (Input.GetKeyDown(KeyCode.Escape))
        {
			if(!loading_cat.activeInHierarchy)
				back();
		}
	}
	
	void OnGUI () {  
		if(obj != null)
       loading_percent.text = "" + (int)(obj.progress * 100f) + "%";
     }
	
	
	 public void next_level(){
	 	// again blocks repeated presses: it is cleared here and restored by invert_again 0.1
	 	// seconds later (0.35 seconds after prev_level).
	 	if(again){
		 	again = false;
		 		// level_num is 1-based, so level_num-1 is the current panel and level_num is the
		 		// next; for example, at level 2 index 1 hides and index 2 shows.
		 		lev_num[level_num-1].SetActive(false);
		 	objective[level_num-1].SetActive(false);
		 	
		 		lev_num[level_num].SetActive(true);
		 	objective[level_num].SetActive(true);
		 	
		 	ls.enabled = true;
		 	ls.sp_num ++;
		 	
		 		level_num++;
		 		
		 		
		 		enable_disable_next_prev_level_btn();
		 		
		 		show_lock();
		 		
		 		Invoke("invert_again",0.1f);
	 	}
	 }
	 public void next_level_select(int level_number)
	{
			if(again){
		 	again = false;
		 		
		foreach (GameObject item in lev_num)
         {
             // level_number is 1-based, so the panel, objective and background at index
             // level_number-1 are selected.
             if (item == lev_num[level_number-1])
             {
                 item.SetActive(true);
             }
             else
             {
                 item.SetActive(false);
             }
         }
         
		foreach (GameObject item in objective)
         {
             if (item == objective[level_number-1])
             {
                 item.SetActive(true);
             }
             else
             {
                 item.SetActive(false);
             }
         }
        
		ls.enabled = true;
		 ls.sp_num = level_number-1;
		 level_num = level_number;
		 	
		 		
		 		
		 		enable_disable_next_prev_level_btn();
		 		show_lock();
		 		Invoke("invert_again",0.1f);
	 	}
	 }
	 
	 
	 void invert_again(){
		 	again = true;
	 }
	 
	 public void prev_level()
	{
			if(again){
		 	again = false;
		 		lev_num[level_num-1].SetActive(false);
		 	objective[level_num-1].SetActive(false);
		 	
		 		lev_num[level_num-2].SetActive(true);
		 	objective[level_num-2].SetActive(true);
		 	
		 	ls.enabled = true;
		 	ls.sp_num --;
		 	level_num--;
		 		enable_disable_next_prev_level_btn();
		 		show_lock();
		 		Invoke("invert_again",0.35f);
	 	}
	}
	
	void enable_disable_next_prev_level_btn(){
		// Next is hidden once level_num reaches total_level and previous is hidden on level 1; for
		// example, with total_level 5, level 5 hides next.
		if(level_num>(total_level-1)){
			next_level_btn.SetActive(false);
		}else{
			next_level_btn.SetActive(true);
		}
		
		if(level_num<2){
			prev_level_btn.SetActive(false);
		}else{
			prev_level_btn.SetActive(true);
		}
	}
	void loadlevelss(){
		Application.LoadLevel("Level_"+level_num);
			
	}
	
	void showADsss(){
		if(!onceAd){

			if(PlayerPrefs.GetInt("adfree",0)==0){
			onceAd = true;
		}
		// The flag is cleared before the interstitial, so one ad is shown each time the flag is
		// set.
		if(handle_canvas_while_playing.show_menuAd){
			handle_canvas_while_playing.show_menuAd = false;
			

			AdsManager.Instance.ShowInterstitail();
		
		}
	}
	}
	
	 /// <summary>
	 /// In test mode locks are ignored; otherwise play proceeds only when level_N is saved as 1.
	 /// The ad call is timed to run before the scene load at 3 seconds.
	 /// </summary>
	 public void play(){
		if(in_test_mode){
			AdsManager.Instance.HideBanner();
									menu_initializer.ist_time = false;
						level_selection_cat.SetActive(false);
						loading_cat.SetActive(true);
						
						
										Invoke("loadlevelss", 3.0f);
										Invoke("showADsss",2.0f);
			
		}else{
			if(PlayerPrefs.GetInt("level_"+level_num,0)==1){
			
						menu_initializer.ist_time = false;
						level_selection_cat.SetActive(false);
						loading_cat.SetActive(true);
						
						
										Invoke("loadlevelss", 3.0f);
										Invoke("showADsss",1.0f);
										}
		}
		
		hide_native_medium_AD();
	 }	
	
	/// <summary>
	/// Returns to prev_bg. Clearing initializer makes Update rerun setup at level 1 when this
	/// screen is activated again.
	/// </summary>
	public void back()
	{		
		gameObject.SetActive(false);
		level_selection_cat.SetActive(false);
		
		prev_bg.SetActive(true);
		
		ls.sp_num = 0;
		initializer = false;
		hide_native_medium_AD();
		hide_native_large_AD();
	}
	
	void show_native_medium_AD(){
		
	}
	
	void hide_native_medium_AD(){
		
	}
	
	void show_native_large_AD(){
	
	}
	
	void hide_native_large_AD(){
		
	}

	/// <summary>
	/// The last two levels (level_num &gt; total_level-2, for example levels 4 and 5 of 5) show the
	/// lock in all cases, and more_levels appears once level_3 is unlocked. Other levels are locked
	/// unless level_N is saved as 1.
	/// </summary>
	void show_lock(){
		if(level_num>(total_level - 2)){
			lock_panel.SetActive(true);
			tap_to_continue.SetActive(false);
			if(PlayerPrefs.GetInt("level_3")==1){
			if(more_levels!=null){
				more_levels.SetActive (true);
				}
			}
			
		}else{
			
				if(more_levels!=null){
				more_levels.SetActive (false);
				}

		
		if(PlayerPrefs.GetInt("level_"+level_num,0)==0){
			lock_panel.SetActive(true);
			tap_to_continue.SetActive(false);
			
			}else{
			lock_panel.SetActive(false);
			tap_to_continue.SetActive(true);
			if(more_levels!=null){
				more_levels.SetActive (false);
				}

			}
		}
	}
}
