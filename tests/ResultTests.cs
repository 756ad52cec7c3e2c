/*
 * Drives full races through the Play and Host helpers and checks how each ending is scored and
 * shown. It covers lap counting into the finish lane, the level complete and failed panels with
 * their star, checkpoint, stunt and health goals, the score count-up and saved unlocks, time-based
 * levels, and the scene loads after a result. Each test starts its own race, then advances frames
 * or calls panel methods directly. It then checks UI objects, Time.timeScale and PlayerPrefs.
 * Static level flags set for one case are cleared before the test ends, so later races start
 * without them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultTests
{
	/// <summary>
	/// Advances one frame at a time until done holds, giving up after seconds * 60 frames (the
	/// default 120 allows up to 7200), then asserts done so that a timeout fails the test.
	/// </summary>
	static void Until(System.Func<bool> done, float seconds = 120)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++) Host.Frame();
		Assert.True(done());
	}

	[Fact]
	public void R11_laps_and_result()
	{
		Race r = Play.Riding();
		// No stars are needed on this lap, and the complete panel later shows the star goal as
		// met.
		r.stars.stars_for_this_lap = 0;
		handle_canvas_while_playing c = r.panels;
		Text lap = r.laps.lap_text.GetComponent<Text>();
		Until(() => lap.text == "2");
		Assert.Equal(95, r.bend.straight_speed);
		Assert.Equal(75, r.bend.turn_speed);
		Assert.Equal(0.011f, r.fuel.fuel_consuption, 4);
		Assert.Equal("commentary3", r.sound.GetComponent<sounds>().game_play_sound.GetComponent<AudioSource>().clip.name);
		Assert.Equal(0, global_variable_during_play_mode.lane_1_diff);
		// On the second lap the finish lane, not the continue lane, is showing about 3.1 seconds
		// later.
		Host.Run(3.1f);
		Assert.True(r.laps.finish_lane.activeSelf);
		Assert.False(r.laps.continue_lane.activeSelf);
		Until(() => c.level_complete_mode.activeSelf);
		Assert.Equal(0, r.path.speed);
		Assert.False(r.laps.gameObject.activeSelf);
		Assert.True(c.level_complete_texture.activeSelf);
		Assert.True(c.Star_obj_complete.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("level_2"));
		Assert.Equal(1, PlayerPrefs.GetInt("boost_motion"));
		Assert.Equal(1, PlayerPrefs.GetInt("slow_motion"));
		Assert.Equal("0", c.score_lev_complete.text);
		// Time comes to a full stop within 0.3 seconds of the complete panel opening.
		Host.Run(0.3f);
		Assert.Equal(0, Time.timeScale);

		r = Play.Level();
		// Without a lap text object the lap count must still reach 2 and open the finish lane,
		// with no errors logged.
		r.laps.lap_text = null;
		Until(() => r.laps.Laps_covered == 2);
		Host.Run(3.1f);
		Assert.True(r.laps.finish_lane.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Level_4_counts_the_score_up_and_level_2_has_its_star_goal()
	{
		Race r = Play.Riding("Level_4");
		// Worked example: a saved score of 1000 plus 250 objective points is counted up to 1250,
		// shown and saved, while time runs at 0.22 until it stops.
		PlayerPrefs.SetInt("Score", 1000);
		PlayerPrefs.SetInt("Obtained_points_comp", 250);
		r.panels.level_complete();
		Assert.Equal(0.22f, Time.timeScale);
		Until(() => Time.timeScale == 0, 10);
		Assert.Equal("1250", r.panels.score_lev_complete.text);
		Assert.Equal(1250, PlayerPrefs.GetInt("Score"));

		r = Play.Riding("Level_2");
		// With a one-star goal, picking up the single star ends the level at once and the points
		// line reads 250 * 1 = 250, after which the rider's parent stays still.
		r.stars.stars_for_this_lap = 1;
		Play.Drop(r, "Star");
		Assert.True(r.panels.level_complete_mode.activeSelf);
		Assert.Equal("250 * 1 = 250", r.stars.Obtained_points_comp.text);
		Vector3 at = r.parent.transform.position;
		Host.Run(0.2f);
		Assert.Equal(at.ToString(), r.parent.transform.position.ToString());

		r = Play.Riding("Level_2");
		// Hidden first so the test can see the fail path show the reason text again when the lap
		// ends without the star.
		r.stars.reasonof_failed_text.gameObject.SetActive(false);
		r.bend.lap_complete();
		Until(() => r.panels.level_complete_mode.activeSelf, 10);
		Assert.True(r.panels.level_fail_texture.activeSelf);
		Assert.True(r.panels.Star_obj_failed.activeSelf);
		Assert.True(r.stars.reasonof_failed_text.gameObject.activeSelf);
		Assert.Equal(0, Time.timeScale);

		r = Play.Riding();
		// Each partial ending marks its own failed objective, and missing both also hides the next
		// level button.
		r.panels.level_complete_without_checkpoint_obj();
		Assert.True(r.panels.chkpoint_obj_failed.activeSelf);
		Assert.True(r.panels.Star_obj_complete.activeSelf);
		r = Play.Riding();
		r.panels.level_complete_without_both_obj();
		Assert.True(r.panels.chkpoint_obj_failed.activeSelf);
		Assert.True(r.panels.Star_obj_failed.activeSelf);
		Assert.False(r.panels.next_level_btn.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void R12_level_types()
	{
		Race r = Play.Level("Level_1", 99);
		// Fuel and lap consumption are zeroed so that only the timer can end this run.
		r.panels.isTime_Based = true;
		r.fuel.fuel_consuption = 0;
		r.laps.consuption = 0;
		Host.Run(10.5f);
		Assert.Equal("109", r.panels.time_counter.text);
		// While the rider is in the death state the counter does not move.
		r.bend.current_state = player_speed_and_bend.state.death;
		Host.Run(1);
		Assert.Equal("109", r.panels.time_counter.text);
		r.bend.current_state = player_speed_and_bend.state.alive;
		// Once alive again, the counter runs down to 0 and the death panel says Time Over, and the
		// level-failed ad call is logged exactly once.
		Until(() => r.panels.death_mode.activeSelf, 111);
		Assert.Equal("Time Over", r.panels.death_message.text);
		Assert.Equal("0", r.panels.time_counter.text);
		Host.Run(1);
		Assert.Single(Host.Logs.FindAll(l => l == "AdsManager.levelfailed"));
		Assert.Empty(Host.Errors);
	}

	static Race Stunts(int count)
	{
		Race r = Play.Riding();
		r.panels.isStunt_Based = true;
		r.hits.isStunt_level = true;
		handle_canvas_while_playing.isStunt_Based_level = true;
		var gen = Race.Obj("stunt_generator").AddComponent<stunt_prefeb_generator>();
		gen.target_generation_points = new[] { r.track.transform.GetChild(60) };
		gen.prefeb_to_generate = Race.Pickup("Stunt");
		Host.Frame();
		for (int i = 0; i < count; i++) Play.Drop(r, "Stunt");
		return r;
	}

	[Fact]
	public void Stunt_and_health_levels()
	{
		// Five stunts end the lap by themselves and complete the goal, while two stunts followed
		// by a forced lap end fail it.
		Race r = Stunts(5);
		Assert.Equal("5", r.hits.stunt_counter.text);
		Assert.Equal(player_speed_and_bend.state.lap_complete, r.bend.current_state);
		Until(() => r.panels.level_complete_mode.activeSelf, 10);
		Assert.True(r.panels.stunt_obj_completed.activeSelf);
		Assert.Equal("5", r.panels.stunt_counter.text);

		r = Stunts(2);
		r.bend.lap_complete();
		Until(() => r.panels.level_complete_mode.activeSelf, 10);
		Assert.True(r.panels.stunt_obj_failed.activeSelf);
		Assert.Equal("2", r.panels.stunt_counter.text);
		handle_canvas_while_playing.isStunt_Based_level = false;

		// Health 4 passes the health goal and shows 66, and health 3 fails it, shows 50 and
		// reveals required_Health.
		foreach (int health in new[] { 4, 3 })
		{
			r = Play.Riding();
			r.panels.isHealth_Based = true;
			handle_canvas_while_playing.isHealth_Based_level = true;
			r.panels.required_Health.SetActive(false);
			r.hits.health = health;
			r.bend.lap_complete();
			Until(() => r.panels.level_complete_mode.activeSelf, 10);
			Assert.Equal(health == 4, r.panels.level_complete_texture.activeSelf);
			Assert.Equal(health == 3, r.panels.required_Health.activeSelf);
			Assert.Equal(health == 4 ? "66" : "50", r.panels.Health_status.text);
		}
		handle_canvas_while_playing.isHealth_Based_level = false;
		Assert.Empty(Host.Errors);
	}
}

public class AfterRaceTests
{
	[Fact]
	public void R13_after_the_race()
	{
		// reset restores normal time, reloads the same level on the next frame and destroys the
		// rider, and ist_time stays false.
		Race r = Play.Riding("Level_2");
		handle_intro_and_play.ist_time = false;
		Time.timeScale = 0;
		r.panels.reset();
		Assert.Equal(1, Time.timeScale);
		Host.Frame();
		Assert.Equal("Level_2", Application.loadedLevelName);
		Assert.False(r.rider);
		Assert.False(handle_intro_and_play.ist_time);

		r = Play.Riding("Level_3");
		// Going on after completing Level_3 sets ist_time, unlocks level_4 and opens the menu on
		// level selection at normal time.
		r.panels.level_complete();
		r.panels.load_next_level();
		Assert.True(handle_intro_and_play.ist_time);
		Host.Frame();
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("level_4"));
		Host.Frame();
		Assert.True(Play.menu.init.level_selection_bg.activeSelf);
		Assert.False(Play.menu.init.start_bg.activeSelf);
		Assert.Equal(1, Time.timeScale);

		r = Play.Riding("Level_4");
		// Without completing Level_4, moving on does not unlock level_5.
		r.panels.load_next_level();
		Host.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("level_5"));

		r = Play.Riding("Level_1");
		handle_intro_and_play.ist_time = false;
		// Returning to the menu sets ist_time again and opens it on the start screen.
		r.panels.move_to_menu();
		Host.Frame();
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.True(handle_intro_and_play.ist_time);
		Host.Frame();
		Assert.True(Play.menu.init.start_bg.activeSelf);
		Assert.Empty(Host.Errors);
	}
}
