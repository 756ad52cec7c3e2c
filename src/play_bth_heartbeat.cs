/*
 * Runs a countdown over three_two_one. Index 0 is shown at start only if at_intro_seen, index 1
 * replaces it after 3.2 seconds and index 2 after a further 2.2 seconds. Each step shows one entry
 * and hides the rest.
 */
using UnityEngine;

public class play_bth_heartbeat : MonoBehaviour {

	float a;
	float r,g,b;
	bool dec_alpha;
	bool inc_alpha;
	
	public float change;
	// Use this for initialization
	
	public bool at_intro_seen;
	int num;
	public GameObject[] three_two_one;
	void Start () {
		num = 0;
		if(at_intro_seen){
			three_two_one[num].SetActive(true);
		}
		
		Invoke("one", 3.2f);
	}
	
	void one(){
		num = 1;
		Invoke("two", 2.2f);
		
		switch_count();
	}
	
	void two(){
		num = 2;
		
		switch_count();
	}
	
	void switch_count(){
		foreach (GameObject item in three_two_one)
         {
             if (item == three_two_one[num])
             {
                 item.SetActive(true);
             }
             else
             {
                 item.SetActive(false);
             }
         }
		}
	
}
