/*
 * Plays the rider's wave and end-of-race animations and chooses the completion screen.
 * player_speed_and_bend calls race_over_anim when the bike stops after a lap. That plays stop_run
 * and schedules check_constraint for when the animation ends. check_constraint fills the star
 * counts and checks level types in order: time, stunt, health, then the star objective. From that
 * it calls level_complete or level_complete_without_stars_obj.
 */
using UnityEngine;
using UnityEngine.UI;

public class play_animations : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Start; colission sets complete_OnHurdles through it on the fifth stunt.
	/// </summary>
	public static play_animations instance;
	[HideInInspector]
	public bool complete_OnHurdles;
	public GameObject anim_obj;
	
	bool check_point_objective_status;
	
	bool Star_objective_status;
	
	public Text star_collected_text;
	
	public Text total_star_text;
	
	public Text checkbox_collected_text;
	
	public Text total_checkbox_text;
	GameObject create_check_point_obj;
	Stars_handler s_handler;
	void Start () {
		instance=this;
		complete_OnHurdles=false;
		s_handler=GameObject.Find("Stars").GetComponent<Stars_handler>();
		
	}
	public void race_over_anim()
	{
		anim_obj.GetComponent<Animation>().Play("stop_run");
		Invoke("check_constraint",anim_obj.GetComponent<Animation>()["stop_run"].length);
		// The checkpoint object exists only on some levels; without it the checkpoint status stays
		// false.
		if(GameObject.Find("create_check_point"))
		{
			create_check_point_obj=GameObject.Find("create_check_point");
		}
		
	}
	public void wave()
	{
		anim_obj.GetComponent<Animation>().Play("waving_hand");
		// Returns to slow_run once the wave animation's length has passed.
		Invoke("stable_again",anim_obj.GetComponent<Animation>()["waving_hand"].length);
	}
	void stable_again()
	{
		anim_obj.GetComponent<Animation>().Play("slow_run");
	}
	void check_constraint()
	{
		if(create_check_point_obj)
		{
		check_point_objective_status=create_check_point_obj.GetComponent<create_check_point>().check_point_obj_cleared();

		}
		Star_objective_status=s_handler.Stars_obj_cleared();

		int collected_star=s_handler.Total_star_collected();
		int total_star=s_handler.Total_star_for_lap();
		
		star_collected_text.text=""+collected_star;
		total_star_text.text="/ "+ total_star;
		if(handle_canvas_while_playing.isTime_Based_level)
		{
			GameObject.Find("Canvas handler").GetComponent<handle_canvas_while_playing>().level_complete();
		}
		else if(handle_canvas_while_playing.isStunt_Based_level)
		{
			if(complete_OnHurdles)
			{
				GameObject.Find("Canvas handler").GetComponent<handle_canvas_while_playing>().level_complete();	
			}
			else
			{
				GameObject.Find("Canvas handler").GetComponent<handle_canvas_while_playing>().level_complete_without_stars_obj();
			}
		}
		else if(handle_canvas_while_playing.isHealth_Based_level)
		{
            // Compares the remaining health with the starting health saved as "temp_Health". For
            // example, 4 of 6 is 66.7% and passes, while 3 of 6 is 50% and fails.
            int health = GetComponent<colission>().health;
            int temp = PlayerPrefs.GetInt("temp_Health");
            float total = ((health / (float)temp) * 100);
            if (total >= 60.0f)
			{
				GameObject.Find("Canvas handler").GetComponent<handle_canvas_while_playing>().level_complete();
			}
			else
			{
				GameObject.Find("Canvas handler").GetComponent<handle_canvas_while_playing>().level_complete_without_stars_obj();
			}
		}
		else
		{
			if(Star_objective_status)
			{
				GameObject.Find("Canvas handler").GetComponent<handle_canvas_while_playing>().level_complete();	
			}
			else
			{
				GameObject.Find("Canvas handler").GetComponent<handle_canvas_while_playing>().level_complete_without_stars_obj();
				// Level_2 additionally reports the failed star objective to the star handler.
				if(Application.loadedLevelName=="Level_2")
				{
					s_handler.levl2_failed();
				}
			}
		}
		
	}
}
