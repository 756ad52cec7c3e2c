/*
 * Spawns cash pickups on the track ahead of the player and counts the ones collected. Start places
 * the first pickup, and gen_cash then re-invokes itself after a random whole-second delay
 * until Total_cash pickups exist. Each pickup lands 20 to 40 waypoints beyond the player's current
 * hoMove waypoint, wrapping round the waypoint list, in one of three lanes. Code elsewhere calls
 * got_Check_point once per collected pickup, and cash_obj_cleared and the getters report progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class cash_obj : MonoBehaviour {

	public GameObject waypoint_parent;
	private Transform pos;
	public int Total_cash;
	private int cash_gen=0;
	public GameObject cash_prefeb;

	private GameObject obj;
	private int time_to_generate;
	private int num_of_cash_got=0;
	public Text cash_got_text;
	public GameObject particles;

	public int time_range;
	private float z_pos;
	public GameObject player;

	public int cash_for_lap;
	public GameObject obj_completed;
	public Text obj_completed_text;

	void Start () {

		int temp=player.GetComponent<hoMove>().currentPoint;								// Cash will be generated on 20 to 40 waypoints from player. It will be generated next to waypoints
		temp+=Random.Range (20, 41);					// Difference between player and waypoint is cal as I,e 20 to 40. Then 
		temp=temp% waypoint_parent.transform.childCount;			// We need not more then waypoint_parent.transform.childCount
		// For example, with 100 waypoints, the player at waypoint 90 and an offset of 25, the
		// index 115 wraps to waypoint 15.
		pos=waypoint_parent.transform.GetChild (temp).transform;
		
		int side=Random.Range (0, 3);				// 0 will be left value
		// The lane offset is subtracted from the waypoint's world z, so lanes sit 14.5 units apart
		// along world z whichever way the track runs.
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
		
		obj=Instantiate (cash_prefeb);
		obj.transform.position=new Vector3(pos.transform.position.x, pos.transform.position.y+6.75f, pos.transform.position.z-z_pos);
		obj.transform.eulerAngles=new Vector3(270, pos.eulerAngles.y, pos.eulerAngles.z);
		cash_gen+=1;
		
		// Integer Random.Range excludes the upper bound, so time_range 10 gives a delay of 8 to 11
		// seconds.
		time_to_generate=Random.Range (time_range-2, time_range+2);
		Invoke ("gen_cash", time_to_generate);
	}

	public void got_Check_point()
	{
		num_of_cash_got+=1;					// Changing num of cash got
		cash_got_text.text=""+num_of_cash_got;		// Show text

		particles.SetActive (true);					// Open Particles to have entertainment
		Invoke ("deactive_particle", 3);			// Close those particles
		// The banner shows only when the count equals cash_for_lap exactly, so it appears once.
		// cash_obj_cleared uses >= and stays true after that.
		if (num_of_cash_got == cash_for_lap) {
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

	private void gen_cash()
	{
		if (cash_gen < Total_cash) {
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

						obj = Instantiate (cash_prefeb);
						obj.transform.position = new Vector3 (pos.transform.position.x, pos.transform.position.y + 6.75f, pos.transform.position.z - z_pos);
						obj.transform.eulerAngles = new Vector3 (270, pos.eulerAngles.y, pos.eulerAngles.z);
						cash_gen += 1;
		
						time_to_generate = Random.Range (time_range - 2, time_range + 2);
						Invoke ("gen_cash", time_to_generate);
				}
	}

	public bool cash_obj_cleared()
	{
		if (num_of_cash_got>=cash_for_lap)
			return true;
		else 
			return false;
	}

	public int Total_cash_collected()
	{
		return num_of_cash_got;
	}
	/// <summary>
	/// Returns the spawn cap Total_cash, not cash_for_lap.
	/// </summary>
	public int Total_cash_for_lap()
	{
		return Total_cash;
	}
}
