using UnityEngine;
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
		Assert.Equal(90, entering, 0);
		while (path.currentPoint == 4) Host.Frame();
		Assert.True(path.speed < entering - 10, "slows toward turn_speed at the r waypoint");
		Assert.True(bend.rotation_obj.transform.localEulerAngles.z > 300, "leans right");
		float leaving = path.speed;
		Host.Run(0.3f);
		Assert.True(path.speed > leaving, "speeds up again after it");
		while (path.currentPoint != 0) Host.Frame();
		Assert.Equal(280, parent.transform.position.x, 0);
		while (path.currentPoint == 0) Host.Frame();
		Assert.Equal(1, path.currentPoint);
		Assert.Equal(0, parent.transform.position.x, 0);
		Assert.Empty(Host.Errors);
	}
}
