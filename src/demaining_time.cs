/*
 * Shows the time left until midnight as hours, minutes and seconds without zero padding. For
 * example, at 14:30:15 it reads "9 : 29 : 44".
 */
using UnityEngine;
using UnityEngine.UI;

public class demaining_time : MonoBehaviour {

	private int h;
	private int m;
	private int s;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		h = System.DateTime.Now.Hour;
		m = System.DateTime.Now.Minute;
		s = System.DateTime.Now.Second;

		h = 23 - h;
		m = 59 - m;
		s = 59 - s;
		gameObject.GetComponent<Text> ().text = "" + h + " : " + m + " : " + s;
		
	}
}
