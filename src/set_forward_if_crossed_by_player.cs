/*
 * Counts the traffic vehicles the player has passed and sets each one ahead again. A pass is told
 * as crossed_by_player tells it: the player comes within 30 units, then gets more than 30 away.
 * The vehicle then moves to the waypoint 20 to 40 past the player's hoMove waypoint, wrapping.
 * vehicle_crossed is what the pause, death and result panels show; it starts at 0 each race.
 */
using UnityEngine;

public class set_forward_if_crossed_by_player : MonoBehaviour {

	public static int vehicle_crossed;
	public GameObject player;
	public GameObject waypoint_parent;
	private bool flag;

	void Start () {
		vehicle_crossed = 0;
		flag = false;
	}

	void Update () {
		if (Vector3.Distance (transform.position, player.transform.position) <= 30) {
			flag = true;
		} else if (flag) {
			flag = false;
			vehicle_crossed++;
			int temp = player.GetComponent<hoMove> ().currentPoint;
			temp += Random.Range (20, 41);
			temp = temp % waypoint_parent.transform.childCount;
			transform.position = waypoint_parent.transform.GetChild (temp).position;
			transform.eulerAngles = waypoint_parent.transform.GetChild (temp).eulerAngles;
		}
	}
}
