/*
 * Checks rider control during a race: lane changes by arrow key and by
 * Handle_child_Behavior.swap_left, the lean while moving, and lane changes held back at some
 * waypoints and in slow time. It also covers the boost and slow motion swipes with their stock in
 * PlayerPrefs. Lane position is read as the rider's local x, and the side lanes are expected
 * between 14 and 15.25 either side of 0.
 */
using UnityEngine;
using Xunit;

public class RideTests
{
	static float Lane(Race r) => r.rider.transform.localPosition.x;

	[Fact]
	public void R3_lanes()
	{
		Race r = Play.Riding();
		Host.Press(KeyCode.RightArrow);
		Host.Run(0.1f);
		// Shortly after a right press the roll angle has wrapped just below 360, meaning a small
		// negative lean.
		Assert.InRange(r.bend.rotation_obj.transform.localEulerAngles.z, 300, 359);
		Host.Press(KeyCode.RightArrow);
		Host.Run(1);
		Assert.InRange(Lane(r), 14, 15.25f);
		r.parent.GetComponent<Handle_child_Behavior>().swap_left();
		Host.Run(1);
		Assert.InRange(Lane(r), -0.5f, 0.75f);
		r.parent.GetComponent<Handle_child_Behavior>().swap_left();
		Host.Run(0.1f);
		// Two left swaps 0.1 seconds apart carry the rider from the centre to the left lane.
		r.parent.GetComponent<Handle_child_Behavior>().swap_left();
		Host.Run(1);
		Assert.InRange(Lane(r), -15.25f, -14);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Lanes_hold_on_ramp_waypoints_and_in_slow_time()
	{
		Race r = Play.Riding();
		r.path.Pause();
		r.path.currentPoint = 26;
		Host.Press(KeyCode.LeftArrow);
		Host.Run(1);
		Assert.Equal(0, Lane(r), 1);
		// Waypoint 31 alone does not block a move, since the last press there at normal speed
		// succeeds, so the hold at this step comes from the 0.25 time scale.
		r.path.currentPoint = 31;
		Time.timeScale = 0.25f;
		Host.Press(KeyCode.LeftArrow);
		Host.Run(1);
		Assert.Equal(0, Lane(r), 1);
		Time.timeScale = 1;
		Host.Press(KeyCode.LeftArrow);
		Host.Run(1);
		Assert.InRange(Lane(r), -15.25f, -14);
	}


	[Fact]
	public void R4_boost_and_slow_motion()
	{
		Race r = Play.Riding();
		PlayerPrefs.SetInt("play_help_boost_motion", 1);
		PlayerPrefs.SetInt("play_help_slow_motion", 1);
		// Worked example: a boost stock of 2 becomes 1 on the swipe, which doubles time and grants
		// a shield, and after 2.5 seconds everything is back to normal.
		PlayerPrefs.SetInt("boost_motion", 2);
		PlayerPrefs.SetInt("slow_motion", 1);
		Play.Up();
		Assert.Equal(2, Time.timeScale);
		Assert.True(r.hits.have_shield);
		Assert.True(r.input.nitro.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("boost_motion"));
		Host.Run(1);
		Assert.InRange(r.input.boost_motion_bar.fillAmount, 0.4f, 0.8f);
		Host.Run(1.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.True(r.input.in_normal_state);
		Assert.False(r.input.nitro.activeSelf);
		Assert.False(r.input.boost_motion_pallet.activeSelf);

		// Slow motion halves time, spends its only unit and lasts between 4.5 and 5.1 seconds.
		Play.Down();
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(r.input.slow_motion_pallet.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("slow_motion"));
		Host.Run(4.5f);
		Assert.Equal(0.5f, Time.timeScale);
		Host.Run(0.6f);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Swipe_against_the_mode_is_normal_at_once_and_no_stock_speaks_once()
	{
		Race r = Play.Riding();
		PlayerPrefs.SetInt("play_help_boost_motion", 1);
		PlayerPrefs.SetInt("play_help_slow_motion", 1);
		PlayerPrefs.SetInt("boost_motion", 1);
		Play.Up();
		// A down swipe during boost returns to normal at once.
		Play.Down();
		Assert.Equal(1, Time.timeScale);
		Assert.True(r.input.in_normal_state);

		PlayerPrefs.SetInt("no_more_boost", 1);
		AudioSource said = r.sound.GetComponent<sounds>().got_somthing_sound_obj.GetComponent<AudioSource>();
		Play.Up();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("got7", said.clip.name);
		// Clearing the clip shows that a second boost attempt a second later does not play the
		// no-stock cue again.
		said.clip = null;
		Host.Run(1);
		Play.Up();
		Assert.Null(said.clip);
	}
}
