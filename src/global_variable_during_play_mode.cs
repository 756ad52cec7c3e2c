/*
 * Three lane counters stored in static fields, which outlive any one scene. For example, reset
 * then update_lane_diff(1, 2, 3) leaves 4, 4 and 6.
 */
using UnityEngine;

public static class global_variable_during_play_mode {

	public static int lane_1_diff;
	public static int lane_2_diff;
	public static int lane_3_diff;

	public static void update_lane_diff(int ist, int sec, int trd)
	{
		lane_1_diff -= ist;
		lane_2_diff -= sec;
		lane_3_diff -= trd;
	}

	public static void reset()
	{
		lane_1_diff = 5;
		lane_2_diff = 6;
		lane_3_diff = 9;
	}
}
