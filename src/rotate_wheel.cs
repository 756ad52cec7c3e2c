/*
 * Spins the prize wheel at a speed set from outside, slows it every frame and fades in an overlay
 * image as it slows. Once the wheel stops it stops the tick sound, unlocks the swipe flag and asks
 * daily_deals_wins for the prize.
 */
using UnityEngine;

public class rotate_wheel : MonoBehaviour {

	public float rotation;
	private float decrease;
    public GameObject main_obj;
    public GameObject daily_deal_win_obj;
    private bool wheel_is_rotated;

	public GameObject transparent_image;

	private float Low_end;

	// Use this for initialization
	void Start () {

		wheel_is_rotated = false;
		
        decrease = Random.Range (0.75f, 1f);
		}

	// Update is called once per frame
	void Update () {
        
        if (rotation < -0.5f) {
            wheel_is_rotated = true;
            // The negative speed rises by 0.75 to 1 per frame, not per second. For example, from
            // -500 with a decrease of 0.8 the wheel stops after about 625 frames.
            rotation += decrease;
			transform.Rotate (0, 0, rotation * Time.deltaTime);
			transparent_image.GetComponent<UnityEngine.UI.Image>().color=new Vector4(1.0f,1.0f,1.0f,MapInterval(rotation, Low_end, -10f, 0f, 1f));
		}
        else if (wheel_is_rotated)
        {
            // wheel_is_rotated makes this stop branch run only once per spin.
            wheel_is_rotated = false;
            main_obj.GetComponent<daily_deal_handler>().wait_for_touch_again = false;
            gameObject.GetComponent<play_tik_tik>().play_tik_tik_sound = false;
            daily_deal_win_obj.GetComponent<daily_deals_wins>().find_out_daily_deal_wins();
            // A new slow-down rate is drawn for the next spin.
            decrease=Random.Range (0.75f, 1f);
		}
	}


	public void activate_transparent_image(float val)
	{
		transparent_image.SetActive(true);
		Low_end=val;
	}



	public void de_activate_transparent_image()
	{
		transparent_image.SetActive(false);
		Low_end = 0;
	}

	/// <summary>
	/// Clamped linear map: with Low_end at -500, a rotation of -255 gives alpha (-255+500)/490 =
	/// 0.5, and at -10 or above alpha is 1.
	/// </summary>
	float MapInterval (float val, float srcMin, float srcMax, float dstMin, float dstMax) 
	{
		if (val >= srcMax) 
			return dstMax;
		if (val <= srcMin) 
			return dstMin;
		return dstMin + (val - srcMin) / (srcMax - srcMin) * (dstMax - dstMin);
	}
}
