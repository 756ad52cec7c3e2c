/*
 * Plays the start animation on anim_obj at 0.9 speed. Otherwise it then switches to slow_run. For
 * level_1_intro it runs a longer intro instead: the camera follower slides in, boom_boom plays,
 * and gameplay is switched on through handle_intro_and_play.
 */
using UnityEngine;
using System.Collections;

public class player_intro_anim : MonoBehaviour {
	
	public GameObject anim_obj;
	public GameObject cam_follow;
	
	public GameObject intro_gameplay_switcher_obj;
	
	public bool level_1_intro;
	// Use this for initialization
	void Start () {
	
	if(level_1_intro){
		anim_obj.GetComponent<Animation>()["start"].speed = 0.9f;
		anim_obj.GetComponent<Animation>().Play("start");
		// The delay is the clip's length minus 0.9 seconds, with no adjustment for the 0.9 speed.
		Invoke("move_cam_follow", anim_obj.GetComponent<Animation> ()["start"].length-0.9f);
		}else{
			anim_obj.GetComponent<Animation>()["start"].speed = 0.9f;
		anim_obj.GetComponent<Animation>().Play("start");
		Invoke("start_move", anim_obj.GetComponent<Animation> ()["start"].length);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void start_move(){
		anim_obj.GetComponent<Animation>().Play("slow_run");
	}
	
	void move_cam_follow(){
		StartCoroutine("move_obj");
		Invoke("boom_boom_anim",3.1f);
	}
	IEnumerator move_obj(){
		float obj_z = 158.8f;
		// Moves the follower one unit per frame from z 158.8 until z is no longer above 13.5,
		// which takes 146 frames and ends at 12.8. Then it snaps the follower back to its local
		// origin.
		while(obj_z>13.5f)
		{
			obj_z-=1;
			cam_follow.transform.localPosition = new Vector3(0,3.3f,obj_z);
			cam_follow.transform.localEulerAngles = new Vector3(5f,177f,3f);
	 yield return new WaitForSeconds (0.0f);
		}
		cam_follow.transform.localPosition = new Vector3(0,0,0);
			cam_follow.transform.localEulerAngles = new Vector3(0f,270f,0f);
	}
	
	void boom_boom_anim(){
			anim_obj.GetComponent<Animation>().Play("boom_boom");
			Invoke("Load",2.5f);
	}
	
	void Load(){
		intro_gameplay_switcher_obj.GetComponent<handle_intro_and_play>().Swtich_play_intro();
	}
}
