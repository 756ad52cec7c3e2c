/*
 * Counts laps when the player passes within 10 units of a lap marker. Each counted lap raises
 * speed and fuel consumption, plays lap commentary and updates the shared lane values. Revert_flag
 * runs 3 seconds after a counted lap, or at once after the last one. It re-arms the check,
 * switches to the finish lane before the final lap and ends the race after it.
 */
using UnityEngine;
using UnityEngine.UI;
public class lap_complete : MonoBehaviour {
	public bool flag;
	public int Laps_covered;
	public GameObject canvas_handler;
	public GameObject lap_text;
	private Text lap_text_comp;
	public GameObject lap_complete_cube;
	public GameObject player;
	public GameObject level_num_sound;
	public int inc_in_speed;
	public float consuption;
	public int total_Laps;
	public int lane_1_start;
	public int lane_2_start;
	public int lane_3_start;
	public int lane_1_decrease;
	public int lane_2_decrease;
	public int lane_3_decrease;
	public GameObject finish_lane;
	public GameObject continue_lane;

	void Start () {
		flag = false;
		// Starts at 1 because the lap being driven counts; with total_Laps 3, the passes give 2, 3
		// and then 4, which ends the race.
		Laps_covered = 1;
		level_num_sound = GameObject.FindWithTag ("Sound");
		global_variable_during_play_mode.lane_1_diff = lane_1_start;
		global_variable_during_play_mode.lane_2_diff = lane_2_start;
		global_variable_during_play_mode.lane_3_diff = lane_3_start;
		finish_lane.SetActive (false);
		continue_lane.SetActive (true);
		if (lap_text) {
			lap_text_comp = lap_text.GetComponent<Text> ();
		}
	}



		// Update is called once per frame
	void Update () {
		// flag stops the lap being counted again on every frame while the player stays near the
		// marker; Revert_flag clears it.
		if (Vector3.Distance (player.transform.position, lap_complete_cube.transform.position) < 10 && !flag) {
			GameObject.FindWithTag("Player").GetComponent<player_speed_and_bend>().straight_speed +=inc_in_speed;
			GameObject.FindWithTag("Player").GetComponent<player_speed_and_bend>().turn_speed += 15;

			GameObject.FindWithTag("Player").transform.parent.GetComponent<fueling>().fuel_consuption += consuption;
			Laps_covered++;
			flag = true;
				// Plays clip 2 for an ordinary lap, clip 3 when the final lap begins and clip 4
				// once all laps are done.
				if (Laps_covered < total_Laps) {
					level_num_sound.GetComponent<sounds> ().play_game_play_commentry (2);
				} else if (Laps_covered == total_Laps) {
					level_num_sound.GetComponent<sounds> ().play_game_play_commentry (3);
				} else {
					level_num_sound.GetComponent<sounds> ().play_game_play_commentry (4);
				}
			if (Laps_covered <= total_Laps) {
				if (lap_text_comp)
					lap_text_comp.text = string.Empty + Laps_covered;
				global_variable_during_play_mode.update_lane_diff (lane_1_decrease,lane_2_decrease,lane_3_decrease);
				GameObject.FindWithTag("Player").GetComponent<player_speed_and_bend>().lap_complete_animate_cam_follow();
				Invoke ("Revert_flag", 3f);
				fuel_generation.instance.generate ();
			} else {
				// Past the last lap, Revert_flag runs at once, so the race ends without the camera
				// animation or the fuel spawn.
				Revert_flag ();
			}
		}
	}

	void Revert_flag()
	{
		flag = false;
		// When Laps_covered equals total_Laps, the finish lane replaces the continue lane 3
		// seconds after the pass that started the final lap.
		if (Laps_covered > total_Laps) {
			GameObject.FindWithTag("Player").GetComponent<player_speed_and_bend>().lap_complete();
			gameObject.SetActive (false);
		} else if (Laps_covered == total_Laps) {
			finish_lane.SetActive (true);
			continue_lane.SetActive (false);
		}
	}



}
