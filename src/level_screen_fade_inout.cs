/*
 * Fades a GUITexture's alpha out and back in to swap the level background images in sp. Alpha
 * falls by change per second until it drops below 0. Then the sp_num image is shown, the rest are
 * hidden, and alpha rises until it passes 1. At that point the same selection is applied again and
 * the component disables itself until the next switch.
 */
using UnityEngine;

public class level_screen_fade_inout : MonoBehaviour {

	float a,r,g,b;
	bool dec_alpha;
	bool inc_alpha;
	
	public float change;
	
	public GameObject[] sp;
	public int sp_num;
	// Use this for initialization
	void Start () {
		dec_alpha = true;
		inc_alpha = false;
	}
	
	// Update is called once per frame
	void Update () {
		a = gameObject.GetComponent<GUITexture>().color.a;
		r = gameObject.GetComponent<GUITexture>().color.r;
		g = gameObject.GetComponent<GUITexture>().color.g;
		b = gameObject.GetComponent<GUITexture>().color.b;
		
		// The tests use the alpha from before this frame's step, so alpha overshoots 0 or 1 by up
		// to one step before the direction changes.
		if(a<0){
		next_level_bg();
		}else if(a>1){
			disable_script();
		}
		
		if(dec_alpha){
			a-=change*Time.deltaTime;
		}else{
			a+=change*Time.deltaTime;
		}
		
		gameObject.GetComponent<GUITexture>().color = new Color (r,g,b,a);
	}
	
	void next_level_bg(){
		
		foreach (GameObject item in sp)
         {
             if (item == sp[sp_num])
             {
                 item.SetActive(true);
             }
             else
             {
                 item.SetActive(false);
             }
         }
		dec_alpha = false;
		inc_alpha = true;
		}
	
	void disable_script(){
		dec_alpha = true;
		inc_alpha = false;
		
			foreach (GameObject item in sp)
         {
             if (item == sp[sp_num])
             {
                 item.SetActive(true);
             }
             else
             {
                 item.SetActive(false);
             }
         }
		
		gameObject.GetComponent<level_screen_fade_inout>().enabled = false;
		}
		
		/// <summary>
		/// Shows sp[0] and hides the rest at once, with no fade.
		/// </summary>
		public void show_ist_level_img(){
				foreach (GameObject item in sp)
         {
             if (item == sp[0])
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
