/*
 * On scene start, shows either the intro or gameplay. A static flag is true only for the first
 * Start in the app session, so later loads go straight to gameplay. Swtich_play_intro makes the
 * same intro-to-gameplay switch when called from outside.
 */
using UnityEngine;

public class handle_intro_and_play : MonoBehaviour {
	
	public GameObject track;
	public GameObject intro;
	public GameObject game_play;

	public static bool ist_time = true;
	
	public GameObject ramps_Collection;
	
	void Awake(){
		// A saved Sound of 0, which is also the default, means sound on.
		if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            AudioListener.volume = 1; // sound on
        }
        else
        {
            AudioListener.volume = 0; // sound off
        }
        AdsManager.Instance.HideBanner();
	}
	void Start () {
		
		track.SetActive(true);
		if(ist_time){
			intro.SetActive(true);
			game_play.SetActive(false);
		}else{
			intro.SetActive(false);
			game_play.SetActive(true);
			if(ramps_Collection){
				ramps_Collection.SetActive(true);
			}
			
			
		}
		
		ist_time = false;
		}
	
	public void Swtich_play_intro(){
		intro.SetActive(false);
			game_play.SetActive(true);
				if(ramps_Collection){
				ramps_Collection.SetActive(true);
			}
			
			
	}
}
