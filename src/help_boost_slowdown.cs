/*
 * Runs one-time tutorials for the boost and slow-down pallets. On first play, a boost tutorial is
 * scheduled for 15 seconds in. It pauses the game with timeScale 0, adds reward counts in
 * PlayerPrefs and waits for an upward swipe, which closes it and schedules the slow-down tutorial
 * 8 seconds later. A downward swipe closes the slow-down tutorial. Each tutorial retries every 2
 * seconds until play_cat is active, and saved flags stop it from repeating.
 */
using UnityEngine;
using UnityEngine.UI;

public class help_boost_slowdown : MonoBehaviour {

	public GameObject play_cat;
	public GameObject help_cat_main;
	public GameObject[] help_nested_cats;
	
	Vector2 start_point;
	Vector2 end_point;
	Vector2 current_swipe_dir;
	
	public int swape_distt;
	
	public GameObject boost_pallet;
	public GameObject slow_down_pallet;
	
	bool flag;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("play_help_boost_motion",0) == 0){
			boost_pallet.SetActive(false);
			Invoke("boost_motion_help",15);
		// flag marks the boost tutorial as pending, so the slow-down tutorial is left to the swipe
		// handler instead of its own 25 second timer.
		flag = true;
		}else{
			boost_pallet.SetActive(true);
		}
		if(PlayerPrefs.GetInt("play_help_slow_motion",0) == 0){
			slow_down_pallet.SetActive(false);
			if(!flag){
			Invoke("slow_motion_help",25);
			}
		}else{
			slow_down_pallet.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
// Only the first touch is read: its start point is stored on Began and the swipe is judged on
// Ended.
if (Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                start_point = new Vector2(t.position.x, t.position.y);
            }

            if (t.phase == TouchPhase.Ended)
            {
                 end_point = new Vector2(t.position.x, t.position.y);
                    current_swipe_dir = end_point - start_point;
                 // A swipe counts only if it is longer than swape_distt pixels and more vertical
                 // than horizontal; for example, (100,100) to (120,300) is an upward swipe.
                 if(current_swipe_dir.magnitude>swape_distt){
                  if (Mathf.Abs(end_point.x-start_point.x)<Mathf.Abs(end_point.y-start_point.y))
                    {
                        
        if(end_point.y>start_point.y){
          
            // The swipe closes a tutorial only if that tutorial is the one on screen.
            if(help_nested_cats[0].activeInHierarchy){
            help_cat_main.SetActive(false);
            help_nested_cats[0].SetActive(false);
            
            Invoke("slow_motion_help",8);
            Time.timeScale = 1;
            }
        }else{
            
            if(help_nested_cats[1].activeInHierarchy){
                help_cat_main.SetActive(false);
            help_nested_cats[1].SetActive(false);
            Time.timeScale = 1;
            }
        }
                        
    }
                }
                
                
            }
        }
	}
	
	void boost_motion_help(){
	
	if(play_cat.activeInHierarchy){
	PlayerPrefs.SetInt("play_help_boost_motion",1);
		help_cat_main.SetActive(true);
		help_nested_cats[0].SetActive(true);
		
		
		boost_pallet.SetActive(true);
	// Rewards are added to the saved counts; for example, a boost_motion of 1 becomes 4.
	PlayerPrefs.SetInt("Revive_chance", (PlayerPrefs.GetInt("Revive_chance", 0)+2));
	PlayerPrefs.SetInt("boost_motion", (PlayerPrefs.GetInt("boost_motion", 0)+3));
	PlayerPrefs.SetInt("slow_motion", (PlayerPrefs.GetInt("slow_motion", 0)+3));
	PlayerPrefs.SetInt("no_more_boost",1);
	PlayerPrefs.SetInt("no_more_slowmotion",1);
	
		Time.timeScale = 0;
	}else{
		Invoke("boost_motion_help",2);
	}
	}
	
	void slow_motion_help(){
		if(play_cat.activeInHierarchy){
	PlayerPrefs.SetInt("play_help_slow_motion",1);
		help_cat_main.SetActive(true);
		help_nested_cats[1].SetActive(true);
		
		
		slow_down_pallet.SetActive(true);
		
		Time.timeScale = 0;
	}else{
		Invoke("slow_motion_help",2);
	}
	}
}
