/*
 * Checks riding along a waypoint path: speed and lean at a turn waypoint, the wrap back to the
 * start, and what follows the rider. R2 builds a small track by hand. FollowTests uses the full
 * race and steps frames until the rider reaches waypoints with given names.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
	[Fact]
	public void R2_ride()
	{
		Host.Reset();
		GameObject track = Race.Obj("track");
		for (int i = 0; i < 8; i++)
			Race.Obj(i == 4 ? "r" : "Waypoint", track).transform.position = new Vector3(i * 40, 0, 0);
		GameObject parent = Race.Obj("player_homove_parent");
		hoMove path = parent.AddComponent<hoMove>();
		path.waypoint_parent = track;
		var bend = Host.Placeholders(Race.Obj("rider", parent).AddComponent<player_speed_and_bend>());
		bend.player_homove_parent = parent;
		bend.straight_speed = 90;
		bend.turn_speed = 40;
		bend.turn_reduction = 100;
		bend.acceleration = 100;
		bend.turn_angle = 20;

		while (path.currentPoint != 4) Host.Frame();
		float entering = path.speed;
		// The rider enters waypoint 4 at its straight_speed of 90.
		Assert.Equal(90, entering, 0);
		while (path.currentPoint == 4) Host.Frame();
		Assert.True(path.speed < entering - 10, "slows toward turn_speed at the r waypoint");
		// A right lean is a negative z angle, which reads back between 0 and 360, so above 300.
		Assert.True(bend.rotation_obj.transform.localEulerAngles.z > 300, "leans right");
		float leaving = path.speed;
		Host.Run(0.3f);
		Assert.True(path.speed > leaving, "speeds up again after it");
		while (path.currentPoint != 0) Host.Frame();
		// At the last waypoint x is 280 (7 × 40). Once currentPoint moves on to 1, the rider has
		// been put back on waypoint 0 at x 0.
		Assert.Equal(280, parent.transform.position.x, 0);
		while (path.currentPoint == 0) Host.Frame();
		Assert.Equal(1, path.currentPoint);
		Assert.Equal(0, parent.transform.position.x, 0);
		Assert.Empty(Host.Errors);
	}
}

public class FollowTests
{
	[Fact]
	public void Ride_is_followed_heard_shown_and_waved_at()
	{
		Race r = Play.Riding();
		Text speed = Race.Obj("speed").AddComponent<Text>();
		r.parent.AddComponent<speed_text>().speed_textfield = speed;
		GameObject follower = Race.Obj("follower");
		follower.AddComponent<follow_homove_obj>().player_homove_parent = r.parent;
		GameObject[] waves = r.rider.GetComponent<activate_waving_waypoint>().expected_wave_point;
		int wave = System.Array.FindIndex(waves, w => w.name == "w");
		// The race's wave list must contain a waypoint named w.
		Assert.NotEqual(-1, wave);
		while (r.path.get_current_way_point() != waves[wave]) Host.Frame();
		Host.Frame();
		Assert.True(r.rider.GetComponent<Animation>().IsPlaying("waving_hand"));
		// Exactly one waypoint named w may be in the list.
		Assert.Single(waves, w => w.name == "w");
		while (r.path.get_way_point_for_cam().name != "l") Host.Frame();
		// Near the l camera waypoint, the camera target turns to a yaw between 270 and 340.
		Host.Run(0.5f);
		Assert.InRange(r.cam_follow.transform.localEulerAngles.y, 270, 340);
		Assert.Equal("" + (int)r.path.speed, speed.text);
		// The engine pitch tracks speed / 40 to one decimal place.
		Assert.Equal(r.path.speed / 40, r.sound.GetComponent<sounds>().Engine_sound_obj.GetComponent<AudioSource>().pitch, 1);
		Assert.True(Vector3.Distance(follower.transform.position, r.parent.transform.position) < 30);
		Transform target = r.cam_follow.transform;
		Vector3 camera = r.main_camera.transform.position;
		// The camera keeps about 10 units from its target on the ground plane.
		Assert.InRange(Vector3.Distance(new Vector3(camera.x, 0, camera.z), new Vector3(target.position.x, 0, target.position.z)), 9.9f, 10.1f);
		Assert.Empty(Host.Errors);
	}
}
