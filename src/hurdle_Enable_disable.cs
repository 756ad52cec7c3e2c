/*
 * Turns on two randomly chosen hurdle groups, each made of an ambulance and cones plus a set of
 * objects renamed to hurdle names. It reshuffles them when the player comes within 10 units of a
 * trigger object. Start makes the first picks. Update calls re_adjust, which resets both current
 * groups to "Waypoint" names, picks two new groups, then refreshes the checkpoint timer and the
 * fuel generation. ist and second hold the picked group numbers, 1 to 6, and both methods share
 * them.
 */
using UnityEngine;

public class hurdle_Enable_disable : MonoBehaviour {
	/// <summary>
	/// Objects of groups 1 to 6, matched to the ist and second values 1 to 6; only their names are
	/// changed.
	/// </summary>
	public GameObject[] h_1;
	public GameObject[] h_2;
	public GameObject[] h_3;
	public GameObject[] h_4;
	public GameObject[] h_5;
	public GameObject[] h_6;
	/// <summary>
	/// Both arrays are indexed by group number minus 1, so each needs at least six entries.
	/// </summary>
	public GameObject[] ambulance_hurdle;
	public GameObject[] cones;
	private int ist;
	private int second;

	public GameObject readjust_using_this_obj;
	public GameObject player;
	private bool again_flag;
	public GameObject readjust_checkpoint_gen_time;
	public GameObject re_adjust_fueling;
	/// <summary>
	/// When false, Start picks nothing, and re_adjust only refreshes the checkpoint timer and fuel
	/// generation.
	/// </summary>
	public bool activate_hurdel;

