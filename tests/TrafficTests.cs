/*
 * Checks the traffic and obstacles along the race. This covers opponent bikes on each of the three
 * tracks, with their lane reset and lean in turn zones, and the count of vehicles the rider
 * passes. It also covers passed vehicles moved ahead along the waypoints and the hurdle sets that
 * are shown, renamed and reshuffled at a reset point.
 * set_forward_if_crossed_by_player.vehicle_crossed is static and is read after each pass. Objects
 * are moved by hand around the paused rider so each trigger fires on a known frame.
 */
using UnityEngine;
using Xunit;

public class TrafficTests
{
	[Fact]
	public void R14_traffic_and_hurdles()
	{
		Race r = Play.Riding();
		float[] lanes = { -14.5f, 0, 14.5f };
		for (int lane = 1; lane <= 3; lane++)
		{
			Select_bike bike = Play.Traffic("track" + lane, new Vector3(0, 0, -500));
			Host.Frame();
			// track1 to track3 place the bike at x -14.5, 0 and 14.5.
			Assert.Equal(lanes[lane - 1], bike.heavy.transform.localPosition.x);
			Assert.True(bike.heavy.GetComponent<Show_turning_heavy>().enabled);
			string texture = bike.heavy.transform.FindChild("heavy/bike_crb").GetComponent<Renderer>().material.mainTexture.name;
			// The test expects the name to be bike followed by one digit, so the part after the
			// first four characters must be 5 to 9.
			Assert.InRange(int.Parse(texture.Substring(4)), 5, 9);
			bike.heavy.transform.localPosition = Vector3.zero;
			// After invoked_func the moved bike stays put for 4.9 seconds and is back in its lane
			// by 5.1.
			bike.invoked_func();
			Host.Run(4.9f);
			Assert.Equal(0, bike.heavy.transform.localPosition.x);
			Host.Run(0.2f);
			Assert.Equal(lanes[lane - 1], bike.heavy.transform.localPosition.x);
		}

		GameObject zone = Race.Obj("turn_zone");
		zone.transform.position = new Vector3(0, 0, 500);
		zone.AddComponent<BoxCollider>().isTrigger = true;
		zone.AddComponent<enable_bike_turning>();
		Select_bike turning = Play.Traffic("track2", new Vector3(0, 0, 500));
		Show_turning_heavy lean = turning.heavy.GetComponent<Show_turning_heavy>();
		lean.turn_angle = 20;
		// The zone is expected to react to an object tagged opponent_turn, and the lean is
		// switched off first so the test can see the zone turn it on.
		turning.heavy.tag = "opponent_turn";
		Host.Frame();
		lean.enabled = false;
		// Moving the bike out and back in makes it enter the zone again. Inside, it leans between
		// 10 and 20 degrees toward turn_angle 20, and leaving switches the lean off.
		turning.transform.parent.position = new Vector3(0, 0, 600);
		Host.Frame();
		turning.transform.parent.position = new Vector3(0, 0, 500);
		Host.Run(0.5f);
		Assert.True(lean.enabled);
		Assert.InRange(turning.heavy.transform.localEulerAngles.z, 10, 20);
		turning.transform.parent.position = new Vector3(0, 0, 600);
		Host.Frame();
		Assert.False(lean.enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Passed_vehicles_are_counted_set_ahead_or_removed()
	{
		Race r = Play.Riding();
		r.path.Pause();
		// Paused at waypoint 80 so the rider holds still while the car and cone are moved past it.
		r.path.currentPoint = 80;
		GameObject car = Race.Obj("car");
		var ahead = car.AddComponent<set_forward_if_crossed_by_player>();
		ahead.player = r.parent;
		ahead.waypoint_parent = r.track;
		GameObject cone = Race.Obj("cone");
		cone.AddComponent<crossed_by_player>();
		Host.Frame();
		Vector3 near = r.parent.transform.position;
		car.transform.position = near;
		cone.transform.position = near;
		Host.Frame();
		// Moving both 40 units ahead counts one vehicle crossed and destroys the cone, and Unity's
		// destroyed-object check makes Assert.False pass on the cone.
		car.transform.position = near + new Vector3(0, 0, 40);
		cone.transform.position = near + new Vector3(0, 0, 40);
		Host.Run(0.1f);
		Assert.Equal(1, set_forward_if_crossed_by_player.vehicle_crossed);
		Assert.False(cone);
		int index = System.Array.FindIndex(Race.Many(100, i => r.track.transform.GetChild(i).position), p => p.ToString() == car.transform.position.ToString());
		// The car must now sit on a track waypoint 20 to 40 ahead of waypoint 80, counted around
		// the 100 waypoints. For example, index 5 gives (5 + 100 - 80) % 100 = 25.
		Assert.InRange((index + 100 - 80) % 100, 20, 40);
		// The count does not grow again once the car has moved on, and the pause panel shows it.
		Host.Run(1);
		Assert.Equal(1, set_forward_if_crossed_by_player.vehicle_crossed);
		r.panels.Pause_resume();
		Assert.Equal("1", r.panels.veh_crossed_pause.text);
	}

	[Fact]
	public void Hurdle_sets_are_shown_renamed_and_reshuffled()
	{
		Race r = Play.Riding();
		r.path.Pause();
		var hurdles = Race.Obj("hurdles").AddComponent<hurdle_Enable_disable>();
		// Six hurdle sets of six waypoints, all first named Waypoint so that renames can be seen.
		GameObject[][] sets = Race.Many(6, s => Race.Many(6, i => Race.Obj("Waypoint")));
		hurdles.h_1 = sets[0]; hurdles.h_2 = sets[1]; hurdles.h_3 = sets[2];
		hurdles.h_4 = sets[3]; hurdles.h_5 = sets[4]; hurdles.h_6 = sets[5];
		hurdles.ambulance_hurdle = Race.Many(6, i => Menu.Hidden("ambulance" + i));
		hurdles.cones = Race.Many(6, i => Menu.Hidden("cones" + i));
		hurdles.activate_hurdel = true;
		hurdles.player = r.parent;
		hurdles.readjust_using_this_obj = Race.Obj("reset_point");
		hurdles.readjust_using_this_obj.transform.position = new Vector3(0, 0, 900);
		hurdles.readjust_checkpoint_gen_time = r.check_points.gameObject;
		hurdles.re_adjust_fueling = GameObject.Find("fuel_generation");
		Host.Frame();
		for (int s = 0; s < 6; s++)
		{
			bool shown = hurdles.ambulance_hurdle[s].activeSelf;
			Assert.Equal(shown, hurdles.cones[s].activeSelf);
			// A shown set renames its waypoints: sets 2 and 5 use hc_3 and hg_3, and the others
			// use hc_1 and hg_1. Hidden sets keep Waypoint.
			Assert.Equal(shown ? (s == 2 || s == 5 ? "hc_3" : "hc_1") : "Waypoint", sets[s][0].name);
			Assert.Equal(shown ? (s == 2 || s == 5 ? "hg_3" : "hc_1") : "Waypoint", sets[s][3].name);
			Assert.Equal(shown ? (s == 2 || s == 5 ? "hg_3" : "hg_1") : "Waypoint", sets[s][5].name);
		}
		// At start set 0 is hidden, and one or two sets are shown.
		Assert.False(hurdles.ambulance_hurdle[0].activeSelf);
		Assert.InRange(System.Array.FindAll(hurdles.ambulance_hurdle, o => o.activeSelf).Length, 1, 2);

		var fuel = GameObject.Find("fuel_generation").GetComponent<fuel_generation>();
		fuel.fuel_1.SetActive(false);
		fuel.fuel_2.SetActive(false);
		// Placing the reset point on the rider triggers a reshuffle: checkpoint time_range becomes
		// 4, exactly one fuel pickup is turned on, and renames still match the shown sets.
		hurdles.readjust_using_this_obj.transform.position = r.parent.transform.position;
		Host.Frame();
		Assert.Equal(4, r.check_points.time_range);
		Assert.True(fuel.fuel_1.activeSelf ^ fuel.fuel_2.activeSelf);
		Assert.InRange(System.Array.FindAll(hurdles.ambulance_hurdle, o => o.activeSelf).Length, 1, 2);
		for (int s = 0; s < 6; s++)
			Assert.Equal(hurdles.ambulance_hurdle[s].activeSelf, sets[s][0].name != "Waypoint");
		// A second trigger keeps time_range at 4 for 5 seconds, then sets it to 2 by 10.1 seconds.
		hurdles.readjust_using_this_obj.transform.position = r.parent.transform.position;
		Host.Run(5);
		Assert.Equal(4, r.check_points.time_range);
		Host.Run(5.1f);
		Assert.Equal(2, r.check_points.time_range);
		Assert.Empty(Host.Errors);
	}
}
