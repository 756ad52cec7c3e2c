using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While fade_out is set, the image fades out at 0.35 alpha per second until alpha reaches 0.
/// </summary>
public class panel_color : MonoBehaviour {
	
	bool fade_out;
	float alpha;
	
	Image this_image;
	// Use this for initialization
	void Start () {
		fade_out = false;
		this_image = gameObject.GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
	
	if(fade_out){
	alpha = this_image.color.a;
	
		if(alpha>0)
			alpha-= 0.35f*Time.deltaTime;
		else{
			fade_out = false;
		}
	
	// Alpha may end slightly below 0.
	this_image.color = new Color (this_image.color.r, this_image.color.g, this_image.color.b, alpha); 
	
	}
	}
	
	public void assign_color(Color c){
		
		// Tints to the given colour at a fixed 0.15 alpha, ignoring c's alpha.
		this_image.color = new Color (c.r, c.g, c.b,0.15f);
	}
	public void make_transparent(){
		fade_out = true;
	}
	
	public void lock_transparent(){
		fade_out = false;
	}
}
