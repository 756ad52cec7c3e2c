/*
 * Moves the UI element right by move_step units per second and wraps it back to x = -75 once x
 * reaches 750, giving a repeating sweep; y is left unchanged.
 */
using UnityEngine;

public class shine_movement : MonoBehaviour {
	public int move_step = 0;

	void Start () {}

	void Update () {
		if(this.transform.GetComponent<RectTransform>().anchoredPosition.x < 750)
		{
			this.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(this.transform.GetComponent<RectTransform>().anchoredPosition.x+move_step*Time.deltaTime, this.transform.GetComponent<RectTransform>().anchoredPosition.y);
		}else{
			this.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-75,this.transform.GetComponent<RectTransform>().anchoredPosition.y);
		}
	}
}
