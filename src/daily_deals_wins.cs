/*
 * Decides the wheel's prize: the entry of objs nearest to this object wins. Its index picks both
 * the message to type and the PlayerPrefs counter to raise.
 */
using UnityEngine;

public class daily_deals_wins : MonoBehaviour {

	public GameObject[] objs;
	public GameObject win_text;

	void Start () {
	
	}

	public void find_out_daily_deal_wins(){
		// An entry 1000 or more units away can never win; if every entry is that far, index 0
		// wins.
		float min_dis = 1000f;
		int index=0;

		for (int i=0; i<objs.Length;i++) {
			float dist=Vector3.Distance(transform.position,objs[i].transform.position);
			if(dist < min_dis){
				min_dis=dist;
				index=i;
			}
		
		}
		// The order of animated_text's allMessages must match the indices handled below.
		win_text.GetComponent<animated_text>().StartTyping (index);
	
		// Each branch adds to a stored counter, which starts from 0 when its key is absent.
		if (index == 0) {
						// "You Won 1 Slow Motion Icon"; 	
						PlayerPrefs.SetInt ("boost_motion", PlayerPrefs.GetInt ("boost_motion", 0) + 1);	
		} else if (index == 1) {
						// "You Won 2 Extra Rotation Chance"; 
				PlayerPrefs.SetInt ("daily_deals_chances", PlayerPrefs.GetInt ("daily_deals_chances", 0) + 1);
		} else if (index == 2) {
						// "You Won 2 Motion Icon";
						PlayerPrefs.SetInt ("slow_motion", PlayerPrefs.GetInt ("slow_motion", 0) + 2);
		} else if (index == 3) {				
						// "You Won 500 Extra Score";
						PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score", 0) + 500);
		} else if (index == 4) {
						// "You Won 1 Second Change";
						PlayerPrefs.SetInt ("Revive_chance", PlayerPrefs.GetInt ("Revive_chance", 0) + 1);
		} else if (index == 5) {				
						// "You Won 2 Slow Motion Icon";
						PlayerPrefs.SetInt ("boost_motion", PlayerPrefs.GetInt ("boost_motion", 0) + 2 );
		} else if (index == 6) {				
						// "You Won 750 Extra Score";
						PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score", 0) + 750);
		} else if (index == 7) {
						// "You Won 1 Motion Icon";
						PlayerPrefs.SetInt ("slow_motion", PlayerPrefs.GetInt ("slow_motion", 0) + 1 );
		}
	}
}
