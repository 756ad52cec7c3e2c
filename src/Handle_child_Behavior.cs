/*
 * Applies the saved bike choice when the object wakes: the Player preference picks matching bike
 * and rider textures from the two arrays, and outside the intro it sets the fueling component's
 * consumption rate. The swap methods forward left and right input to the swipe component on the
 * heavy model.
 */
using UnityEngine;

public class Handle_child_Behavior : MonoBehaviour
{
    public GameObject heavy;
    public Texture[] bike_texture;
    public Texture[] biker_texture;
    bool player_is_heavy;
    public bool at_intro;
    /// <summary>
    /// Player values 2 to 5 use array index Player - 1, so both arrays need at least five textures.
    /// Any other value, including 0, uses index 0 and leaves fuel_consuption unchanged.
    /// </summary>
    void Awake()
    {
        player_is_heavy = true;
        heavy.SetActive(true);
        if (PlayerPrefs.GetInt("Player", 0) == 5)
        {
            heavy.transform.FindChild("heavy_parnt/heavy/bike_crb").GetComponent<Renderer>().material.mainTexture = bike_texture[4];
            heavy.transform.FindChild("heavy_parnt/heavy/biker-v3").GetComponent<Renderer>().material.mainTexture = biker_texture[4];
            // When at_intro is set the fuel change is skipped, so the intro version of this object
            // needs no fueling component.
            if (!at_intro) gameObject.GetComponent<fueling>().fuel_consuption =0.0135f;
        }
        else if (PlayerPrefs.GetInt("Player", 0) == 4)
        {
            heavy.transform.FindChild("heavy_parnt/heavy/bike_crb").GetComponent<Renderer>().material.mainTexture = bike_texture[3];
            heavy.transform.FindChild("heavy_parnt/heavy/biker-v3").GetComponent<Renderer>().material.mainTexture = biker_texture[3];
            if (!at_intro) gameObject.GetComponent<fueling>().fuel_consuption = 0.0135f;
        }
        else if (PlayerPrefs.GetInt("Player", 0) == 3)
        {
            heavy.transform.FindChild("heavy_parnt/heavy/bike_crb").GetComponent<Renderer>().material.mainTexture = bike_texture[2];
            heavy.transform.FindChild("heavy_parnt/heavy/biker-v3").GetComponent<Renderer>().material.mainTexture = biker_texture[2];
            if (!at_intro) gameObject.GetComponent<fueling>().fuel_consuption = 0.015f;
        }
        else if (PlayerPrefs.GetInt("Player", 0) == 2)
        {
            heavy.transform.FindChild("heavy_parnt/heavy/bike_crb").GetComponent<Renderer>().material.mainTexture = bike_texture[1];
            heavy.transform.FindChild("heavy_parnt/heavy/biker-v3").GetComponent<Renderer>().material.mainTexture = biker_texture[1];
            if (!at_intro) gameObject.GetComponent<fueling>().fuel_consuption = 0.0135f;
        }
        else 
        {
            heavy.transform.FindChild("heavy_parnt/heavy/bike_crb").GetComponent<Renderer>().material.mainTexture = bike_texture[0];
            heavy.transform.FindChild("heavy_parnt/heavy/biker-v3").GetComponent<Renderer>().material.mainTexture = biker_texture[0];
        }
    }

    void Start()
    {
    }
    /// <summary>
    /// player_is_heavy is only ever set true, in Awake, so both swap methods always forward to the
    /// swipe component.
    /// </summary>
    public void swap_left()
    {
        if (player_is_heavy)
            heavy.GetComponent<swipe>().move_left_btn();
    }

    public void swap_right()
    {
        if (player_is_heavy)
            heavy.GetComponent<swipe>().move_right_btn();
    }
}
