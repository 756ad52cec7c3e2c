/*
 * Plays timed clips through this object's one AudioSource. Each handler swaps in its clip and
 * calls Play, so a later clip cuts off the one before it.
 */
using UnityEngine;

public class play_sounds : MonoBehaviour {

    public float[] invoke_timers;
    public AudioClip[] clips_to_play;

    void Start ()
    {
        // The delays come from invoke_timers indices 0, 2 and 3, so that array needs at least four
        // entries; clips_to_play is indexed the same way.
        Invoke("title_sound",invoke_timers[0]);
        Invoke("typing_sound", invoke_timers[2]);
        Invoke("title_shine_line_sound", invoke_timers[3]);
   
    }

    void title_sound()
    {
        gameObject.GetComponent<AudioSource>().clip = clips_to_play[0];
        gameObject.GetComponent<AudioSource>().Play();
    }

    void ixnedex_logo_sound()
    {
        gameObject.GetComponent<AudioSource>().clip = clips_to_play[1];
        gameObject.GetComponent<AudioSource>().Play();
    }



    void typing_sound()
    {
        gameObject.GetComponent<AudioSource>().clip = clips_to_play[2];
        gameObject.GetComponent<AudioSource>().Play();
    }
    void title_shine_line_sound()
    {
        gameObject.GetComponent<AudioSource>().clip = clips_to_play[3];
        gameObject.GetComponent<AudioSource>().Play();
    }
}
