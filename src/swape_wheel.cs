/*
 * Starts a wheel spin from a downward swipe when a daily spin is available. A touch that has moved
 * more than swape_distt from where it began, mostly vertically and downward, starts the wheel's
 * spin through daily_deal_handler.rotate_wheel (one chance spent, label, tick, shine, and its
 * wait_for_touch_again blocking spins until the wheel stops), then sets the wheel's speed and the
 * overlay's range from the swipe length.
 */
using UnityEngine;

public class swape_wheel : MonoBehaviour {
    private Vector2 start_point;
    private Vector2 end_point;
    private Vector2 current_swipe_dir;
    public float swape_distt;
    public GameObject wheel;
    public bool wait_for_touch_again;
	// Use this for initialization
	void Start () {
        wait_for_touch_again = false;
	}
	
	// Update is called once per frame
	void Update () {

        if (PlayerPrefs.GetInt("daily_deals_chances", 0) > 0 && wait_for_touch_again == false)
        {
            if (Input.touches.Length > 0)
            {
                // Only the first touch is tracked, and start_point keeps its position from the
                // Began phase.
                Touch tap = Input.GetTouch(0);
                if (tap.phase == TouchPhase.Began)
                {
                    start_point = new Vector2(tap.position.x, tap.position.y);
                }

                if (tap.phase == TouchPhase.Moved)
                {
                    end_point = new Vector2(tap.position.x, tap.position.y);
                    current_swipe_dir = end_point - start_point;
                    if (current_swipe_dir.magnitude > swape_distt)
                    {
                        if (Mathf.Abs(end_point.x - start_point.x) < Mathf.Abs(end_point.y - start_point.y))
                        {
                            daily_deal_handler handler = wheel.GetComponent<rotate_wheel>().main_obj.GetComponent<daily_deal_handler>();
                            if (end_point.y < start_point.y && !handler.wait_for_touch_again)
                            {

                                handler.rotate_wheel();
                                float temp = current_swipe_dir.magnitude;
                                // The length is capped at 1500 and halved, so the speed ranges
                                // from swape_distt/2 to 750. For example, a 1000-pixel swipe gives
                                // a rotation of -500.
                                if (temp > 1500)
                                    temp = 1500;

                                temp /= 2;
                                wheel.GetComponent<rotate_wheel>().rotation = -temp;
                                wheel.GetComponent<rotate_wheel>().activate_transparent_image(-temp);

                            }
                        }
                    }
                }
            }
        }
	}

    /// <summary>
    /// Clamped linear map from [srcMin, srcMax] to [dstMin, dstMax].
    /// </summary>
    float MapInterval(float val, float srcMin, float srcMax, float dstMin, float dstMax)
    {
        if (val >= srcMax)
            return dstMax;
        if (val <= srcMin)
            return dstMin;
        return dstMin + (val - srcMin) / (srcMax - srcMin) * (dstMax - dstMin);
    }
}