	// Use this for initialization
	void Start () {
		again_flag = true;
		if (activate_hurdel) {
			// Range(12, 37) yields 12 to 36, and the division by 6 truncates. That gives groups 2
			// to 5 six values each and group 6 only the value 36. Group 1 is never picked here,
			// and group 6 has 1 chance in 25.
			ist = Random.Range (12, 37);
			ist = ist / 6;
			ambulance_hurdle [ist-1 ].SetActive (true);
			cones [ist-1 ].SetActive (true);
			// Groups 3 and 6 rename their first three objects hc_3 and the rest hg_3; every other
			// group renames its first four hc_1 and the rest hg_1.
			if (ist == 3 || ist==6) {
				if (ist == 3) {
					for (int i = 0; i < h_3.Length; i++) {
						if (i < 3) {
							h_3 [i].gameObject.name = "hc_3";
						} else {
							h_3 [i].gameObject.name = "hg_3";
						}
					}
				} else {
					for (int i = 0; i < h_6.Length; i++) {
						if (i < 3) {
							h_6 [i].gameObject.name = "hc_3";
						} else {
							h_6 [i].gameObject.name = "hg_3";
						}
					}
				}
			} else if (ist == 1) {
				for (int i = 0; i < h_1.Length;i++ ) {
					if (i < 4) {
						h_1 [i].gameObject.name = "hc_1";
					} else {
						h_1 [i].gameObject.name = "hg_1";
					}
				}
			} else if (ist == 2) {
				for (int i = 0; i < h_2.Length; i++) {
					if (i < 4) {
						h_2 [i].gameObject.name = "hc_1";
					} else {
						h_2 [i].gameObject.name = "hg_1";
					}
				}
			} else if (ist == 4) {
				for (int i = 0; i < h_4.Length; i++) {
					if (i < 4) {
						h_4 [i].gameObject.name = "hc_1";
					} else {
						h_4 [i].gameObject.name = "hg_1";
					}
				}
			} else{
				for (int i = 0; i < h_5.Length; i++) {
					if (i < 4) {
						h_5 [i].gameObject.name = "hc_1";
					} else {
						h_5 [i].gameObject.name = "hg_1";
					}
				}
			}

			// Drawn independently of ist, so both picks can be the same group; in that case only
			// one group ends up active.
			second = Random.Range (12, 37);
			second = second / 6;
			ambulance_hurdle [second-1 ].SetActive (true);
			cones [second-1 ].SetActive (true);
			if (second == 3 || second==6) {
				if (second == 3) {
					for (int i = 0; i < h_3.Length; i++) {
						if (i < 3) {
							h_3 [i].gameObject.name = "hc_3";
						} else {
							h_3 [i].gameObject.name = "hg_3";
						}
					}
				} else {
					for (int i = 0; i < h_6.Length; i++) {
						if (i < 3) {
							h_6 [i].gameObject.name = "hc_3";
						} else {
							h_6 [i].gameObject.name = "hg_3";
						}
					}
				}
			} else if (second == 1) {
				for (int i = 0; i < h_1.Length;i++ ) {
					if (i < 4) {
						h_1 [i].gameObject.name = "hc_1";
					} else {
						h_1 [i].gameObject.name = "hg_1";
					}
				}
			} else if (second == 2) {
				for (int i = 0; i < h_2.Length; i++) {
					if (i < 4) {
						h_2 [i].gameObject.name = "hc_1";
					} else {
						h_2 [i].gameObject.name = "hg_1";
					}
				}
			} else if (second == 4) {
				for (int i = 0; i < h_4.Length; i++) {
					if (i < 4) {
						h_4 [i].gameObject.name = "hc_1";
					} else {
						h_4 [i].gameObject.name = "hg_1";
					}
				}
			} else{
				for (int i = 0; i < h_5.Length; i++) {
					if (i < 4) {
						h_5 [i].gameObject.name = "hc_1";
					} else {
						h_5 [i].gameObject.name = "hg_1";
					}
				}
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		// again_flag keeps the reshuffle from firing every frame while the player stays within 10
		// units; rearm_again_flag re-arms it 10 seconds later.
		if (Vector3.Distance (player.transform.position, readjust_using_this_obj.transform.position) < 10f && again_flag) {
			again_flag = false;
			Invoke ("rearm_again_flag", 10f);
			re_adjust ();
		}
	}

	/// <summary>
	/// Both old groups are hidden and renamed "Waypoint" before any new pick is made. Doing the
	/// reset after the picks would strip the names from a group that was picked again.
	/// </summary>
	void re_adjust()
	{
		if (activate_hurdel) {
			ambulance_hurdle [ist-1 ].SetActive (false);
			cones [ist-1 ].SetActive (false);
			if (ist == 3 || ist == 6) {
				if (ist == 3) {
					for (int i = 0; i < h_3.Length; i++) {
						h_3 [i].gameObject.name = "Waypoint";
					}
				} else {
					for (int i = 0; i < h_6.Length; i++) {
						h_6 [i].gameObject.name = "Waypoint";
					}
				}
			} else if (ist == 1) {
				for (int i = 0; i < h_1.Length; i++) {
					h_1 [i].gameObject.name = "Waypoint";
				}
			} else if (ist == 2) {
				for (int i = 0; i < h_2.Length; i++) {
					h_2 [i].gameObject.name = "Waypoint";
				}
			} else if (ist == 4) {
				for (int i = 0; i < h_4.Length; i++) {
					h_4 [i].gameObject.name = "Waypoint";
				}
			} else {
				for (int i = 0; i < h_5.Length; i++) {
					h_5 [i].gameObject.name = "Waypoint";
				}
			}

			// If second equals ist, this repeats the same reset with no further effect.
			ambulance_hurdle [second - 1].SetActive (false);
			cones [second - 1].SetActive (false);
			if (second == 3 || second == 6) {
				if (second == 3) {
					for (int i = 0; i < h_3.Length; i++) {
						h_3 [i].gameObject.name = "Waypoint";
					}
				} else {
					for (int i = 0; i < h_6.Length; i++) {
						h_6 [i].gameObject.name = "Waypoint";
					}
				}
			} else if (second == 1) {
				for (int i = 0; i < h_1.Length; i++) {
					h_1 [i].gameObject.name = "Waypoint";
				}
			} else if (second == 2) {
				for (int i = 0; i < h_2.Length; i++) {
					h_2 [i].gameObject.name = "Waypoint";
				}
			} else if (second == 4) {
				for (int i = 0; i < h_4.Length; i++) {
					h_4 [i].gameObject.name = "Waypoint";
				}
			} else {
				for (int i = 0; i < h_5.Length; i++) {
					h_5 [i].gameObject.name = "Waypoint";
				}
			}


			// Range(6, 37) gives 6 to 36, so after the division groups 1 to 5 have six chances
			// each and group 6 has one, out of 31.
			ist = Random.Range (6, 37);
			ist = ist / 6;
			ambulance_hurdle [ist-1 ].SetActive (true);
			cones [ist-1 ].SetActive (true);
			if (ist == 3 || ist==6) {
				if (ist == 3) {
					for (int i = 0; i < h_3.Length; i++) {
						if (i < 3) {
							h_3 [i].gameObject.name = "hc_3";
						} else {
							h_3 [i].gameObject.name = "hg_3";
						}
					}
				} else {
					for (int i = 0; i < h_6.Length; i++) {
						if (i < 3) {
							h_6 [i].gameObject.name = "hc_3";
						} else {
							h_6 [i].gameObject.name = "hg_3";
						}
					}
				}
			} else if (ist == 1) {
				for (int i = 0; i < h_1.Length;i++ ) {
					if (i < 4) {
						h_1 [i].gameObject.name = "hc_1";
					} else {
						h_1 [i].gameObject.name = "hg_1";
					}
				}
			} else if (ist == 2) {
				for (int i = 0; i < h_2.Length; i++) {
					if (i < 4) {
						h_2 [i].gameObject.name = "hc_1";
					} else {
						h_2 [i].gameObject.name = "hg_1";
					}
				}
			} else if (ist == 4) {
				for (int i = 0; i < h_4.Length; i++) {
					if (i < 4) {
						h_4 [i].gameObject.name = "hc_1";
					} else {
						h_4 [i].gameObject.name = "hg_1";
					}
				}
			} else{
				for (int i = 0; i < h_5.Length; i++) {
					if (i < 4) {
						h_5 [i].gameObject.name = "hc_1";
					} else {
						h_5 [i].gameObject.name = "hg_1";
					}
				}
			}

			second = Random.Range (6, 37);
			second = second / 6;
			ambulance_hurdle [second-1 ].SetActive (true);
			cones [second-1 ].SetActive (true);
			if (second == 3 || second==6) {
				if (second == 3) {
					for (int i = 0; i < h_3.Length; i++) {
						if (i < 3) {
							h_3 [i].gameObject.name = "hc_3";
						} else {
							h_3 [i].gameObject.name = "hg_3";
						}
					}
				} else {
					for (int i = 0; i < h_6.Length; i++) {
						if (i < 3) {
							h_6 [i].gameObject.name = "hc_3";
						} else {
							h_6 [i].gameObject.name = "hg_3";
						}
					}
				}
			} else if (second == 1) {
				for (int i = 0; i < h_1.Length;i++ ) {
					if (i < 4) {
						h_1 [i].gameObject.name = "hc_1";
					} else {
						h_1 [i].gameObject.name = "hg_1";
					}
				}
			} else if (second == 2) {
				for (int i = 0; i < h_2.Length; i++) {
					if (i < 4) {
						h_2 [i].gameObject.name = "hc_1";
					} else {
						h_2 [i].gameObject.name = "hg_1";
					}
				}
			} else if (second == 4) {
				for (int i = 0; i < h_4.Length; i++) {
					if (i < 4) {
						h_4 [i].gameObject.name = "hc_1";
					} else {
						h_4 [i].gameObject.name = "hg_1";
					}
				}
			} else{
				for (int i = 0; i < h_5.Length; i++) {
					if (i < 4) {
						h_5 [i].gameObject.name = "hc_1";
					} else {
						h_5 [i].gameObject.name = "hg_1";
					}
				}
			}
		}
		// The checkpoint call is skipped when no object is assigned. re_adjust_fueling must be set
		// and carry fuel_generation, because it is used unchecked, even when activate_hurdel is
		// false.
		if (readjust_checkpoint_gen_time) {
			readjust_checkpoint_gen_time.GetComponent<create_check_point> ().readjust_gen_timer ();
		}

		re_adjust_fueling.GetComponent<fuel_generation> ().generate ();
	}

	void rearm_again_flag()
	{
		again_flag = true;
	}
}
