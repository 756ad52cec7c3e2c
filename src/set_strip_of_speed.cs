/*
 * Each frame, moves this UI element's anchored position to the screen-pixel point of reff, drops
 * the depth and logs the point.
 */
using UnityEngine;

public class set_strip_of_speed : MonoBehaviour {
    Vector2 pos;

    public GameObject reff;

	void Start () 
    {
	
	}
	
	void Update()
    {
        pos = Camera.main.WorldToScreenPoint(reff.transform.position);
        print(pos);
        gameObject.GetComponent<RectTransform>().anchoredPosition  = pos;
    }
}
