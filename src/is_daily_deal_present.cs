/*
 * Spins the wheel slowly while at least one daily spin is stored. The lowercase start is not a
 * Unity message: Update calls it once after each enable. OnDisable clears initializer, so the
 * count is read again each time the object is shown.
 */
using UnityEngine;

public class is_daily_deal_present : MonoBehaviour {

    private bool can_rotate;
    public GameObject wheel;
    private bool initializer=false;

    void start()
    {
        if (PlayerPrefs.GetInt("daily_deals_chances", 0) == 0)
            can_rotate = false;
        else
            can_rotate = true;
    }

	// Update is called once per frame
	void Update () {

        if (!initializer)
        {
            initializer = true;
            start();
        }

        if(can_rotate)
        wheel.GetComponent<RectTransform>().Rotate(0, 0, -50 * Time.deltaTime);
	}

    void OnDisable()
    {
        initializer = false;
    }
}
