/*
 * Pulses the alpha of this object's material up and down by a fixed step each frame, keeping the
 * RGB read at start.
 */
using UnityEngine;

public class heartbeat_petrolground_edges : MonoBehaviour {

	float r,g,b,a;
	bool dec_alpha;
	bool inc_alpha;
	
	public float change;
	// Use this for initialization
	void Start () {
		r = gameObject.GetComponent<Renderer>().material.color.r;
		g = gameObject.GetComponent<Renderer>().material.color.g;
		b = gameObject.GetComponent<Renderer>().material.color.b;
		
	}
	
	// Update is called once per frame
	void Update () {
		a = gameObject.GetComponent<Renderer>().material.color.a;
		
		// Direction flips at 1 or at 0.05. Between those values the previous direction holds, and
		// alpha rises first because dec_alpha starts false.
		if(a>=1){
			dec_alpha = true;
			inc_alpha = false;
		}else if(a<=0.05){
			dec_alpha = false;
			inc_alpha = true;
		}
		
		if(dec_alpha){
			a-=change;
		}else{
			a+=change;
		}
		
		gameObject.GetComponent<Renderer>().material.color = new Color (r,g,b,a);
	}
}
