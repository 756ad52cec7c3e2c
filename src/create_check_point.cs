/*
 * Spawns checkpoint pickups on the track ahead of the player and counts the ones collected. Start
 * places the first one, and gen_Checkpoint then reschedules itself after a random whole-second
 * delay until Total_checkpoint have been made. Each pickup goes 20 to 40 waypoints past the
 * player's hoMove waypoint, wrapping round the list, 10.5 units above it in one of three lanes.
 * Code elsewhere calls got_Check_point for each pickup collected.
 */
using UnityEngine;
using UnityEngine.UI;

public class create_check_point : MonoBehaviour {

	public GameObject waypoint_parent;
	private Transform pos;
	public int Total_checkpoint;
	private int checkpoint_gen=0;
	public GameObject Checkpoint_prefeb;

	private GameObject obj;
	private int time_to_generate;
	private int Checkpoint_got=0;
	public Text Checkpoint_got_text;
	public GameObject particles;

	public int time_range;
	private float z_pos;
	public GameObject player;

	public int check_point_for_lap;
	public GameObject obj_completed;
	public Text obj_completed_text;

	void Start () {
		
		int temp=player.GetComponent<hoMove>().currentPoint;								// Checkpoint will be generated on 20 to 40 waypoints from player. It will be generated next to waypoints
		temp+=Random.Range (20, 41);					// Difference between player and waypoint is cal as I,e 20 to 40. Then 
		temp=temp% waypoint_parent.transform.childCount;			// We need not more then waypoint_parent.transform.childCount
		// For example, with 60 waypoints, the player at waypoint 50 and an offset of 30, the index
		// 80 wraps to waypoint 20.
		pos=waypoint_parent.transform.GetChild (temp).transform;
		
		int side=Random.Range (0, 3);				// 0 will be left value
		// Lanes are offsets of -14.5, 0 and 14.5 subtracted from the waypoint's world z, each
		// chosen with equal chance.
		if(side==0)
		{
			z_pos=-14.5f;
		}
		else if(side==1)
		{
			z_pos=0f;
		}
		else
		{
			z_pos=14.5f;
		}
		
		obj=Instantiate (Checkpoint_prefeb);
		obj.transform.position=new Vector3(pos.transform.position.x, pos.transform.position.y+10.5f, pos.transform.position.z-z_pos);
		// The pickup takes the waypoint's y and z rotation, with x fixed at 270.
		obj.transform.eulerAngles=new Vector3(270, pos.eulerAngles.y, pos.eulerAngles.z);
		checkpoint_gen+=1;
		
		// Integer Random.Range excludes the upper bound, so time_range 6 gives a delay of 4 to 7
		// seconds.
		time_to_generate=Random.Range (time_range-2, time_range+2);
		Invoke ("gen_Checkpoint", time_to_generate);
	}

	public void got_Check_point()
	{
		Checkpoint_got+=1;					// Changing num of Checkpoint got
		Checkpoint_got_text.text=""+Checkpoint_got;		// Show text

		particles.SetActive (true);					// Open Particles to have entertainment
		Invoke ("deactive_particle", 3);			// Close those particles
		// The banner shows only when the count reaches check_point_for_lap exactly, while
		// check_point_obj_cleared stays true for any count at or above it.
		if (Checkpoint_got == check_point_for_lap) {
									obj_completed_text.text="CheckPoint Objective";
									obj_completed.SetActive(true);
									Invoke ("deactive_obj_completed", 2.5f);
				}
	}

	private void deactive_obj_completed()
	{
		obj_completed.SetActive (false);
	}
	private void deactive_particle()
	{
		particles.SetActive (false);				// Deactivating those particles
	}

	public void readjust_gen_timer()
	{
		// Each call shortens the interval for all later spawns by 2 s.
		time_range-=2;
	}

	private void gen_Checkpoint()
	{
		if (checkpoint_gen < Total_checkpoint) {
						int temp = player.GetComponent<hoMove>().currentPoint;
						temp += Random.Range (20, 41);	
						temp = temp % waypoint_parent.transform.childCount;
						pos = waypoint_parent.transform.GetChild (temp).transform;

						int side = Random.Range (0, 3);
						if (side == 0) {
								z_pos = -14.5f;
						} else if (side == 1) {
								z_pos = 0f;
						} else {
								z_pos = 14.5f;
						}

						obj = Instantiate (Checkpoint_prefeb);
						obj.transform.position = new Vector3 (pos.transform.position.x, pos.transform.position.y + 10.5f, pos.transform.position.z - z_pos);
						obj.transform.eulerAngles = new Vector3 (270, pos.eulerAngles.y, pos.eulerAngles.z);
						checkpoint_gen += 1;
		
						time_to_generate = Random.Range (time_range - 2, time_range + 2);
						Invoke ("gen_Checkpoint", time_to_generate);
				}
	}

	public bool check_point_obj_cleared()
	{
		if (Checkpoint_got>=check_point_for_lap)
			return true;
		else 
			return false;
	}

	public int Total_check_point_collected()
	{
		return Checkpoint_got;
	}
	/// <summary>
	/// Returns the spawn cap Total_checkpoint, not check_point_for_lap.
	/// </summary>
	public int Total_check_point_for_lap()
	{
		return Total_checkpoint;
	}
}
