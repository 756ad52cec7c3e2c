/*
 * Handles what happens when the rider's trigger collider touches things along the track. Pickups
 * update PlayerPrefs counters and the UI, stunt markers play a random stunt animation, and ramps
 * switch to a random ramp camera and slow time. Traffic and static hurdles cost health or use up
 * the shield. A fatal hit hands off to player_speed_and_bend.death, whose Update later calls
 * play_retrive_anim once the bike stops, and retrive restores health, fuel and the main camera.
 * The death and lap_complete_flag fields block all trigger handling while either is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class colission : MonoBehaviour {
	
	/// <summary>
	/// Current hit points; Start and retrive set it to 6, 8 or 10 from the saved "Health" setting,
	/// and hits and packs change it by one.
	/// </summary>
	public int health;

	[HideInInspector]
	public int temp_health;

	public GameObject homove_obj;
    [SerializeField]
    private Camera Main_Camera;
	public GameObject play_death_sound_obj;
	public sounds play_death_sound_Script;
	/// <summary>
	/// A shield absorbs exactly one traffic or static-hurdle hit and is then cleared.
	/// </summary>
	public bool have_shield;
	public GameObject bike;
	public GameObject biker;
	public GameObject health_pallet;
	public GameObject game_play_sound;
	public sounds game_play_sound_script;

	public GameObject anim_obj;
	private Animation anim_comp;
	
	public bool death;
	public bool lap_complete_flag;

	public GameObject fuel_from_canvas;
	public GameObject del;
	
	public GameObject shield;
	public GameObject score_of_stunt;
	public GameObject[] ramp_cameras;
	[Range(0,6)]
	[SerializeField]
	private int numOf_RampGroup=4;
	/// <summary>
	/// Counts ramp entries and selects which pair of ramp cameras random_camera may switch to; it
	/// returns to 0 after numOf_RampGroup ramps.
	/// </summary>
	private int ramp_number;
	/// <summary>
	/// Time scale captured on ramp entry, so leaving the ramp can restore a boost or slow-motion
	/// time scale.
	/// </summary>
	private float time_scaleValue;

	/// <summary>
	/// Most recent crowd AudioSource entered; disable_audio switches it off again.
	/// </summary>
	private AudioSource audio_comp;


	public bool isStunt_level;
	public Text stunt_counter;
	/// <summary>
	/// Stunt pickups collected this run; reaching 5 on a stunt level ends the lap.
	/// </summary>
	private int stunt_counter_val;

	public Text health_percent_text;
	private bool ishealth_level;
	/// <summary>
	/// Denominator for the on-screen health percentage; it equals the starting health.
	/// </summary>
	private int total_health;

	void Start () {
		stunt_counter_val=0;
		// The "isStunt_level" key holds the stunt count; both branches write 0 here because the
		// counter was just reset.
		if(!PlayerPrefs.HasKey("isStunt_level"))
		{
			PlayerPrefs.SetInt("isStunt_level",0);
		}
		else
		{
			PlayerPrefs.SetInt("isStunt_level",stunt_counter_val);
		}
		// Only the values 10 and 8 are honoured; any other saved value, including a missing key,
		// gives 6.
		if(PlayerPrefs.GetInt("Health",6)==10)
		{
			health=10;
		}
		else if(PlayerPrefs.GetInt("Health",6)==8)
		{
			health=8;
		}
		else
		{
			health=6;
		}
		temp_health=health;
		total_health=temp_health;
		PlayerPrefs.SetInt("temp_Health",temp_health);
		have_shield=false;
		game_play_sound=GameObject.FindWithTag("Sound");
		lap_complete_flag=false;
		death=false;
		if(play_death_sound_obj)
		play_death_sound_Script=play_death_sound_obj.GetComponent<sounds>();
		else
		Debug.Log("play_death_sound_obj not found");
		
		anim_comp=anim_obj.GetComponent<Animation>();
		if(game_play_sound)
		game_play_sound_script=game_play_sound.GetComponent<sounds>();
		else
		Debug.Log("game_play_sound not found");
        if (!Main_Camera)
        {
            Main_Camera = GameObject.Find("MainCamera").GetComponent<Camera>();
        }
        // Only Level_3 shows the health percentage text.
        if (Application.loadedLevelName == "Level_3")
        {
            ishealth_level = true;
        }
        show_health_perecent();
	}
	public void get_health_bar()
	{
		health_pallet=GameObject.FindWithTag("Health");
	}
	
	void deactive_fuel_from_canvas()
	{
		fuel_from_canvas.SetActive(false);
	}
	/// <summary>
	/// Counts a stunt only on stunt levels. The fifth one switches the player to lap-complete and
	/// sets complete_OnHurdles, so check_constraint grants the full completion.
	/// </summary>
	void count_stunts()
	{
		if(isStunt_level)
		{
			stunt_counter_val++;
			stunt_counter.text=(stunt_counter!=null)?stunt_counter_val.ToString():"0";
			PlayerPrefs.SetInt("isStunt_level",stunt_counter_val);
			if(stunt_counter_val>=5)
			{
				player_speed_and_bend.instance.complete_effect();
				play_animations.instance.complete_OnHurdles=true;
			}
		}
	}
	/// <summary>
	/// Tags are tested in order, and the traffic test reaches two parents up, so it runs only when
	/// no earlier tag matched.
	/// </summary>
	void OnTriggerEnter(Collider obj)
	{
		if(!lap_complete_flag && !death)
		{
			if(obj.transform.tag=="Revive")
			{
				Destroy(obj.transform.parent.gameObject);
				PlayerPrefs.SetInt("Revive_chance",(PlayerPrefs.GetInt("Revive_chance",0)+1));
				game_play_sound_script.play_something_got_commentry(5);
			}
			else if(obj.transform.tag=="Stunt")
			{
				
				count_stunts();
				obj.transform.parent.gameObject.SetActive(false);
				score_of_stunt.SetActive(true);
				Invoke("deactive_Stunt_score",2f);
				PlayerPrefs.SetInt("Score",(PlayerPrefs.GetInt("Score",0)+50));
				// Random.Range with ints excludes the upper bound, so 0, 1 and 2 are equally
				// likely.
				int index=Random.Range(0,3);
				if(index==0)
				{
					anim_comp.Play("stunt 2");
					// Cancelling first stops an earlier pending stable_again from cutting the new
					// stunt animation short.
					CancelInvoke("stable_again");
					Invoke("stable_again",anim_comp["stunt 2"].length);
				}
				else if(index==1)
				{
					anim_comp.Play("stunt 4");
					CancelInvoke("stable_again");
					Invoke("stable_again",anim_comp["stunt 4"].length);
				}
				else
				{
					anim_comp.Play("stunt 5");
					CancelInvoke("stable_again");
					Invoke("stable_again",anim_comp["stunt 5"].length);

				}
				GameObject.Find("stunt_generator").GetComponent<stunt_prefeb_generator>().reset_position();
				game_play_sound_script.play_something_got_commentry(9);
			}
			else if(obj.transform.tag=="Boost")
			{
				Destroy(obj.transform.parent.gameObject);
				PlayerPrefs.SetInt("boost_motion",(PlayerPrefs.GetInt("boost_motion",0)+1));
				game_play_sound_script.play_something_got_commentry(6);
				gameObject.GetComponent<swipe>().got_boost_pickup();
				PlayerPrefs.SetInt("no_more_boost",1);
			}
			else if(obj.transform.tag=="Slow_motion")
			{
				Destroy(obj.transform.parent.gameObject);
				PlayerPrefs.SetInt("slow_motion",(PlayerPrefs.GetInt("slow_motion",0)+1));
				game_play_sound_script.play_something_got_commentry(6);
				gameObject.GetComponent<swipe>().got_slowmotion_pickup();
				PlayerPrefs.SetInt("no_more_slowmotion",1);
			}
			else if(obj.transform.tag=="Check_point")
			{
				Destroy(obj.transform.parent.gameObject);
				GameObject.Find("create_check_point").GetComponent<create_check_point>().got_Check_point();
				game_play_sound_script.play_something_got_commentry(0);
			}
			else if(obj.transform.tag=="Fuel")
			{
				// Refuels by 0.1 only while below 1, so the tank can go slightly over full; for
				// example, 0.95 becomes 1.05. The fuel object is not removed.
				if(transform.parent.GetComponent<fueling>().fuel_amount<1)
				{
					transform.parent.GetComponent<fueling>().fuel_amount+=0.1f;
				}

				// The fueling UI animation restarts only when it is not already showing, so
				// repeated pickups do not stack timers.
				if(!fuel_from_canvas.activeInHierarchy)
				{
					fuel_from_canvas.SetActive(true);
					play_death_sound_Script.play_something_got_commentry(4);
					Invoke("deactive_fuel_from_canvas",fuel_from_canvas.GetComponent<Animation>()["fueling"].length);
				}
			}
			else if(obj.transform.tag=="Shield")
			{
				Destroy(obj.transform.parent.gameObject);
				have_shield=true;
				shield.SetActive(true);
				play_death_sound_Script.play_something_got_commentry(3);
			}
			else if(obj.transform.tag=="Health_pack")
			{
				// A pack is used only when health is below the saved maximum; at full health it
				// stays on the track.
				if(health<PlayerPrefs.GetInt("Health",6))
				{
					Destroy(obj.transform.parent.gameObject);
					GameObject.FindWithTag("Health").GetComponent<deaactive_health_patch>().inc_health();
					health=health+1;
					show_health_perecent();
					play_death_sound_Script.play_something_got_commentry(2);
				}
			}
			else if(obj.transform.tag=="Star")
			{
				Destroy(obj.transform.parent.gameObject);
				GameObject.Find("Stars").GetComponent<Stars_handler>().got_Star();
				play_death_sound_Script.play_something_got_commentry(1);
			}
			else if(obj.transform.tag=="Static_hurdle")
			{
				// Without a shield, a static hurdle kills outright whatever health is left; with
				// one, only the shield is lost.
				if(!have_shield)
				{
					Vibration.Vibrate(100);
					health=0;
					health_pallet.GetComponent<deaactive_health_patch>().dec_health_complete();
					play_death_sound_Script.play_player_action_sound(1);
					anim_comp.Play("death");
					CancelInvoke("stable_again");
					gameObject.GetComponent<player_speed_and_bend>().death();
					death=true;
				}
				else 
				{
					play_death_sound_Script.play_player_action_sound(0);
					Vibration.Vibrate(100);
					have_shield=false;
					shield.SetActive(false);
				}
			}
			else if(obj.transform.tag=="ramp_enter")
			{
				ramp_number++;
				random_camera();
			}
			else if(obj.transform.tag=="ramp_exit")
			{
				
				disable_otherCam();
			}
			else if(obj.transform.parent.parent.tag!=null && obj.transform.parent.parent.tag == "Traffic")
			{
				if(!have_shield)
				{
					Vibration.Vibrate(100);
					health=health-1;
					show_health_perecent();
					health_pallet.GetComponent<deaactive_health_patch>().dec_health_by_one();
					
					if(health>0)
					{
						play_death_sound_Script.play_player_action_sound(0);
						anim_comp.Play("dangle");
						CancelInvoke("stable_again");
						Invoke("stable_again",anim_comp["dangle"].length);
						obj.gameObject.GetComponent<Show_turning_heavy>().enabled=false;
						obj.transform.localEulerAngles=Vector3.zero;
						obj.transform.FindChild("heavy").gameObject.GetComponent<Animation>().Play("death");
						obj.transform.parent.GetComponent<Select_bike>().invoked_func();
					}
					else if(health<=0)
					{
						death=true;
						play_death_sound_Script.play_player_action_sound(1);
						anim_comp.Play("death");
						CancelInvoke("stable_again");
						gameObject.GetComponent<player_speed_and_bend>().death();
						obj.gameObject.GetComponent<Show_turning_heavy>().enabled=false;
						obj.transform.localEulerAngles=Vector3.zero;
						obj.transform.FindChild("heavy").gameObject.GetComponent<Animation>().Play("death");
					}

				}
				else 
				{
					shield.SetActive(false);
					Vibration.Vibrate(100);
					have_shield=false;
				}
			}
			
		}
	}
	void OnTriggerExit(Collider col)
	{
		// Leaving the ramp restores the time scale saved by random_camera while swipe is not in
		// its normal state, and 1 otherwise.
		if(col.gameObject.tag=="ramp_exit")
		{
			if(health>0 && !anim_comp.IsPlaying("death"))
			{
				anim_comp.Play("dangle");
				Invoke("stable_again",anim_comp["dangle"].length);
			}

			if(!gameObject.GetComponent<swipe>().in_normal_state)
			{
				Time.timeScale=time_scaleValue;
			}
			else
			{
				Time.timeScale=1;
			}
			
		}
		else if(col.gameObject.tag=="peoples")
		{
			// Each pass through a crowd restarts a 6-second window before its audio is switched
			// off.
			audio_comp=col.transform.gameObject.GetComponent<AudioSource>();
			audio_comp.enabled=true;
			CancelInvoke("disable_audio");
			Invoke("disable_audio",6f);
		}
	}
	void show_health_perecent()
	{
		if(ishealth_level)
		{
			float health_val=health;
			// Health is converted to float first so the division is not integer division; for
			// example, 5 of 6 shows 83.33333, unrounded.
			float total=((health_val/ total_health) *100 );
			if(health_percent_text)
			{
				health_percent_text.text=total.ToString();
			}
		}
	}
	void disable_audio()
	{
		audio_comp.enabled=false;
		
	}
	/// <summary>
	/// For ramp_number n from 1 to 5, uses ramp_cameras[2n-2] or [2n-1]. Random.Range(1,4) also
	/// yields 3, which matches no case, so the main camera stays on for that ramp. Any other
	/// ramp_number resets it to 0.
	/// </summary>
	public void random_camera()
	{
		time_scaleValue=Time.timeScale;
		
		switch(ramp_number)
		{
		case 1:
			switch(Random.Range(1,4))
			{
			case 1:
			Main_Camera.enabled=false;
				ramp_cameras[0].SetActive(true);
				
				break;
				case 2:
				Main_Camera.enabled=false;
				ramp_cameras[1].SetActive(true);
				
				break;
			}
			break;
		case 2:
			switch(Random.Range(1,4))
			{
			case 1:
				Main_Camera.enabled=false;
				ramp_cameras[2].SetActive(true);
				
				break;
			case 2:
				Main_Camera.enabled=false;
				ramp_cameras[3].SetActive(true);
				
				break;
			}
			break;
		case 3:
			switch(Random.Range(1,4))
			{
			case 1:
				Main_Camera.enabled=false;
				ramp_cameras[4].SetActive(true);
				
				break;
			case 2:
				Main_Camera.enabled=false;
				ramp_cameras[5].SetActive(true);
				
				break;
			}
			break;
		case 4:
			switch(Random.Range(1,4))
			{
			case 1:
				Main_Camera.enabled=false;
				ramp_cameras[6].SetActive(true);
				
				break;
			case 2:
				Main_Camera.enabled=false;
				ramp_cameras[7].SetActive(true);
				
				break;
			}
			break;
		case 5:
			switch(Random.Range(1,4))
			{
			case 1:
				Main_Camera.enabled=false;
				ramp_cameras[8].SetActive(true);
				
				break;
			case 2:
				Main_Camera.enabled=false;
				ramp_cameras[9].SetActive(true);
				
				break;
			}
			break;
		default:
			ramp_number=0;
			break;
		}
		
		// With the default of 4, the fourth ramp uses cameras 6 or 7 and the counter then wraps,
		// so the next ramp is ramp 1 again.
		if(ramp_number==numOf_RampGroup)
		{
			ramp_number=0;
		}
		
		// Time slows to 0.35 on every ramp, even when no ramp camera was chosen.
		Time.timeScale=0.35f;
		
	}
	/// <summary>
	/// Called on entering ramp_exit and from retrive, so the main camera is always back after a
	/// ramp or a revive.
	/// </summary>
	public void disable_otherCam()
	{
		Main_Camera.enabled=true;
		for(int i=0;i<ramp_cameras.Length;i++)
		{
			ramp_cameras[i].SetActive(false);
		}
		
	}
	void stable_again()
	{
		anim_comp.Play("slow_run");
	}
	/// <summary>
	/// Called by player_speed_and_bend once the bike has stopped; with fuel left the rider climbs
	/// back at 1.5x speed, otherwise stop_run plays.
	/// </summary>
	public void play_retrive_anim()
	{
		if(transform.parent.GetComponent<fueling>().fuel_amount>0)
		{
			anim_comp["back_to_bike"].speed=1.5f;
			anim_comp.Play("back_to_bike");
		}
		else
		{
			anim_comp.Play("stop_run");
		}

	}
	public void retrive()
	{
		anim_comp.Play("start_run");
		// Health is reset to the same 10, 8 or 6 choice as Start.
		health_pallet.GetComponent<deaactive_health_patch>().reset_health();
		
		if(PlayerPrefs.GetInt("Health",6)==10)
		{
			health=10;
		}
		else if(PlayerPrefs.GetInt("Health",6)==8)
		{
			health=8;
		}
		else
		{
			health=6;
		}
		
		death=false;
		// Refilling and re-enabling fueling, and restoring the collider as a trigger, undo what
		// fueling does when the tank runs dry.
		transform.parent.GetComponent<fueling>().fuel_amount=1;
		transform.parent.GetComponent<fueling>().enabled=true;
		gameObject.GetComponent<player_speed_and_bend>().alive_again();
		gameObject.GetComponent<BoxCollider>().isTrigger=true;
		Invoke("stable_again",anim_comp["start_run"].length);
		disable_otherCam();
		show_health_perecent();
    }
    void deactive_Stunt_score()
    {
        score_of_stunt.SetActive(false);
    }
}
