/*
 * Makes this object trail player_homove_parent each frame by easing its rotation and position
 * toward it. The x and z angles close 3×deltaTime of the gap per frame, yaw 2×deltaTime and
 * position 5×deltaTime; for example, at 60 fps position closes about 8% per frame.
 */
using UnityEngine;

public class follow_homove_obj : MonoBehaviour {
	
	public GameObject player_homove_parent;

	void Start () {
	
	}

	void Update () {
		transform.eulerAngles=new Vector3(Mathf.LerpAngle(transform.eulerAngles.x,player_homove_parent.transform.eulerAngles.x,3*Time.deltaTime),
	                                  Mathf.LerpAngle(transform.eulerAngles.y,player_homove_parent.transform.eulerAngles.y,2*Time.deltaTime),
                                      Mathf.LerpAngle(transform.eulerAngles.z,player_homove_parent.transform.eulerAngles.z,3*Time.deltaTime));
		transform.position=new Vector3(Mathf.Lerp(transform.position.x,player_homove_parent.transform.position.x,5*Time.deltaTime),
		                               Mathf.Lerp(transform.position.y,player_homove_parent.transform.position.y,5*Time.deltaTime),
		                               Mathf.Lerp(transform.position.z,player_homove_parent.transform.position.z,5*Time.deltaTime));
	
	}
}
