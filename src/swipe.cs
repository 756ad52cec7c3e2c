/*
 * Handles the rider's lane changes and time-warp powers from arrow keys, touch swipes and buttons.
 * Left and right set a target x in move_pos, and swape_player slides the object there over several
 * frames. Vertical swipes move motion_type between slow (-1), normal (0) and boost (1). Boost and
 * slow motion each spend a PlayerPrefs charge, change Time.timeScale, the camera offset and the
 * panels, and schedule move_normal to restore everything. Both are refused on listed ramp
 * waypoints and when the time scale is near zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class swipe : MonoBehaviour
{
    /// <summary>
    /// Scene name read in Start; return_ifRamp picks its ramp list from it.
    /// </summary>
    private string this_levelName = "";

    /// <summary>
    /// Minimum swipe length, in screen pixels, before a touch counts as a swipe.
    /// </summary>
    public float swape_distt;
    Vector2 start_point;
    Vector2 end_point;
    Vector2 current_swipe_dir;

    /// <summary>
    /// True while a lane change is under way; Update then calls swape_player each frame.
    /// </summary>
    bool move;
    /// <summary>
    /// Target lane x, kept to -14.5, 0 or 14.5.
    /// </summary>
    float move_pos;
    bool move_towards_right;
    public int step;
    /// <summary>
    /// Extra lane-change speed: 10 in slow motion, 0 otherwise.
    /// </summary>
    int step_increase_in_slow_motion;
    bool wait_for_touch_again;
    public int turn_angle;
    GameObject cam_follow;
    public GameObject nitro;



    /// <summary>
    /// Lane counter; it starts at 2 for the middle lane and changes with each accepted step.
    /// </summary>
    int track_num;


    public GameObject rotation_obj;

    /// <summary>
    /// -1 for slow motion, 0 for normal, 1 for boost.
    /// </summary>
    int motion_type;

    /// <summary>
    /// False while boost or slow motion runs; move_fast and move_slow only start from the normal
    /// state.
    /// </summary>
    [HideInInspector]
    public bool in_normal_state;
    /// <summary>
    /// Real time when the current power started; its bar drains from this point.
    /// </summary>
    float motion_disturbed_at;
    float timescale_from;
    /// <summary>
    /// Real-time length of the current power, used only for its bar.
    /// </summary>
    float timer_speed;

    public GameObject speed_up_down_panel;
    /// <summary>
    /// Lets only one vertical swipe act per touch; it turns true again only when no finger is down.
    /// </summary>
    bool can_get_new_state;

    /// <summary>
    /// Local offset that the camera follower eases toward each frame.
    /// </summary>
    Vector3 cam_new_position;

    public GameObject sound_obj;
    sounds s;

    public GameObject slow_motion_pallet;
    public GameObject boost_motion_pallet;
    public Image slow_motion_bar;
    public Image boost_motion_bar;
    public Image slow_motion_image;
    public Image boost_motion_image;
    public Text slow_motion_counter;
    public Text boost_motion_counter;

    public GameObject boost_inap;
    public GameObject slow_motion_inap;

    public GameObject boost_hand;
    public GameObject slow_motion_hand;

    public GameObject slow_motion_animated_obj;
    public GameObject boost_animated_obj;

    public Animator left_button;
    public Animator right_button;

    /// <summary>
    /// Set once the help preference has turned off the arrow-button animators.
    /// </summary>
    bool isleft_rightHelp;

    public bool offer_inap;

    /// <summary>
    /// Found by name in Start when not set in the Inspector; its currentPoint feeds return_ifRamp.
    /// </summary>
    [SerializeField]
    private hoMove hoMove_points;


    void Start()
    {
        this_levelName = Application.loadedLevelName;


        move = false;
        move_pos = 0;


        // Lane-change speed by chosen bike: Player 5 gives 65 units per second, down to 45 for
        // Player 1 or any other value.
        if (PlayerPrefs.GetInt("Player") == 5)
        {
            step = 65;
        }
        else if (PlayerPrefs.GetInt("Player") == 4)
        {
            step = 60;
        }
        else if (PlayerPrefs.GetInt("Player") == 3)
        {
            step = 55;
        }
        else if (PlayerPrefs.GetInt("Player") == 2)
        {
            step = 50;
        }
        else
        {
            step = 45;
        }


        


        wait_for_touch_again = false;
        // Update moves this tagged follower every frame, so an object with that tag must exist in
        // the scene.
        cam_follow = GameObject.FindWithTag("Cam_follow");
        track_num = 2;
        motion_type = 0;
        in_normal_state = true;


        cam_new_position = new Vector3(0, 0, 2.5f);
        can_get_new_state = true;

        s = sound_obj.GetComponent<sounds>();
        slow_motion_counter.text = "" + PlayerPrefs.GetInt("slow_motion");
        boost_motion_counter.text = "" + PlayerPrefs.GetInt("boost_motion");

        // Starts the refresh loop; get_slow_motion_boost_val re-arms itself each time.
        Invoke("get_slow_motion_boost_val", 5);

        if (!hoMove_points)
        {
            hoMove_points = GameObject.Find("player_homove_parent").GetComponent<hoMove>();
        }
    }

    void get_slow_motion_boost_val()
    {
        counter_val_and_color();
        // Invoke runs on scaled time, so the refresh comes every 2.5 real seconds in boost and
        // every 10 in slow motion.
        Invoke("get_slow_motion_boost_val", 5);
        slow_motion_counter.text = "" + PlayerPrefs.GetInt("slow_motion");
        boost_motion_counter.text = "" + PlayerPrefs.GetInt("boost_motion");
    }

    void pc_control()
    {
        // In this else-if chain only the first matching key acts. The keys call move_fast and
        // move_slow directly, with no charge check and no change to motion_type.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            move_left();
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            move_right();
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            move_fast();
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            move_slow();
        }
    }


    void Update()
    {
        pc_control();
        if (Input.touches.Length > 0)
        {
            // Only the first touch is read.
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                start_point = new Vector2(touch.position.x, touch.position.y);
            }

            if (touch.phase == TouchPhase.Ended)
            {
                end_point = new Vector2(touch.position.x, touch.position.y);
                current_swipe_dir = end_point - start_point;

                if (current_swipe_dir.magnitude > swape_distt)
                {
                    // Swipes longer than swape_distt that are mostly horizontal are ignored;
                    // mostly vertical ones change the motion mode.
                    if (Mathf.Abs(end_point.x - start_point.x) > Mathf.Abs(end_point.y - start_point.y))
                    {
                    }
                    else
                    {
                        if (can_get_new_state)
                        {
                            can_get_new_state = false;
                            if (end_point.y > start_point.y)
                            {
                                // Upward swipes act only once the boost help preference is 1.
                                if (PlayerPrefs.GetInt("play_help_boost_motion") == 1)
                                {
                                    // motion_type is capped at 1. From slow motion (-1), an upward
                                    // swipe gives 0 and calls move_normal at once, which ends the
                                    // power early.
                                    if (motion_type < 1)
                                    {
                                        motion_type++;
                                    }

                                    if (motion_type == 0)
                                    {
                                        CancelInvoke("move_normal");
                                        move_normal();
                                    }
                                    else
                                    {
                                        // With no charges left, show_boost_hand can play a
                                        // one-time commentary instead.
                                        if (PlayerPrefs.GetInt("boost_motion") > 0)
                                        {
                                            move_fast();
                                        }
                                        else
                                        {
                                            show_boost_hand();
                                        }

                                    }

                                }

                            }
                            else
                            {
                                if (PlayerPrefs.GetInt("play_help_slow_motion") == 1)
                                {
                                    // Mirror of the upward case, with the floor at -1.
                                    if (motion_type > -1)
                                    {
                                        motion_type--;
                                    }

                                    if (motion_type == 0)
                                    {
                                        CancelInvoke("move_normal");
                                        move_normal();
                                    }
                                    else
                                    {
                                        if (PlayerPrefs.GetInt("slow_motion") > 0)
                                        {
                                            move_slow();
                                        }
                                        else
                                        {
                                            show_slowmotion_hand();
                                        }

                                    }

                                }
                            }
                            // A swipe that started no motion (out of stock or on a ramp) leaves
                            // the mode normal.
                            if (in_normal_state)
                            {
                                motion_type = 0;
                            }
                        }

                    }
                }
            }
        }
        else
        {
            can_get_new_state = true;
        }

        if (move)
        {
            swape_player();
        }

        if (!in_normal_state)
        {

            if (motion_type == 1)
            {
                // Sets have_shield on the colission component every frame that boost lasts.
                gameObject.GetComponent<colission>().have_shield = true;
            }

            if (boost_motion_pallet.activeInHierarchy)
            {
                // realtimeSinceStartup ignores timeScale, so the bar empties over real seconds. A
                // power started at 10 with timer_speed 2.5 reads 0.5 at 11.25.
                boost_motion_bar.fillAmount = MapInterval(Time.realtimeSinceStartup, motion_disturbed_at, motion_disturbed_at + timer_speed, 1, 0);
            }
            else
            {
                slow_motion_bar.fillAmount = MapInterval(Time.realtimeSinceStartup, motion_disturbed_at, motion_disturbed_at + timer_speed, 1, 0);
            }


        }
        // Using deltaTime as the lerp factor closes that fraction of the gap each frame, so the
        // camera eases toward the offset instead of moving a fixed distance.
        cam_follow.transform.localPosition = new Vector3(Mathf.Lerp(cam_follow.transform.localPosition.x, cam_new_position.x, Time.deltaTime), Mathf.Lerp(cam_follow.transform.localPosition.y, cam_new_position.y, Time.deltaTime), Mathf.Lerp(cam_follow.transform.localPosition.z, cam_new_position.z, Time.deltaTime));

    }


    void show_boost_hand()
    {
            // Plays commentary 7 only while no_more_boost is 1, then sets it to 0 so the
            // commentary plays once.
            if(PlayerPrefs.GetInt("no_more_boost")==1)
            {
            PlayerPrefs.SetInt("no_more_boost", 0);

                s.play_something_got_commentry(7);
            }
    }

    void disable_boost_hand()
    {
        boost_hand.SetActive(false);
    }
    void show_slowmotion_hand()
    {
		// Same as the boost case, using no_more_slowmotion and commentary 8.
		if(PlayerPrefs.GetInt("no_more_slowmotion")==1)
		{
			PlayerPrefs.SetInt("no_more_slowmotion", 0);
			s.play_something_got_commentry(8);
		}
    }

    void disable_slowmotion_hand()
    {
        slow_motion_hand.SetActive(false);
    }

    void check_help_pref()
    {
        // When play_help is 1, turns off the left and right button Animators.
        if (PlayerPrefs.GetInt("play_help") == 1)
        {
            isleft_rightHelp = true;
            left_button.enabled = false;
            right_button.enabled = false;
        }
    }

    public void move_left()
    {
        // return_ifRamp returns true off a ramp; a time scale under 0.3 also blocks lane changes.
        if (!return_ifRamp() || Time.timeScale<0.3f)
        {
            return;
        }
        if (!isleft_rightHelp)
        {
            check_help_pref();
        }
        // Lanes sit at -14.5, 0 and 14.5; a step past the edge is undone, and a slide under way
        // goes on.
        move_pos -= 14.5f;
        // For example, from 0 one left step gives -14.5 and is accepted; a second gives -29, fails
        // this test and is restored.
        if (move_pos >= -14.5f)
        {
            wait_for_touch_again = true;
            move = true;
            move_towards_right = false;
            track_num--;
        }
        else
        {
            move_pos += 14.5f;
        }

    }

    public void move_right()
    {
        if (!return_ifRamp() || Time.timeScale < 0.3f)
        {
            return;
        }
        move_pos += 14.5f;

        // Mirror of move_left: 0 to 14.5 is accepted, and 14.5 to 29 is undone.
        if (move_pos <= 14.5f)
        {
            wait_for_touch_again = true;
            move = true;
            move_towards_right = true;
            track_num++;
        }
        else
        {
            move_pos -= 14.5f;
        }

    }

    bool return_ifRamp()
    {
        // Index of the player's current waypoint; the listed indices count as ramp for each level.
        int point = hoMove_points.currentPoint;
        bool off_ramp = true;
        // Levels other than Level_1, Level_2 and Level_4 have no ramp list, so for them this
        // returns true.
        if (this_levelName == "Level_1" || this_levelName == "Level_2")
        {
            if (point == 9 || point == 10 || point == 11 || point == 12 || point == 13 || point == 14 || point == 25 || point == 26 || point == 27 || point == 28 || point == 29 || point == 30 ||
                point == 49 || point== 50 || point == 51 || point ==  52 || point  == 53
                || point == 76 || point == 77 || point == 78 || point == 79 )
            {
                off_ramp = false;
            }
            else
            {
                off_ramp = true;
            }
        }
        else if (this_levelName == "Level_4")
        {
            if (point == 41 || point == 42 || point == 43 || point == 44 || point == 45 || point == 46 || point == 47 || point == 48 || point == 79 || point == 80 || point ==81 || point ==82 ||
               point == 83 || point==84 || point == 85 || point==86 || point == 131 || point == 132 || point == 133 || point == 134)
            {
                off_ramp = false;
            }
            else
            {
                off_ramp = true;
            }
        }
        return off_ramp;
    }

    void move_fast()
    {
        // Refused on ramps and when the time scale is under 0.2.
        if (!return_ifRamp() || Time.timeScale < 0.2f)
        {
            return;
        }
        if (in_normal_state)
        {
            // Spends one boost charge; GetInt gives 0 for a missing key.
            PlayerPrefs.SetInt("boost_motion", PlayerPrefs.GetInt("boost_motion", 0) - 1);
            in_normal_state = false;
            // The Invoke below runs on scaled time, so 5 seconds at time scale 2 last 2.5 real
            // seconds, which matches timer_speed.
            Time.timeScale = 2;
            timescale_from = 2;
            boost_motion_pallet.SetActive(true);
            s.play_player_action_sound(2);
            s.play_game_play_commentry(5);
            counter_val_and_color();
            s.play_engine_sound_normal = false;
            cam_new_position = new Vector3(0, 5, -5);
            motion_disturbed_at = Time.realtimeSinceStartup;
            // Cancelling first keeps only one move_normal pending.
            CancelInvoke("move_normal");
            Invoke("move_normal", 5);
            timer_speed = 2.5f;
            nitro.SetActive(true);
            // Deep sky blue (0, 191, 255) in Color's 0..1 channels.
            speed_up_down_panel.GetComponent<panel_color>().assign_color(new Color(0, 191 / 255f, 1));
            speed_up_down_panel.GetComponent<panel_color>().lock_transparent();
            gameObject.GetComponent<player_speed_and_bend>().boost_up();

        }
    }
    /// <summary>
    /// Undoes boost and slow motion alike, whichever ran: time scale, engine pitch, camera offset,
    /// panels, lane speed and motion_type.
    /// </summary>
    void move_normal()
    {
        in_normal_state = true;
        gameObject.GetComponent<player_speed_and_bend>().normal();
        Time.timeScale = 1;
        s.play_engine_sound_normal = true;
        nitro.SetActive(false);
        cam_new_position = new Vector3(0, 0, 2.5f);
        motion_type = 0;
        step_increase_in_slow_motion = 0;
        speed_up_down_panel.GetComponent<panel_color>().make_transparent();

        boost_motion_pallet.SetActive(false);
        slow_motion_pallet.SetActive(false);
    }

    void move_slow()
    {
        if (!return_ifRamp() || Time.timeScale < 0.2f)
        {
            return;
        }
        if (in_normal_state)
        {
            PlayerPrefs.SetInt("slow_motion", PlayerPrefs.GetInt("slow_motion", 0) - 1);

            in_normal_state = false;
            // 2.5 seconds of Invoke at time scale 0.5 last 5 real seconds, which matches
            // timer_speed 5.
            Time.timeScale = 0.5f;
            timescale_from = 0.5f;
            slow_motion_pallet.SetActive(true);
            s.play_player_action_sound(3);
            counter_val_and_color();
            slow_motion_counter.text = "" + PlayerPrefs.GetInt("slow_motion");

            // Lane slides get 10 extra units per second while slowed.
            step_increase_in_slow_motion = 10;
            cam_new_position = new Vector3(0, -0.15f, 5);
            speed_up_down_panel.GetComponent<panel_color>().assign_color(new Color(0.2f, 0.28f, 1.0f));
            speed_up_down_panel.GetComponent<panel_color>().lock_transparent();

            motion_disturbed_at = Time.realtimeSinceStartup;
            CancelInvoke("move_normal");
            Invoke("move_normal", 2.5f);
            timer_speed = 5;
            gameObject.GetComponent<player_speed_and_bend>().slow();
        }
    }

    /// <summary>
    /// Button version of move_left: same lane rule, without the ramp, time-scale and help checks.
    /// </summary>
    public void move_left_btn()
    {
        move_pos -= 14.5f;
        if (move_pos >= -14.5f)
        {
            move = true;
            move_towards_right = false;
            track_num--;
        }
        else
        {
            move_pos += 14.5f;
        }
    }

    /// <summary>
    /// Button version of move_right, without the ramp and time-scale checks.
    /// </summary>
    public void move_right_btn()
    {
        move_pos += 14.5f;
        if (move_pos <= 14.5f)
        {
            move = true;
            move_towards_right = true;
            track_num++;
        }
        else
        {
            move_pos -= 14.5f;
        }
    }

    void swape_player()
    {

        if (move_towards_right)
        {
            // The slide stops within 0.5 of the target because a per-frame step rarely lands on it
            // exactly. For example, step 50 at 60 fps moves about 0.83 units a frame, so 14.5
            // units take about 18 frames.
            if (transform.localPosition.x < move_pos - 0.5f)
            {
                if (!gameObject.GetComponent<player_speed_and_bend>().at_turn)
                {
                    // Leans rotation_obj toward 315 degrees on z while sliding right, unless the
                    // bike is at a turn.
                    rotation_obj.transform.localEulerAngles = new Vector3(rotation_obj.transform.localEulerAngles.x, rotation_obj.transform.localEulerAngles.y, Mathf.LerpAngle(rotation_obj.transform.localEulerAngles.z,315, 4 * Time.deltaTime));
                }
                transform.localPosition = new Vector3(transform.localPosition.x + (step + step_increase_in_slow_motion) * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);

            }
            else
            {
                move = false;
                wait_for_touch_again = false;
            }
        }
        else
        {
            if (transform.localPosition.x > move_pos + 0.5f)
            {
                if (!gameObject.GetComponent<player_speed_and_bend>().at_turn)
                {
                    // Leans toward 45 degrees on z while sliding left.
                    rotation_obj.transform.localEulerAngles = new Vector3(rotation_obj.transform.localEulerAngles.x, rotation_obj.transform.localEulerAngles.y, Mathf.LerpAngle(rotation_obj.transform.localEulerAngles.z, 45, 4 * Time.deltaTime));
                }
                transform.localPosition = new Vector3(transform.localPosition.x - (step + step_increase_in_slow_motion) * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
            }
            else
            {
                move = false;
                wait_for_touch_again = false;
            }
        }

    }



    /// <summary>
    /// Refreshes both counters. A purchase panel is shown only when its count is 0 and offer_inap
    /// is set, and any nonzero count hides it.
    /// </summary>
    void counter_val_and_color()
    {
        slow_motion_counter.text = "" + PlayerPrefs.GetInt("slow_motion");
        boost_motion_counter.text = "" + PlayerPrefs.GetInt("boost_motion");

        if (PlayerPrefs.GetInt("slow_motion") == 0)
        {
            if (offer_inap)
            {
                slow_motion_inap.SetActive(true);
            }
        }
        else
        {
            slow_motion_inap.SetActive(false);
        }

        if (PlayerPrefs.GetInt("boost_motion") == 0)
        {
            if (offer_inap)
            {
                boost_inap.SetActive(true);
            }
        }
        else
        {
            boost_inap.SetActive(false);
        }

    }

    /// <summary>
    /// Shows the pickup animation for 2 seconds and refreshes the counters; this method doesn't
    /// change the stored charge count.
    /// </summary>
    public void got_boost_pickup()
    {
        boost_animated_obj.SetActive(true);
        counter_val_and_color();
        Invoke("deactive", 2f);

    }
    public void got_slowmotion_pickup()
    {
        slow_motion_animated_obj.SetActive(true);
        counter_val_and_color();
        Invoke("deactive", 2f);
    }

    /// <summary>
    /// Hides both pickup animations, whichever one was shown.
    /// </summary>
    void deactive()
    {
        slow_motion_animated_obj.SetActive(false);
        boost_animated_obj.SetActive(false);
    }

    float MapInterval(float val, float srcMin, float srcMax, float dstMin, float dstMax)
    {
        //maps a value from one range to another
        if (val >= srcMax)
            return dstMax;
        // Results are clamped to the destination ends. If srcMax equals srcMin, the first test
        // returns before any division.
        if (val <= srcMin)
            return dstMin;
        return dstMin + (val - srcMin) / (srcMax - srcMin) * (dstMax - dstMin);
    }
}
