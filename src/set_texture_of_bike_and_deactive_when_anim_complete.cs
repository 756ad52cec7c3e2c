/*
 * Spawns a passing bike rider on a loop. Setup hides the object and schedules reset after
 * invoke_time. Each reset runs only while Start_bg is active; it shows the object, sets audio from
 * the saved Sound flag, and picks random bike and rider textures and a random heading with its
 * matching animation. It then schedules itself again in 20 seconds, and a ramp_exit trigger resets
 * it early.
 */
using UnityEngine;

public class set_texture_of_bike_and_deactive_when_anim_complete : MonoBehaviour {

	public bool player_is_heavy;
	
	public GameObject bike;
	public GameObject biker;
	
	public Texture[] bike_texture;
	
	public Texture[] biker_texture;
	
	public float invoke_time;
	
	public string[] anim_names;
	
	public GameObject Start_bg;
	
	public bool initialize;
	
	// Use this for initialization
	void start () {
	
		gameObject.SetActive(false);
		Invoke ("reset",invoke_time);
	}

	void Update () {
		if(!initialize){
			initialize = true;
			start ();
		}
	}
	
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag=="ramp_exit"){
			reset ();
		}
	}
	
	public void not_to_invoke(){
		CancelInvoke("reset");
	}
	
	void reset () {
	
	// If Start_bg is inactive, nothing is rescheduled, so the loop stops.
	if(Start_bg.activeInHierarchy){
	
	gameObject.SetActive(true);
	
	if(PlayerPrefs.GetInt("Sound", 0)==0){
		gameObject.GetComponent<AudioSource>().enabled = true;
	}else{
		gameObject.GetComponent<AudioSource>().enabled = false;
	}
	
	int random;
	
	if(player_is_heavy){
		// Integer Random.Range excludes the maximum, so heavy players get bike textures 5 to 9 and
		// others get 0 to 4.
		random = Random.Range(5,10);
		}else{
			random = Random.Range(0,5);
			}
			
	 bike.GetComponent<Renderer>().material.mainTexture = bike_texture[random];
	
	random = Random.Range(0,10);
	 biker.GetComponent<Renderer>().material.mainTexture = biker_texture[random];
	
		// The same 0 or 1 value picks both the heading (12 or 8 degrees) and the anim_names entry.
		random = Random.Range(0,2);
			if(random == 0){
				transform.eulerAngles = new Vector3 (0,12,0);
			}else{
				transform.eulerAngles = new Vector3 (0,8,0);
			}
	
	GetComponent<Animation> ().Play (anim_names[random]);
	
	Invoke ("reset",20.0f);
	}
	}
}
