/*
 * Spawns shield pickups without end at random intervals, each 20 to 40 waypoints ahead of the
 * player in one of three lanes, 2 units above the waypoint with zero rotation.
 */
using UnityEngine;

public class shield_gen : MonoBehaviour {

	public GameObject waypoint_parent;
	private GameObject obj;
	public GameObject Health_prefeb;
	private int timer;
	private float z_pos;
	private Transform pos;
	public GameObject player;
	public int min_time;
	public int max_time;
	void Start () {
	
		// Integer Random.Range excludes max_time, so min 5 and max 10 give a delay of 5 to 9
		// seconds.
		timer=Random.Range(min_time, max_time);
		Invoke("gen_shield", timer);
	}

	void gen_shield()
	{	
		int temp=player.GetComponent<hoMove>().currentPoint;								// Shield will be generated on 20 to 40 waypoints from player. It will be generated next to waypoints
		temp+=Random.Range (20, 41);					// Difference between player and waypoint is cal as I,e 20 to 40. Then 
		temp=temp% waypoint_parent.transform.childCount;			// We need not more then waypoint_parent.transform.childCount
		// For example, with 100 waypoints, the player at waypoint 95 and an offset of 30, the
		// index 125 wraps to waypoint 25.
		pos=waypoint_parent.transform.GetChild (temp).transform;
		
		int side=Random.Range (0, 3);				// 0 will be left value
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
		
		obj=Instantiate (Health_prefeb);
		// Unlike cash and checkpoints, the shield ignores the waypoint's rotation.
		obj.transform.eulerAngles=new Vector3(0, 0, 0);
		obj.transform.position=new Vector3(pos.transform.position.x, pos.transform.position.y+2, pos.transform.position.z-z_pos);
		
		timer=Random.Range (min_time, max_time);
		// There is no count limit, so spawning continues for as long as this component exists.
		Invoke ("gen_shield", timer);			
	}
}
