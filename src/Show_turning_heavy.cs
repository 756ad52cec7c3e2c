/*
 * Leans a traffic bike: while enabled it eases its local z angle toward turn_angle, as
 * player_speed_and_bend leans the rider. colission turns it off and zeroes the angles on a hit.
 */
using UnityEngine;

public class Show_turning_heavy : MonoBehaviour {

	public int turn_angle;

	void Update () {
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, Mathf.LerpAngle (transform.localEulerAngles.z, turn_angle, 4 * Time.deltaTime));
	}
}
