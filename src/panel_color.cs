using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Despite its name, increase_alpha fades the image out at 0.35 alpha per second until alpha
/// reaches 0.
/// </summary>
public class panel_color : MonoBehaviour {
	
	bool increase_alpha;
	float alpha;
	
	Image this_image;
	// Use this for initialization
	void Start () {
		increase_alpha = false;
		this_image = gameObject.GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
	
	if(increase_alpha){
	alpha = this_image.color.a;
	
		if(alpha>0)
			alpha-= 0.35f*Time.deltaTime;
		else{
			increase_alpha = false;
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
		increase_alpha = true;
	}
	
	public void lock_transparent(){
		increase_alpha = false;
	}
}
