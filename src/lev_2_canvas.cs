/*
 * Shows the three_two_one objects one at a time from index 0, hiding each one and showing the next
 * every 2 seconds.
 */
using UnityEngine;

public class lev_2_canvas : MonoBehaviour {

	public GameObject[] three_two_one;

	int num;
	// Use this for initialization
	void Start () {
		num = 0;
		three_two_one[num].SetActive(true);
		
		Invoke("show_next_count",2.0f);
	}
	
	void show_next_count(){
		if(num<=2) {
			three_two_one[num].SetActive(false);
			
			num++;
			three_two_one[num].SetActive(true);
			
			Invoke("show_next_count",2.0f);
		}
	}
}
