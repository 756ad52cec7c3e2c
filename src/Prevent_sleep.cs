/*
 * Reapplies NeverSleep every second so the screen never dims.
 */
using UnityEngine;

public class Prevent_sleep : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InvokeRepeating("_Update",0.1f,1);
	}

	void _Update()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
