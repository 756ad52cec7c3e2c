/*
 * On menu bikes, plays a randomly chosen named clip from the Animation component every
 * anim_delayTime seconds. Otherwise Start calls switch_store_anim once.
 */
using UnityEngine;

public class random_animation : MonoBehaviour
{
    public bool menu_bikes;
    Animation stunt_anim;
    public string[] stunt_anim_name;


    int total_anim;
    int current_anim;

    public string[] anim_inStore;
    public float anim_delayTime = 5.0f;

    void Start()
    {

        stunt_anim = GetComponent<Animation>();
        total_anim = stunt_anim_name.Length;

        if (menu_bikes)
        {
            InvokeRepeating("switch_animation", anim_delayTime, anim_delayTime);
        }
        else
        {
            switch_store_anim();
        }
    }

    void switch_animation()
    {
        // The integer upper bound is exclusive, so any index from 0 to Length-1 can be picked, and
        // repeats can happen.
        current_anim = Random.Range(0, total_anim);
        stunt_anim.Play(stunt_anim_name[current_anim]);
    }

    void switch_store_anim()
    {

    }

}
