/*
 * Moves this object along the children of waypoint_parent, in order, at speed units per second,
 * turned to face the waypoint it heads for. After the last waypoint it goes back to the first, so
 * the track is a loop and each round is a lap.
 */
using UnityEngine;

public class hoMove : MonoBehaviour {

	public GameObject waypoint_parent;
	public int currentPoint;
	public float speed;
	bool paused;

	void Update () {
		if (paused)
			return;
		Transform target = waypoint_parent.transform.GetChild (currentPoint);
		Vector3 to_target = target.position - transform.position;
		transform.LookAt (target);
		if (to_target.magnitude <= speed * Time.deltaTime) {
			transform.position = target.position;
			currentPoint = (currentPoint + 1) % waypoint_parent.transform.childCount;
		} else {
			transform.position += to_target.normalized * speed * Time.deltaTime;
		}
	}

	public void ChangeSpeed(float value)
	{
		speed = value;
	}

	public void Pause()
	{
		paused = true;
	}

	public GameObject get_current_way_point()
	{
		return waypoint_parent.transform.GetChild (currentPoint).gameObject;
	}

	/// <summary>
	/// The waypoint after the current one, so the camera begins a turn one waypoint ahead.
	/// </summary>
	public GameObject get_way_point_for_cam()
	{
		return waypoint_parent.transform.GetChild ((currentPoint + 1) % waypoint_parent.transform.childCount).gameObject;
	}
}
