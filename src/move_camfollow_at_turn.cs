/*
 * Eases this object's local yaw toward a target angle picked from the name of the waypoint that
 * hoMove reports for the camera. The target is 45 degrees for "r", 315 degrees for "l" and 0 for
 * any other name.
 */
using UnityEngine;

public class move_camfollow_at_turn : MonoBehaviour {

    public GameObject homove_obj;
		private GameObject way_point;
		private hoMove hm;
		public int rotate_angle_r;
		public int rotate_angle_l;
		private int timer;
		// Use this for initialization
		void Start () {
			hm=homove_obj.GetComponent<hoMove>();
			// Start overwrites any Inspector values of both angles.
			rotate_angle_r=45;
			rotate_angle_l=315;
			timer=3;
		}
		
		// Update is called once per frame
		void Update () {
		way_point = hm.get_way_point_for_cam ();
		if (way_point.transform.name=="r")
			{
				// With a factor of 3 times deltaTime at 60 fps, each frame closes about 5% of the
				// remaining gap. LerpAngle takes the shorter way round, so 315 is reached by
				// turning left from 0.
				transform.localEulerAngles=new Vector3(transform.localEulerAngles.x,Mathf.LerpAngle(transform.localEulerAngles.y, rotate_angle_r, timer*Time.deltaTime),transform.localEulerAngles.z);
			}
		else if (way_point.transform.name=="l")
			{
			transform.localEulerAngles=new Vector3(transform.localEulerAngles.x,Mathf.LerpAngle(transform.localEulerAngles.y, rotate_angle_l, timer*Time.deltaTime),transform.localEulerAngles.z);
			}
			else
			{
			transform.localEulerAngles=new Vector3(transform.localEulerAngles.x,Mathf.LerpAngle(transform.localEulerAngles.y, 0, timer*Time.deltaTime),transform.localEulerAngles.z);
			}
		}
}
