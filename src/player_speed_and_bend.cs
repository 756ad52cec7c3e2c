/*
 * Drives the rider's speed along a hoMove path and leans rotation_obj, using a state machine with
 * alive, death, lap_complete and out_of_fuel states. In the alive state each frame reads hoMove's
 * current waypoint. Waypoints named "r" or "l" ease the speed toward turn_speed and lean the
 * model, "w" starts a wave, and any other name eases toward straight_speed. The other states brake
 * to zero and then open the retry panel or the race-over animation once. colission and fueling
 * switch states through the public methods, and boost_up, slow and normal shift straight_speed.
 */
using UnityEngine;

public class player_speed_and_bend : MonoBehaviour {

	/// <summary>
	/// Assigned in Start; colission calls complete_effect through it.
	/// </summary>
	public static player_speed_and_bend instance;
	public GameObject player_homove_parent;
	GameObject way_point;
	hoMove hm;
	float current_speed;
	bool isComplete_fromStunt;

	public enum state
	{
		alive,
		death,
		lap_complete,
		out_of_fuel
	}
	
	public int turn_angle;
	public bool at_turn;
	public state current_state;

	public int turn_speed;
	public int straight_speed;
	public int turn_reduction;
	public int acceleration;

	public GameObject rotation_obj;

	public GameObject cam_follow;
	public bool second_lev;

	public Light brakeLight;

    /// <summary>
    /// straight_speed saved by the latest boost_up or slow, which normal restores.
    /// </summary>
    int straight_speed_bef_boost;


    void Start () {
		instance=this;
		isComplete_fromStunt=false;
		hm=player_homove_parent.transform.GetComponent<hoMove>();
		current_state=state.alive;
		cam_follow=GameObject.FindWithTag("Cam_follow");
        straight_speed_bef_boost = straight_speed;

	}
	
