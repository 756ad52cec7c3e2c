/*
 * Enables Show_turning_heavy on an object tagged opponent_turn while it is inside this trigger and
 * disables it on exit.
 */
using UnityEngine;

public class enable_bike_turning : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag=="opponent_turn"){
			col.gameObject.GetComponent<Show_turning_heavy>().enabled=true;
		}
	}
	
	void OnTriggerExit(Collider col){
		if (col.gameObject.tag=="opponent_turn"){
			col.gameObject.GetComponent<Show_turning_heavy>().enabled=false;
		}
	}
}
