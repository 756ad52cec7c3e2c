/*
 * Drives the in-race UI. It hides every panel at start, then moves between the play, pause,
 * revive, death and result panels while controlling Time.timeScale, audio volume and the banner
 * and interstitial ad calls. Update polls the Escape key and runs the revive countdown while that
 * panel is shown. On time-based levels it also ticks the lap timer, and the run ends in the death
 * panel when the timer reaches zero. A crash goes through show_retrive_pallet and then to either
 * alive_Again or death_of_player, while a finish goes to level_complete or one of the failure
 * variants. Scores, revive chances, unlocked levels and boost counts are kept in PlayerPrefs,
 * which persist across scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class handle_canvas_while_playing : MonoBehaviour
{
    /// <summary>
    /// Remaining lap time in seconds, counted down by decrease_time; temp_lapTime holds its
    /// whole-second truncation for the counter text.
    /// </summary>
    [SerializeField]
    float lapTime = 120;
    int temp_lapTime;
    /// <summary>
    /// Set to the scene's build index when a level is completed and reset to 0 in Start.
    /// </summary>
    public static int current_levelNo = 0;
    public GameObject play_mode;
    public static handle_canvas_while_playing instance;
    public GameObject pause_mode, death_mode, level_complete_mode, more_levels_are_coming;
    public bool isLast_Level;
    public GameObject next_level_btn;
    public GameObject Star_obj_complete;
    public GameObject Star_obj_failed;
    public GameObject chkpoint_obj_complete;
    public GameObject chkpoint_obj_failed;
    public GameObject level_complete_texture, level_fail_texture;
    public Text score_pause, score_death, score_lev_complete, veh_crossed_pause, veh_crossed_death, veh_crossed_lev_complete, loading_video_text, death_message, revive_chances;
    /// <summary>
    /// Real time when the revive panel opened; the revive window runs for 5 seconds from this
    /// moment.
    /// </summary>
    float death_hapned_at;
    public GameObject player_obj_to_retrive;
    public GameObject Revive_pallet, Revive_inap_pallet;
    public Image Revive_bar;
    public bool offer_inap;
    public bool isTime_Based;
    public static bool isTime_Based_level;
    public Text time_counter;
    /// <summary>
    /// Last value written to time_counter, so the text is rebuilt only when the whole-second value
    /// changes.
    /// </summary>
    int previous_time;

    public bool isStunt_Based;
    public static bool isStunt_Based_level;
    public Text stunt_counter;
    public GameObject stunt_obj_completed;
    public GameObject stunt_obj_failed;

    public bool isHealth_Based;
    public static bool isHealth_Based_level;
    public Text Health_status;
    public GameObject required_Health;
    void Start()
    {
        // Copies the per-scene inspector flags into statics so they can be read without a
        // reference to this component.
        isTime_Based_level = isTime_Based;
        isStunt_Based_level = isStunt_Based;
        isHealth_Based_level = isHealth_Based;
        instance = this;
        show_menuAd = false;
        current_levelNo = 0;
        play_mode.SetActive(false);
        pause_mode.SetActive(false);
        death_mode.SetActive(false);
        level_complete_mode.SetActive(false);
        // A stored Sound value of 0 means sound on; any other value mutes the listener.
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }

        hide_native_medium_AD();
        hide_native_large_AD();
        hide_native_small_AD();
    }


    /// <summary>
    /// Called every frame on time-based levels: it refreshes the counter when the shown second
    /// changes, then either ends the run at zero or keeps counting down.
    /// </summary>
    void start_Timer()
    {
        if (time_counter && previous_time != temp_lapTime)
        {
            previous_time = temp_lapTime;
            time_counter.text = temp_lapTime.ToString();
        }

        // Once lapTime reaches 0 the death panel opens once with a time-over message, and
        // decrease_time is no longer called, so lapTime stays at or below 0.
        if (lapTime <= 0)
        {
            if (!death_mode.activeInHierarchy)
                death_of_player();
            death_message.text = string.Empty + "Time Over";
        }
        else
            decrease_time();
    }

    /// <summary>
    /// Time stops counting while the player is in the lap_complete, death or out_of_fuel state; the
    /// empty branch leaves the timer frozen.
    /// </summary>
    void decrease_time()
    {
        if (player_speed_and_bend.instance.current_state == player_speed_and_bend.state.lap_complete || player_speed_and_bend.instance.current_state == player_speed_and_bend.state.death || player_speed_and_bend.instance.current_state == player_speed_and_bend.state.out_of_fuel)
        {

        }
        else
        {
            lapTime -= Time.deltaTime;
            // The cast truncates toward zero, so 37.8 seconds shows as 37.
            temp_lapTime = (int)lapTime;
        }
    }

    void Update()
    {
        // Escape (also the Android back button) toggles pause during play or pause, or declines
        // the revive purchase when that panel is open.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (play_mode.activeInHierarchy || pause_mode.activeInHierarchy)
                Pause_resume();
            else if (Revive_inap_pallet.activeInHierarchy)
                revive_inap_purchase_no();
        }
        // The revive countdown runs only while its panel is active, so hiding the panel stops it.
        if (Revive_pallet.activeInHierarchy)
            reterive();

        if (isTime_Based)
            start_Timer();

    }
    /// <summary>
    /// Uses Time.timeScale == 1 as the running test, so any other scale, such as 0.22 on the
    /// Level_4 finish, is treated as paused and takes the resume branch.
    /// </summary>
    public void Pause_resume()
    {
        if (Time.timeScale == 1)
        {
			if(PlayerPrefs.GetInt("adfree") == 0)
			{
            	// The ad call at 0.1 s is queued before the freeze at 0.15 s because Invoke delays
            	// run on scaled time and would never elapse once timeScale is 0.
            	Invoke("show_pause_ads", 0.1f);
			}
			Invoke("timescale0", 0.15f);
            AudioListener.volume = 0;
            play_mode.SetActive(false);
            pause_mode.SetActive(true);
			score_pause.text = string.Empty + PlayerPrefs.GetInt ("Score", 0);
			veh_crossed_pause.text = string.Empty + set_forward_if_crossed_by_player.vehicle_crossed;
           show_native_large_AD();
            show_native_small_AD();
        }
        else
        {
            // Volume is restored only when the Sound setting is on, so a muted player stays muted
            // after resuming.
            if (PlayerPrefs.GetInt("Sound", 0) == 0)
            {
                AudioListener.volume = 1;
            }
            Time.timeScale = 1;
			Invoke("timescale1", 0.15f);
            play_mode.SetActive(true);
            pause_mode.SetActive(false);
            
    		hide_native_large_AD();
                hide_native_small_AD();


        }
    }
    void timescale0()
    {
		Time.timeScale = 0;
    }
    void timescale1()
    {
		Time.timeScale = 1;
    }

    void show_pause_ads()
    {
        AdsManager.Instance.Levelpaused();
				
    }
    void show_failed_ads()
    {
        AdsManager.Instance.levelfailed();

    }
    /// <summary>
    /// Shows the death panel with the saved score and the crossed-vehicle count, then freezes time
    /// 0.6 s later; the failed-level ad at 0.1 s fires before the freeze for the same Invoke timing
    /// reason as in Pause_resume.
    /// </summary>
    void death_of_player()
    {
      
        Invoke("show_failed_ads", 0.1f);
		
        death_mode.SetActive(true);

        score_death.text = string.Empty + PlayerPrefs.GetInt("Score", 0);
        veh_crossed_death.text = string.Empty + set_forward_if_crossed_by_player.vehicle_crossed;
        player_obj_to_retrive.GetComponent<colission>().disable_otherCam();

        Invoke("timescale0", 0.6f);
        show_native_small_AD();
		show_native_large_AD();
    }

    void show_complete_ads()
    {
        AdsManager.Instance.Levelcomplete();
				
    }

    public static bool show_menuAd = false;
    /// <summary>
    /// Completion path: unlocks the next level, grants one boost_motion and one slow_motion, fills
    /// the result panel for the level type, and then freezes time (on Level_4 it slows time and
    /// animates the score first).
    /// </summary>
    public void level_complete()
    {
        
        
        Invoke("show_complete_ads", 0.1f);
        // Static, so the value survives the scene change back to the menu.
        show_menuAd = true;
        current_levelNo = Application.loadedLevel;
        level_complete_texture.SetActive(true);
        level_fail_texture.SetActive(false);
        // Reads the last character of the scene name as a digit, where '0' is 48: for "Level_3" it
        // gets 51 - 48 + 1 = 4 and stores level_4 = 1. Only a single trailing digit is read.
        int next_level_num = Application.loadedLevelName[Application.loadedLevelName.Length - 1];
        next_level_num -= 48;
        next_level_num++;

        PlayerPrefs.SetInt("level_" + next_level_num, 1);
        
        PlayerPrefs.SetInt("boost_motion", PlayerPrefs.GetInt("boost_motion", 0) + 1);
        PlayerPrefs.SetInt("slow_motion", PlayerPrefs.GetInt("slow_motion", 0) + 1);

        play_mode.SetActive(false);
        level_complete_mode.SetActive(true);
        if (isLast_Level)
        {
            if (next_level_btn)
                next_level_btn.SetActive(true);
            if (more_levels_are_coming)
                more_levels_are_coming.SetActive(true);
        }
        // Plain levels with no time, stunt or health goal show the star objective; the other level
        // types show their own result objects below.
        if (!isTime_Based && !isStunt_Based && !isHealth_Based)
            Star_obj_complete.SetActive(true);

        if (isStunt_Based)
        {
            stunt_obj_completed.SetActive(true);
            stunt_counter.text = (stunt_counter)?(string.Empty + PlayerPrefs.GetInt("isStunt_level")):string.Empty;
        }
        else if (isHealth_Based)
        {
            if (stunt_obj_completed)
                stunt_obj_completed.SetActive(true);
            // Health is shown as a percentage of the stored starting health in integer math:
            // health 30 of temp_Health 60 gives 3000 / 60 = 50. temp_Health must be nonzero, or
            // the division throws.
            int health_variable = player_obj_to_retrive.GetComponent<colission>().health;
            int temp_health = PlayerPrefs.GetInt("temp_Health");
            if (Health_status)
                Health_status.text = string.Empty + ((health_variable * 100) / temp_health);
        }
        score_lev_complete.text = string.Empty + PlayerPrefs.GetInt("Score", 0);
        veh_crossed_lev_complete.text = string.Empty + set_forward_if_crossed_by_player.vehicle_crossed;
        // Only Level_4 slows time to 0.22 and, after 0.9 s of scaled time, starts the score
        // count-up, which freezes time itself when done; other levels freeze after 0.25 s.
        if (Application.loadedLevelName == "Level_4")
        {
            Invoke("start_end_scoring", 0.9f);
            Time.timeScale = 0.22f;
        }
        else {
            Invoke("timescale0", 0.25f);
        }
        show_native_small_AD();
        show_native_large_AD();
    }


    void start_end_scoring()
    {
        StartCoroutine("end_scoring");
    }

    /// <summary>
    /// Counts the shown score up from the saved Score toward Score plus Obtained_points_comp in
    /// steps of 100, one step per frame, then saves it and freezes time. The last step stops at the
    /// total, so 1000 plus 250 ends at 1250.
    /// </summary>
    IEnumerator end_scoring()
    {
        int temp_score = PlayerPrefs.GetInt("Score", 0);
        int temp_Current_score = PlayerPrefs.GetInt("Obtained_points_comp");
        int temp_Current_total = temp_score+temp_Current_score;
        while (temp_score < temp_Current_total)
        {
            temp_score = Mathf.Min(temp_score+100, temp_Current_total);
            score_lev_complete.text= string.Empty+temp_score;
            // WaitForSeconds(0) yields for one frame.
            yield return new WaitForSeconds(0);
        }
        score_lev_complete.text = string.Empty + temp_score;
        PlayerPrefs.SetInt("Score",temp_score);
        Time.timeScale = 0;
    }
    /// <summary>
    /// Failure variant that reuses the result panel with the fail texture and no next-level button,
    /// and freezes time at once.
    /// </summary>
    public void level_complete_without_stars_obj()
    {
        show_native_small_AD();
        show_native_large_AD();

        level_complete_texture.SetActive(false);
        level_fail_texture.SetActive(true);

        play_mode.SetActive(false);
        level_complete_mode.SetActive(true);
        next_level_btn.SetActive(false);
        if (!isTime_Based && !isStunt_Based && !isHealth_Based)
            Star_obj_failed.SetActive(true);
        else if (isStunt_Based)
        {
            if (stunt_obj_failed)
                stunt_obj_failed.SetActive(true);
            stunt_counter.text = (stunt_counter)?(string.Empty + PlayerPrefs.GetInt("isStunt_level")):string.Empty;
        }
        else if (isHealth_Based)
        {
            if (stunt_obj_failed)
                stunt_obj_failed.SetActive(true);
            int health_variable = player_obj_to_retrive.GetComponent<colission>().health;
            int temp_health = PlayerPrefs.GetInt("temp_Health");
            // The integer division happens before the conversion to float, so the percentage is
            // already truncated: health 2 of 3 gives 200 / 3 = 66, not 66.67.
            float current_health_per = (health_variable * 100) / temp_health;
            if (Health_status)
                Health_status.text = string.Empty + current_health_per;

            if (required_Health)
            {
                required_Health.SetActive(true);
            }
        }
        score_lev_complete.text = string.Empty + PlayerPrefs.GetInt("Score", 0);
        veh_crossed_lev_complete.text = string.Empty + set_forward_if_crossed_by_player.vehicle_crossed;
        Time.timeScale = 0;

    }

    /// <summary>
    /// Result for a missed checkpoint: on non-time levels the checkpoint shows as failed while the
    /// star objective shows as met.
    /// </summary>
    public void level_complete_without_checkpoint_obj()
    {

		if(PlayerPrefs.GetInt("adfree") == 0)
		{
		}

        level_complete_texture.SetActive(false);
        level_fail_texture.SetActive(true);

        play_mode.SetActive(false);
        level_complete_mode.SetActive(true);
        next_level_btn.SetActive(false);
        if (!isTime_Based)
        {
            chkpoint_obj_failed.SetActive(true);
            Star_obj_complete.SetActive(true);
        }
        score_lev_complete.text = string.Empty + PlayerPrefs.GetInt("Score", 0);
        veh_crossed_lev_complete.text = string.Empty + set_forward_if_crossed_by_player.vehicle_crossed;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Same as the checkpoint variant, but both objectives show as failed.
    /// </summary>
    public void level_complete_without_both_obj()
    {

		if(PlayerPrefs.GetInt("adfree") == 0)
		{
		}

        level_complete_texture.SetActive(false);
        level_fail_texture.SetActive(true);

        play_mode.SetActive(false);
        level_complete_mode.SetActive(true);
        next_level_btn.SetActive(false);
        if (!isTime_Based)
        {
            chkpoint_obj_failed.SetActive(true);
            Star_obj_failed.SetActive(true);
        }
        score_lev_complete.text = string.Empty + PlayerPrefs.GetInt("Score", 0);
        veh_crossed_lev_complete.text = string.Empty + set_forward_if_crossed_by_player.vehicle_crossed;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Restores timeScale before reloading, because Time.timeScale is global and would otherwise
    /// carry the freeze into the reloaded scene.
    /// </summary>
    public void reset()
    {
        Time.timeScale = 1;
        global_variable_during_play_mode.reset();
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            AudioListener.volume = 1;
        }
        Application.LoadLevel(Application.loadedLevelName);
        hide_native_small_AD();
    }

    public void move_to_menu()
    {
        hide_native_small_AD();
        hide_native_large_AD();
        handle_intro_and_play.ist_time = true;
        global_variable_during_play_mode.reset();
        Time.timeScale = 1;
        Application.LoadLevel("menu");

    }

    /// <summary>
    /// Returns to the menu after unlocking the next level, but only while the scene's build index
    /// is 4 or less; the level number again comes from the last digit of the name.
    /// </summary>
    public void load_next_level()
    {
        hide_native_small_AD();
        hide_native_large_AD();
        handle_intro_and_play.ist_time = true;
        global_variable_during_play_mode.reset();
        Time.timeScale = 1;
        int next_level_num = Application.loadedLevelName[Application.loadedLevelName.Length - 1];
        next_level_num -= 48;
        next_level_num++;
        if (Application.loadedLevel <= 4)
            PlayerPrefs.SetInt("level_" + next_level_num, 1);
        else
            Debug.Log("level 3");
        Application.LoadLevel("menu");
    }

    /// <summary>
    /// Successful revive: hides both revive panels, asks the player's colission component to
    /// restore the bike, and stops the loading-text coroutine.
    /// </summary>
    public void alive_Again()
    {
        Revive_pallet.SetActive(false);
        Revive_inap_pallet.SetActive(false);
        player_obj_to_retrive.GetComponent<colission>().retrive();
        closing_dialogue_();
    }

    public void activate_play_mode()
    {
        play_mode.SetActive(true);
    }

    /// <summary>
    /// Linearly maps val from [srcMin, srcMax] to [dstMin, dstMax] and clamps at both ends; in the
    /// revive countdown, 2.5 s into the 5 s window maps 1→0 to a fill of 0.5.
    /// </summary>
    float MapInterval(float val, float srcMin, float srcMax, float dstMin, float dstMax)
    {
        if (val >= srcMax) return dstMax;
        if (val <= srcMin) return dstMin;
        return dstMin + (val - srcMin) / (srcMax - srcMin) * (dstMax - dstMin);
    }

    /// <summary>
    /// Starts the 5-second revive window: hides the play controls, shows the reason and the
    /// remaining Revive_chance count, and records real time so the countdown ignores timeScale.
    /// </summary>
    public void show_retrive_pallet(string s)
    {
        play_mode.SetActive(false);
        death_message.text = string.Empty +s;
        Revive_pallet.SetActive(true);

        revive_chances.text = string.Empty + PlayerPrefs.GetInt("Revive_chance", 0);
        death_hapned_at = Time.realtimeSinceStartup;
    }

    void reterive()
    {
        // Real time is used because it keeps advancing even when timeScale is 0.
        if (death_hapned_at + 5 > Time.realtimeSinceStartup)
        {
            Revive_bar.fillAmount = MapInterval(Time.realtimeSinceStartup, death_hapned_at, death_hapned_at + 5f, 1, 0);
        }
        else
        {
            // When the window runs out without a choice, the panel closes and the death panel
            // takes over.
            Revive_pallet.SetActive(false);
            death_of_player();
            Debug.Log("reterive failed");
        }
    }

    /// <summary>
    /// Opening the purchase panel hides the revive panel, which stops the countdown in Update.
    /// </summary>
    public void revive_inap()
    {
        Revive_pallet.SetActive(false);
        Revive_inap_pallet.SetActive(true);
    }
    public void revive_inap_purchase_yes()
    {
        Revive_inap_pallet.SetActive(false);
        // After 3 seconds of scaled time, check_func revives the player if Revive_chance is above
        // 0 and otherwise shows the death panel.
        Invoke("check_func", 3);
    }
    public void watch_videoAd()
    {
        // Stops every coroutine started on this component, including an earlier loading animation
        // or end_scoring, so only one loading animation runs.
        StopAllCoroutines();
        StartCoroutine(loading_video());
        AdsManager.Instance.showRewardedUnityApplovin();
    }

    /// <summary>
    /// Animates trailing dots while the rewarded video loads. i rises by 0.05 per frame, so the
    /// loop lasts about 142 frames rather than seconds. Unless closing_dialogue_ stops it first, it
    /// ends by showing a not-found message for one second.
    /// </summary>
    IEnumerator loading_video()
    {
        show_loading_text("please Wait video Loading");
        for (float i = 0; i < 7.1f; i+= 0.05f)
        {
            if (i > 0.1f && i < 0.5f)
                show_loading_text("please Wait video Loading.");
            else if (i > 0.5f && i < 1)
                show_loading_text("please Wait video Loading..");
            else if (i > 1 && i < 1.5f)
                show_loading_text("please Wait video Loading...");
            else if (i > 1.5f && i < 2f)
                show_loading_text("please Wait video Loading.");
            else if (i > 2 && i < 2.5f)
                show_loading_text("please Wait video Loading..");
            else if (i > 2.5f && i < 3)
                show_loading_text("please Wait video Loading...");
            else if (i > 3 && i < 3.5f)
                show_loading_text("please Wait video Loading.");
            else if (i > 3.5f && i < 4)
                show_loading_text("please Wait video Loading..");
            else if (i > 4.5f && i < 5)
                show_loading_text("please Wait video Loading...");
            else if (i > 5 && i < 5.5f)
                show_loading_text("please Wait video Loading.");
            else if (i > 5.5f && i < 6)
                show_loading_text("please Wait video Loading..");
            else if (i > 6.5f && i < 7)
                show_loading_text("please Wait video Loading...");
            yield return new WaitForSeconds(0);
        }
        show_loading_text("Video Not found!");
        yield return new WaitForSeconds(1);
        show_loading_text("");
    }

    void show_loading_text(string text)
    {
        // The null check lets a scene leave loading_video_text unassigned.
        if (loading_video_text)
        {
            loading_video_text.text = text;
        }
    }

    /// <summary>
    /// Declining closes the revive panels and shows the death panel.
    /// </summary>
    public void revive_inap_purchase_no()
    {
        closing_dialogue_();
        death_of_player(); 
    }
    void closing_dialogue_()
    {
        Revive_inap_pallet.SetActive(false);
        Revive_pallet.SetActive(false);
        StopAllCoroutines();
        show_loading_text("");
    }

    void check_func()
    {
        if (PlayerPrefs.GetInt("Revive_chance", 0)> 0)
            alive_Again();
        else
            revive_inap_purchase_no();
    }

    void show_native_medium_AD()
    {
    }

    void hide_native_medium_AD()
    {
    }

    void show_native_large_AD()
    {
    }

    void hide_native_large_AD()
    {
    }

    /// <summary>
    /// The small native ad slot maps to a top-left banner through AdsManager, and hiding it removes
    /// the banner.
    /// </summary>
    void show_native_small_AD()
    {
        AdsManager.Instance.ShowBannerAtTop_left();
    }

    void hide_native_small_AD()
    {
        AdsManager.Instance.HideBanner();
    }
}
