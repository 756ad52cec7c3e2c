/*
 * Drives the engine, action and commentary audio sources. Every frame the engine pitch follows the
 * hoMove speed, and other scripts ask for clips by index through the public play methods. A
 * "Sound" preference of 0 means sound is on; GetInt returns 0 for a missing key, so sound is on by
 * default.
 */
using UnityEngine;

public class sounds : MonoBehaviour
{

    public GameObject player;
    public GameObject Engine_sound_obj;
    AudioSource Engine_sound;
    /// <summary>
    /// Divisor that turns speed into engine pitch; it moves in steps of 15, like gear changes.
    /// </summary>
    int val;
    bool sound_down_flag;

    public GameObject action_sound;
    AudioSource action_source;
    public AudioClip[] clip;

    public GameObject got_somthing_sound_obj;
    AudioSource got_somthing_sound_obj_source;
    public AudioClip[] got_somthing_sound_obj_clip;

    hoMove hm;

    public GameObject game_play_sound;
    AudioSource game_play_source;
    public AudioClip[] game_play_clip;
    public bool play_engine_sound_normal;

    void Start()
    {
        val = 40;
        sound_down_flag = false;
        Engine_sound = Engine_sound_obj.GetComponent<AudioSource>();
        hm = player.GetComponent<hoMove>();
       
     
       if (PlayerPrefs.GetInt("Sound") == 0)
        {
       
            play_engine_sound_normal = true;
       
            Engine_sound.Play();
        
        }
        action_source = action_sound.GetComponent<AudioSource>();
        game_play_source = game_play_sound.GetComponent<AudioSource>();
        got_somthing_sound_obj_source = got_somthing_sound_obj.GetComponent<AudioSource>();

        Invoke("play_first_commentry", 1);
    
    }

    void play_first_commentry()
    {
        play_game_play_commentry(0);
    }

    void Update()
    {
        play_engine_sound();
    }

    void play_engine_sound()
    {
        if (play_engine_sound_normal)
        {
            // For example, speed 100 with val 40 gives pitch 2.5, which is above 2.25, so val
            // becomes 55 and the next frame's pitch is about 1.82.
            Engine_sound.pitch = hm.speed / val;

            if (Engine_sound.pitch > 2.25f)
            {
                sound_down_flag = true;
                val += 15;
            }
            else if (Engine_sound.pitch < 1.85f && sound_down_flag && val >= 55)
            {
                // This branch needs an earlier upshift and val of at least 55, so val never drops
                // below 40.
                val -= 15;
            }
        }
        else
        {
            // Outside normal play, such as during boost, the pitch stays fixed at 2.75.
            Engine_sound.pitch = 2.75f;
        }
    }

    public void play_player_action_sound(int i)
    {
        // The clip is assigned even when muted or busy. Play is skipped if the source is already
        // playing, so the request doesn't restart it.
        action_source.clip = clip[i];
        if (PlayerPrefs.GetInt("Sound") == 0 && !action_source.isPlaying)
        {
            action_source.Play();
        }
    }

    public void play_game_play_commentry(int i)
    {
        game_play_source.clip = game_play_clip[i];
        if (PlayerPrefs.GetInt("Sound") == 0 && !game_play_source.isPlaying)
        {
            game_play_source.Play();
        }
    }

    public void play_something_got_commentry(int i)
    {
        got_somthing_sound_obj_source.clip = got_somthing_sound_obj_clip[i];
        if (PlayerPrefs.GetInt("Sound") == 0 && !got_somthing_sound_obj_source.isPlaying)
        {
            got_somthing_sound_obj_source.Play();
        }
    }

}