	void Update () {

		if(current_state==state.alive)
		{
			way_point=hm.get_current_way_point();
			
			if(way_point.transform.name=="r")
			{
				at_turn=true;
				current_speed=hm.speed;
				// Above turn_speed the bike loses turn_reduction per second, otherwise it gains
				// acceleration, so speed settles around turn_speed.
				if(current_speed>turn_speed)
				{
					current_speed-=turn_reduction*Time.deltaTime;
				}
				else
				{
					current_speed+=acceleration*Time.deltaTime;
				}
				hm.ChangeSpeed(current_speed);
                // For "r" the lean eases toward 360-turn_angle; LerpAngle takes the short way, so
                // turn_angle 20 leans to -20, mirroring "l".
                rotation_obj.transform.localEulerAngles=new Vector3(rotation_obj.transform.localEulerAngles.x,Mathf.LerpAngle(rotation_obj.transform.localEulerAngles.y,0,3*Time.deltaTime),Mathf.LerpAngle(rotation_obj.transform.localEulerAngles.z,360-turn_angle,4*Time.deltaTime));
            }
            else if(way_point.transform.name=="l")
			{
				at_turn=true;
				current_speed=hm.speed;
				if(current_speed>turn_speed)
				{
					current_speed-=turn_reduction*Time.deltaTime;
				}
				else
				{
					current_speed+=acceleration*Time.deltaTime;
				}
				hm.ChangeSpeed(current_speed);
                rotation_obj.transform.localEulerAngles=new Vector3(rotation_obj.transform.localEulerAngles.x,Mathf.LerpAngle(rotation_obj.transform.localEulerAngles.y,0,3*Time.deltaTime),Mathf.LerpAngle(rotation_obj.transform.localEulerAngles.z,turn_angle,4*Time.deltaTime));
            }
            else if(way_point.transform.name=="w")
			{
				// Speed and lean are left unchanged on frames where this waypoint is current.
				gameObject.GetComponent<play_animations>().wave();
				gameObject.GetComponent<activate_waving_waypoint>().set_new_wave_point();
			}
			else
			{
                at_turn = false;
				current_speed=hm.speed;
				// Speed rises below straight_speed and falls above straight_speed+5, leaving a
				// band of 5. For example, with 50, any speed from 50 to 55 is kept.
				if(current_speed<straight_speed)
				{
					current_speed+=acceleration*Time.deltaTime;
				}
				else if(current_speed>straight_speed+5)
				{
					current_speed-=turn_reduction*Time.deltaTime;
				}
				
				hm.ChangeSpeed(current_speed);
				rotation_obj.transform.localEulerAngles=new Vector3(rotation_obj.transform.localEulerAngles.x,
				                                                    Mathf.LerpAngle(rotation_obj.transform.localEulerAngles.y,0,3*Time.deltaTime),
				                                                    Mathf.LerpAngle(rotation_obj.transform.localEulerAngles.z,0,3*Time.deltaTime));
			}
		}
		else if(current_state==state.death)
		{
			rotation_obj.transform.localEulerAngles=new Vector3(rotation_obj.transform.localEulerAngles.x,
			                                                    Mathf.LerpAngle(rotation_obj.transform.localEulerAngles.y,0,3*Time.deltaTime),
			                                                    Mathf.LerpAngle(rotation_obj.transform.localEulerAngles.z,0,3*Time.deltaTime));
			// The eased angles above are overwritten at once, so the rider's lean snaps flat on
			// death.
			rotation_obj.transform.localEulerAngles=Vector3.zero;

			if(current_speed>0)
			{
				// Slows by 40 per second. On the frame the speed drops to zero or below, while
				// hoMove still has the last frame's speed above 0, it is clamped to 0 and the retry
				// panel opens once; later frames see hoMove at 0 so the panel does not open again.
				current_speed-=40*Time.deltaTime;
			}
			if(current_speed<=0 && hm.speed>0)
			{
                current_speed =0;
                GameObject.Find("Canvas handler").GetComponent<handle_canvas_while_playing>().show_retrive_pallet(string.Empty);
				gameObject.GetComponent<colission>().play_retrive_anim();
			}
			hm.ChangeSpeed(current_speed);
		}
		else if(current_state==state.lap_complete)
		{
			// Unlike the death branch, this re-reads hoMove's speed every frame. It brakes at 30
			// per second, so 60 takes about two seconds to reach 0.
			current_speed=hm.speed;
			rotation_obj.transform.localEulerAngles=new Vector3(rotation_obj.transform.localEulerAngles.x,
			                                                    Mathf.LerpAngle(rotation_obj.transform.localEulerAngles.y,0,3*Time.deltaTime),
			                                                    Mathf.LerpAngle(rotation_obj.transform.localEulerAngles.z,0,3*Time.deltaTime));

			if(current_speed>0)
			{
				current_speed-=30*Time.deltaTime;
			}
			if(current_speed<=0 && hm.speed>0)
			{
				current_speed=0;
				gameObject.GetComponent<play_animations>().race_over_anim();
			}
			hm.ChangeSpeed(current_speed);
		}
		else if(current_state==state.out_of_fuel)
		{
			// Setting colission.death every frame makes the rider ignore all triggers while
			// coasting without fuel.
			gameObject.GetComponent<colission>().death=true;
			current_speed=hm.speed;
			rotation_obj.transform.localEulerAngles=new Vector3(rotation_obj.transform.localEulerAngles.x,
			                                                    Mathf.LerpAngle(rotation_obj.transform.localEulerAngles.y,0,3*Time.deltaTime),
			                                                    Mathf.LerpAngle(rotation_obj.transform.localEulerAngles.z,0,3*Time.deltaTime));

			if(current_speed>0)
			{
				current_speed-=30*Time.deltaTime;
			}
			if(current_speed<=0 && hm.speed>0)
			{
				current_speed=0;
				GameObject.Find("Canvas handler").GetComponent<handle_canvas_while_playing>().show_retrive_pallet("Out Of Fuel");
				gameObject.GetComponent<colission>().play_retrive_anim();	
			}
			hm.ChangeSpeed(current_speed);
		}
		
	}
	public void alive_again()
	{
		GetComponent<swipe>().enabled=true;
		current_state=state.alive;
		GameObject.Find("Canvas handler").GetComponent<handle_canvas_while_playing>().activate_play_mode();

	}
	public void death()
	{
		GetComponent<swipe>().enabled=false;
		current_state=state.death;


	}
	public void complete_effect()
	{
		// Reached from the stunt count; unlike lap_complete it leaves swipe enabled and does not
		// set colission.lap_complete_flag.
		current_state=state.lap_complete;
		isComplete_fromStunt=true;
	}
	public void lap_complete()
	{
		GetComponent<swipe>().enabled=false;
		// A crashed rider stays in the death state, but the lap flag is still set so triggers
		// stop.
		if(current_state!=state.death)
		{
			current_state=state.lap_complete;
		}
		gameObject.GetComponent<colission>().lap_complete_flag=true;
		cam_follow.GetComponent<move_camfollow_at_turn>().enabled=false;
		// Turning off move_camfollow_at_turn first keeps it from overriding the fixed 90° yaw.
		cam_follow.transform.localEulerAngles=new Vector3(0,90,0);

	}
	public void lap_complete_animate_cam_follow()
	{
		if(current_state!=state.death)
		{
			cam_follow.GetComponent<random_anim_at_start>().lap_complete_anim();
		}
	}
	public void out_of_fuel()
	{
		GetComponent<swipe>().enabled=false;
		current_state=state.out_of_fuel;

	}
	public void boost_up()
	{
		straight_speed_bef_boost=straight_speed;
		// For example, 50 becomes 110, and normal restores 50.
		straight_speed+=60;
	}
	public void normal()
	{

		straight_speed=straight_speed_bef_boost;
	}
	public void slow()
	{
		// Saves the current value first, so normal undoes the 60 reduction.
		straight_speed_bef_boost=straight_speed;
		straight_speed-=60;
	}

}
