/*
 * Checks pickups met by the rider and the spawners that place them on the track. R5 and the second
 * test drop single pickups onto a riding race and read counters, preferences and health. The
 * spawner test pauses the rider at one waypoint and lets every spawner run for 160 s. It then
 * counts, through the Spawned list, each copy they created and checks where each one stands.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PickupTests
{
	[Fact]
	public void R5_pickups()
	{
		Race r = Play.Riding();
		GameObject stunts = Race.Obj("stunt_generator");
		var stunt_gen = stunts.AddComponent<stunt_prefeb_generator>();
		// The only generation point is the track's waypoint 60.
		stunt_gen.target_generation_points = new[] { r.track.transform.GetChild(60) };
		stunt_gen.prefeb_to_generate = Race.Pickup("Stunt");
		Host.Frame();
		GameObject star = Play.Drop(r, "Star");
		Assert.Equal(1, r.stars.Total_star_collected());
		Assert.Equal("1", r.stars.Star_got_text.text);
		Host.Frame();
		// A destroyed object compares false, so this checks the star is gone one frame after it is
		// collected.
		Assert.False(star);
		Play.Drop(r, "Check_point");
		Assert.Equal(1, r.check_points.Total_check_point_collected());
		r.fuel.fuel_amount = 0.5f;
		Play.Drop(r, "Fuel");
		// A fuel pickup adds 0.1, taking fuel from 0.5 to about 0.6.
		Assert.InRange(r.fuel.fuel_amount, 0.59f, 0.6f);
		Play.Drop(r, "Shield");
		Assert.True(r.hits.have_shield);
		Assert.True(r.hits.shield.activeSelf);
		Play.Drop(r, "Boost");
		Play.Drop(r, "Slow_motion");
		Play.Drop(r, "Revive");
		// Boost, slow motion and revive are counted in preferences, each now 1.
		Assert.Equal(1, PlayerPrefs.GetInt("boost_motion"));
		Assert.Equal(1, PlayerPrefs.GetInt("slow_motion"));
		Assert.Equal(1, PlayerPrefs.GetInt("Revive_chance"));
		// At full health of 6 the pack is left in place and health stays 6.
		GameObject spare = Play.Drop(r, "Health_pack");
		Host.Frame();
		Assert.True(spare);
		Assert.Equal(6, r.hits.health);
		Play.Drop(r, "Stunt");
		// A stunt pickup adds 50 to the Score preference and shows the stunt score.
		Assert.Equal(50, PlayerPrefs.GetInt("Score"));
		Assert.True(r.hits.score_of_stunt.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Fuel_and_health_only_below_full_and_nothing_after_the_lap_or_death()
	{
		Race r = Play.Riding();
		// Above 1 fuel, a pickup adds nothing. Below full health, a pack adds one and shows the
		// first patch again.
		r.fuel.fuel_amount = 1.05f;
		Play.Drop(r, "Fuel");
		Assert.InRange(r.fuel.fuel_amount, 1.04f, 1.05f);
		r.hits.health = 4;
		Play.Drop(r, "Health_pack");
		Assert.Equal(5, r.hits.health);
		Assert.True(r.health.GetComponent<deaactive_health_patch>().patches[0].activeSelf);
		// Stars met after the lap is complete or after death are not counted.
		r.hits.lap_complete_flag = true;
		Play.Drop(r, "Star");
		r.hits.lap_complete_flag = false;
		r.hits.death = true;
		Play.Drop(r, "Star");
		Assert.Equal(0, r.stars.Total_star_collected());
	}

	/// <summary>
	/// Passes when the object stands on one of the waypoints 20 to 40 past point 90, wrapping at
	/// 100 (so waypoints 10 to 30). It must be raised by height and sit either at the waypoint's z
	/// or 14.5 to one side.
	/// </summary>
	static void Ahead(Race r, GameObject spawned, float height)
	{
		Vector3 p = spawned.transform.position;
		for (int i = 20; i <= 40; i++)
		{
			Vector3 w = r.track.transform.GetChild((90 + i) % 100).position;
			if (p.x == w.x && p.y == w.y + height && (p.z == w.z || Mathf.Abs(p.z - w.z) == 14.5f)) return;
		}
		Assert.Fail(spawned.name + " at " + p + " is not 20 to 40 waypoints ahead in a lane");
	}

	static GameObject Prefab(string name)
	{
		// Spawned makes each copy of the prefab add itself to Spawned.all on Awake.
		GameObject p = Host.Prefab(name);
		p.AddComponent<Spawned>();
		return p;
	}

	[Fact]
	public void Spawners_place_ahead_in_a_lane_and_stop_at_their_caps()
	{
		Race r = Play.Level();
		// The rider is paused at waypoint 90 with no fuel use, so it stays put for all 160 s and
		// every spawn is measured from the same place.
		r.path.Pause();
		r.path.currentPoint = 90;
		r.fuel.fuel_consuption = 0;
		r.stars.star_prefeb = Prefab("star");
		r.stars.total_stars = 1;
		r.check_points.Checkpoint_prefeb = Prefab("check");
		r.check_points.Total_checkpoint = 2;
		var cash = Host.Placeholders(Race.Obj("cash").AddComponent<cash_obj>());
		cash.waypoint_parent = r.track;
		cash.player = r.parent;
		cash.cash_prefeb = Prefab("cash");
		cash.Total_cash = 2;
		cash.time_range = 4;
		var gen = Race.Obj("gen").AddComponent<prefeb_generator>();
		gen.waypoint_parent = r.track;
		gen.player = r.parent;
		gen.prefeb_to_generate = Prefab("boost");
		gen.min_time = 5;
		gen.max_time = 6;
		gen.y_pos_to_add = 3;
		var shield = Race.Obj("shield").AddComponent<shield_gen>();
		shield.waypoint_parent = r.track;
		shield.player = r.parent;
		shield.Health_prefeb = Prefab("shield");
		shield.min_time = 5;
		shield.max_time = 6;
		var revive = Race.Obj("revive").AddComponent<revive_chance>();
		revive.waypoint_parent = r.track;
		revive.player = r.parent;
		revive.prefeb = Prefab("revive");
		Host.Run(160);
		// Unity names instantiated copies with a (Clone) suffix, so counts match on that name.
		System.Func<string, int> count = name => Spawned.all.FindAll(g => g.name == name + "(Clone)").Count;
		Assert.Equal(6, count("star"));
		Assert.Equal(2, count("check"));
		Assert.Equal(2, count("cash"));
		Assert.Equal(1, count("revive"));
		Assert.InRange(count("boost"), 30, 32);
		Assert.InRange(count("shield"), 30, 32);
		// The expected heights above the waypoint, in the same order as names.
		float[] heights = { 1.5f, 10.5f, 6.75f, 3, 2, 1 };
		string[] names = { "star", "check", "cash", "boost", "shield", "revive" };
		foreach (GameObject g in Spawned.all)
			Ahead(r, g, heights[System.Array.IndexOf(names, g.name.Replace("(Clone)", ""))]);
		Assert.Empty(Host.Errors);
	}
}
