/*
 * Spins the pickup about its local x axis at 50 degrees per second.
 */
using UnityEngine;

public class cash_rotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (50 * Time.deltaTime, 0, 0);
	}
}
