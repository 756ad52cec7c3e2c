using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on an empty world; the engine's state is global.</summary>
static class Play
{
	/// <summary>The menu scene last built.</summary>
	public static Menu menu;

	/// <summary>
	/// Registers the scenes in build order (the example's race for each level) and loads one; returns
	/// the race when a level loads.
	/// </summary>
	public static Race Level(string name = "Level_1", int laps = 2, System.Action before = null)
	{
		Host.Reset();
		Spawned.all.Clear();
		set_forward_if_crossed_by_player.vehicle_crossed = 0;
		menu_initializer.ist_time = handle_intro_and_play.ist_time = menu_start.show_admob_once = true;
		handle_canvas_while_playing.show_menuAd = level_selection.onceAd = false;
		before?.Invoke();
		Race r = null;
		Host.Scene("bef_menu", () => { });
		Host.Scene("menu", () => menu = global::Menu.Build());
		for (int i = 1; i <= 5; i++) Host.Scene("Level_" + i, () => r = Race.Build(laps));
		Host.Load(name);
		return r;
	}

	public static Menu Menu(System.Action before = null)
	{
		Level("menu", 2, before);
		return menu;
	}

	/// <summary>The race, past its intro: the rider's collider is a trigger again.</summary>
	public static Race Riding(string name = "Level_1", System.Action before = null)
	{
		Race r = Level(name, 2, before);
		PlayerPrefs.SetInt("play_help", 1);
		Host.Run(4);
		Assert.True(r.rider.GetComponent<BoxCollider>().isTrigger);
		return r;
	}

	/// <summary>A vertical swipe over three frames, and a moment for it to take effect.</summary>
	public static void Up() { Host.Swipe(new Vector2(500, 100), new Vector2(500, 600)); Host.Run(0.1f); }
	public static void Down() { Host.Swipe(new Vector2(500, 600), new Vector2(500, 100)); Host.Run(0.1f); }

	/// <summary>A pickup or hazard with this tag dropped on the rider, met in the next frame.</summary>
	public static GameObject Drop(Race r, string tag)
	{
		GameObject p = Object.Instantiate(Race.Pickup(tag));
		p.transform.position = r.rider.transform.position;
		Host.Frame();
		return p;
	}

	/// <summary>A traffic bike as the race scene holds one: root (tag Traffic) / vehicle / heavy collider / heavy model.</summary>
	public static Select_bike Traffic(string root_name, Vector3 at)
	{
		GameObject root = Race.Obj(root_name, null, "Traffic");
		GameObject vehicle = Race.Obj("vehicle", root);
		var bike = vehicle.AddComponent<Select_bike>();
		bike.heavy = Race.Obj("heavy_bike", vehicle);
		bike.heavy.AddComponent<BoxCollider>().size = new Vector3(3, 4, 6);
		bike.heavy.AddComponent<Show_turning_heavy>().enabled = false;
		GameObject model = Race.Obj("heavy", bike.heavy);
		model.AddComponent<Animation>();
		Race.Obj("bike_crb", model).AddComponent<Renderer>();
		Race.Obj("biker-v3", model).AddComponent<Renderer>();
		bike.bike = Race.Many(10, i => new Texture { name = "bike" + i });
		bike.biker = Race.Many(10, i => new Texture { name = "biker" + i });
		root.transform.position = at;
		return bike;
	}
}

/// <summary>Put on a prefab: each copy that wakes in the scene is listed, so a test can find what was spawned.</summary>
public class Spawned : MonoBehaviour
{
	public static readonly System.Collections.Generic.List<GameObject> all = new System.Collections.Generic.List<GameObject>();
	void Awake() { all.Add(gameObject); }
}
