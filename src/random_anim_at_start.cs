/*
 * Plays one randomly chosen intro clip on this object, then shows either a one-time help overlay
 * or the start display. Only after that does the parent's BoxCollider become a trigger again. The
 * play_help preference records that help was shown, so the help path runs on the first play only.
 * Invoke calls chain the steps: help stays for 5 s and then hands over to the same start routine
 * that returning players reach directly.
 */
using UnityEngine;

public class random_anim_at_start : MonoBehaviour {

    public int total_anim;
		public string[] animations;
		public GameObject Start_cat;
		private int array_index;
	public GameObject level_1_sound;

	public GameObject help_cat;
	public GameObject[] help_nested_cat;

	private Animation this_anim;

	// Use this for initialization
	void Start () {

		if (!PlayerPrefs.HasKey ("play_help")) {
			PlayerPrefs.SetInt("play_help",0);
		}

		if (transform.gameObject.GetComponent<Animation> () != null) {
			this_anim=transform.gameObject.GetComponent<Animation>();
		}

		array_index = 0;
		
		animations = new string[total_anim];		// Generate array of strings to have Animation attached to this object
		transform.parent.GetComponent<BoxCollider>().isTrigger = false;

		// Names are stored in the order the Animation component enumerates its states. The random
		// index later spans all total_anim slots, so total_anim should not exceed the number of
		// clips.
		foreach (AnimationState  state in transform.GetComponent<Animation>()) {
			if (array_index < total_anim) {
				animations[array_index]=state.name;
				array_index++;
			}
		}
		// All animation is saved
		int val=Random.Range(0, total_anim);
		this_anim.Play(animations[val]);

		string name=animations[val];

		if (PlayerPrefs.GetInt ("play_help",0) == 0) {
			// First-time players wait the clip length plus 2 s; for example, a 3 s clip schedules
			// help at 5 s.
			Invoke ("active_help_cat", this_anim[name].length+2f);
		} else {
			Invoke ("active_start_cat", this_anim[name].length);
		}
	}

	private void active_help_cat(){
        PlayerPrefs.SetInt("play_help", 1);
        help_cat.SetActive (true);
		help_nested_cat [0].SetActive (true);
		Invoke ("deactive_help_cat", 5.0f);
		// Collision is enabled 1 s into the help, and again by active_start_cat once the help
		// closes.
		Invoke ("can_collide", 1.0f);

		Start_cat.SetActive (true);
	}

	private void deactive_help_cat(){
		help_nested_cat [0].SetActive (false);
		help_cat.SetActive (false);
		active_start_cat ();
	}

	private void active_start_cat(){
		level_1_sound.GetComponent<sounds>().play_game_play_commentry (1);
		Start_cat.SetActive (true);
		Invoke ("can_collide", 0.25f);
	}

	private void can_collide(){
		transform.parent.GetComponent<colission>().get_health_bar();
		transform.parent.GetComponent<BoxCollider>().isTrigger = true;
	}

	public void lap_complete_anim(){
		int val=Random.Range (0, 3);

		if (val == 0) 
			this_anim.Play("cam_anim_lap_complete");
		else if (val == 1)
			this_anim.Play("cam_anim_lap_complete_2");
		else
			this_anim.Play("cam_anim_lap_complete_3");

	}

}
