/*
 * Fades this object's Image from its current alpha to zero in black, lowering alpha by change per
 * second each frame, then deactivates the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class fadout : MonoBehaviour {
	float a;
	public float change;
	Image img;
	// Use this for initialization
	void Start () {
			img = gameObject.GetComponent<Image>();
		StartCoroutine("fadeOut");
	}
	
	
		
	void disable(){
		gameObject.SetActive(false);
	}
	
	IEnumerator fadeOut(){
		a = img.color.a;
		
		while(a>0)
		{
			a-= change*Time.deltaTime;
		img.color = new Color (0,0,0,a);
			yield return new WaitForSeconds (0.0f);
		}
		disable();
	}
}
