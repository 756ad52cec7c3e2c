/*
 * Spawns collectible stars on the track ahead of the player and counts the ones picked up. Start
 * places the first star and schedules gen_Star, which keeps placing stars at random intervals
 * until a cap is reached. got_Star is called per pickup and updates the counter text. Once the
 * lap's star target is hit, it shows a completion banner, and on Level_2 it ends the level with a
 * score of 250 per star. levl2_failed shows the same score when the level fails.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Stars_handler : MonoBehaviour {
	public GameObject waypoint_parent;
	private Transform pos;
	public int total_stars;
	private int stars_gen;
	public GameObject star_prefeb;
	private GameObject obj;
	private int time;
	private int Star_got;
	public Text Star_got_text;
	public Text Star_colected_comp;
	public Text Obtained_points_comp;
	public GameObject particles;
	private float z_pos;
	public GameObject player;
	public int generate_time_min_range;
	public int generate_time_max_range;
	public int stars_for_this_lap;
	public GameObject obj_completed;
	public Text obj_completed_text;
	public Text reasonof_failed_text;
	// Use this for initialization



	void Start () {
		stars_gen = 0;
		// Picks a waypoint 20 to 40 children past the player's current point and wraps with
		// modulo, so from point 95 of 100 an offset of 30 lands on child 25.
		int temp = player.GetComponent<hoMove> ().currentPoint;
		temp = temp + UnityEngine.Random.Range (20, 41);
		temp = temp % waypoint_parent.transform.childCount;
		pos = waypoint_parent.transform.GetChild (temp).transform;
		// Chooses one of three lanes; the offset is subtracted from z, so -14.5 moves the star
		// 14.5 units toward +z.
		temp = UnityEngine.Random.Range (0, 3);
		if (temp == 0) {
			z_pos = -14.50f;
		} else if (temp == 1) {
			z_pos = 0.0f;
		} else {
			z_pos = 14.50f;
		}
		obj = Instantiate (star_prefeb);
		obj.transform.position = new Vector3 (pos.transform.position.x, pos.transform.position.y + 1.50f, pos.transform.position.z - z_pos);
		obj.transform.eulerAngles = Vector3.zero;
		stars_gen++;
		// Integer Random.Range excludes the max, so the delay runs from min to max - 1 whole
		// seconds.
		time = UnityEngine.Random.Range (generate_time_min_range, generate_time_max_range);
		Invoke ("gen_Star", time);
	}

	public void got_Star()
	{
		Star_got++;
		Star_got_text.text = string.Empty + Star_got;
		particles.SetActive (true);
		Invoke ("deactive_particle", 3.0f);
			// The check uses equality, so the banner and level end fire once, when the count
			// reaches the target exactly, and not on later pickups.
			if (Star_got == stars_for_this_lap) {
				obj_completed_text.text = "Star Objective";
				obj_completed.SetActive (true);		
			Invoke ("deactive_obj_completed", 2.5f);	
			
			if (Application.loadedLevelName == "Level_2") {
				display_text ();
				handle_canvas_while_playing.instance.level_complete ();
				player.GetComponent<hoMove> ().Pause ();
			}
		}
	}

	private void display_text()
	{
		// The score is 250 per star; for example, 4 stars store and show 250 * 4 = 1000.
		PlayerPrefs.SetInt ("Obtained_points_comp", 250 * Star_got);
		PlayerPrefs.Save ();
		if (Star_colected_comp) {
			Star_colected_comp.text = Star_got.ToString ();
		}
		if (Obtained_points_comp) {
			Obtained_points_comp.text = "250 * " + Star_got + " = " + (250 * Star_got);
		} else {
			Debug.Log ("Obtained_points_comp not found");
		}

	}

	public void levl2_failed()
	{
		display_text ();
		if (reasonof_failed_text) {
			reasonof_failed_text.gameObject.SetActive (true);
		} else {
			Debug.Log ("reasonof_failed_text not found");
		}
	}

	void deactive_obj_completed()
	{
		obj_completed.SetActive (false);
	}


	void deactive_particle()
	{
		particles.SetActive (false);
	}
	void gen_Star()
	{
		// Start's star is counted too, so at most total_stars + 5 stars are spawned, e.g. 15 for
		// total_stars 10. Once the cap is hit, no further gen_Star is scheduled.
		if (stars_gen < total_stars+5) {
			int temp = player.GetComponent<hoMove> ().currentPoint;
			temp = temp + UnityEngine.Random.Range (20, 41);
				temp = temp % waypoint_parent.transform.childCount;
			pos = waypoint_parent.transform.GetChild (temp).transform;

			temp = UnityEngine.Random.Range (0, 3);
			if (temp == 0) {
				z_pos = -14.50f;
			} else if (temp == 1) {
				z_pos = 0.0f;
			} else {
				z_pos = 14.50f;
			}
			obj = Instantiate (star_prefeb);
			obj.transform.position = new Vector3 (pos.transform.position.x, pos.transform.position.y + 1.50f, pos.transform.position.z - z_pos);
			obj.transform.eulerAngles = Vector3.zero;
			stars_gen++;
			time = UnityEngine.Random.Range (generate_time_min_range, generate_time_max_range);
			Invoke ("gen_Star", time);

		}
	}


	public Boolean Stars_obj_cleared()
	{
		// Uses >= so the objective stays cleared when more stars than needed were picked up.
		if (Star_got >= stars_for_this_lap) {
			return true;
		}
		return false;
	}

	public int Total_star_collected()
	{
		return Star_got;
	}

	public int Total_star_for_lap()
	{
		return total_stars;
	}
}
