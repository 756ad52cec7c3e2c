/*
 * Both reads return the parent's same z angle, so val is always 0 and the child's world rotation
 * is held at zero however the parent spins.
 */
using UnityEngine;

public class child_rotation : MonoBehaviour {

	public GameObject parnet;
	private float val=0f;
	public float minus_from=0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		val = parnet.transform.eulerAngles.z;
			minus_from = parnet.transform.eulerAngles.z;

			val = val - minus_from;
				transform.eulerAngles = new Vector3 (0, 0, val);

	}
}
