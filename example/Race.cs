// The race scene "Level_1" as the Unity scene would hold it, built from the game's own classes
// on the stand-in engine: a loop of waypoints, the rider and its camera, the race canvas, the
// spawners and the lap counter. The example plays it; the tests build on it.
using UnityEngine;
using UnityEngine.UI;

public class Race
{
	/// <summary>
	/// Build sets every one of these fields, so the example and the tests can reach each part of
	/// the scene once it is built.
	/// </summary>
	public GameObject track, parent, rider, cam_follow, main_camera, canvas, sound, health, lap_cube;
	public hoMove path;
	public fueling fuel;
	public colission hits;
	public player_speed_and_bend bend;
	public swipe input;
	public play_animations result;
	public random_anim_at_start intro;
	public handle_canvas_while_playing panels;
	public Stars_handler stars;
	public create_check_point check_points;
	public lap_complete laps;

	/// <summary>
	/// The parent and the tag are applied only when given, so a call with just a name makes an
	/// unparented, untagged object.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>
	/// Calls make with each index from 0 to count - 1 in order; a count of 0 gives an empty array.
	/// </summary>
	public static T[] Many<T>(int count, System.Func<int, T> make)
	{
		var all = new T[count];
		for (int i = 0; i < count; i++) all[i] = make(i);
		return all;
	}

	static Texture[] Textures(string name) => Many(10, i => new Texture { name = name + i });

	/// <summary>A pickup prefab: the parent that a pickup destroys, and the tagged trigger under it.</summary>
	public static GameObject Pickup(string tag, float height = 4)
	{
		// The root comes from Host.Prefab and is kept out of the scene, and the tagged child goes
		// with it. Neither gets messages or trigger checks until a copy of the root is
		// instantiated.
		GameObject p = Host.Prefab(tag + "_prefab");
		GameObject child = Obj(tag, p, tag);
		BoxCollider box = child.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(4, height, 4);
		return p;
	}

	/// <summary>
	/// A rectangle 600 by 150 of 100 waypoints, 15 apart: straights along x, left turns named "l"
	/// on the short sides.
	/// </summary>
	static GameObject Track()
	{
		GameObject t = Obj("track");
		Vector3[] corners = { new Vector3(0, 0, 0), new Vector3(600, 0, 0), new Vector3(600, 0, 150), new Vector3(0, 0, 150) };
		for (int side = 0; side < 4; side++)
		{
			Vector3 a = corners[side], b = corners[(side + 1) % 4];
			// Each side gets its length divided by 15 waypoints: 40 on the two 600 sides and 10 on
			// the two 150 sides, 100 in all. childCount numbers them in build order.
			int n = (int)(Vector3.Distance(a, b) / 15);
			for (int i = 0; i < n; i++)
			{
				int index = t.transform.childCount;
				// Indices 41 to 50 and 91 to 99 are named "l". That is the first short side after
				// its starting corner 40, the corner 50, and the second short side after its
				// starting corner 90.
				bool turn = index > 40 && index <= 50 || index > 90;
				// i / n runs from 0 up to (n - 1) / n, so each side starts at its own corner and
				// leaves the far corner to the next side; index 20, for example, lands at (300, 0,
				// 0).
				Obj(turn ? "l" : "Waypoint", t).transform.position = a + (b - a) * (i / (float)n);
			}
		}
		return t;
	}

	public static Race Build(int total_laps = 2)
	{
		var r = new Race();
		// The track must come first, because the GetChild(20) and GetChild(70) lookups further
		// down need its children.
		r.track = Track();
		r.sound = Obj("Sound", null, "Sound");
		var s = r.sound.AddComponent<sounds>();
		s.Engine_sound_obj = Obj("engine");
		s.action_sound = Obj("action");
		s.got_somthing_sound_obj = Obj("got_something");
		s.game_play_sound = Obj("commentary");
		foreach (GameObject o in new[] { s.Engine_sound_obj, s.action_sound, s.got_somthing_sound_obj, s.game_play_sound })
			o.AddComponent<AudioSource>();
		// Each clip is given a length of 1 s, because a blank clip lasts 0 and an AudioSource
		// playing it never reports isPlaying.
		s.clip = Many(4, i => new AudioClip { name = "action" + i, length = 1 });
		s.got_somthing_sound_obj_clip = Many(10, i => new AudioClip { name = "got" + i, length = 1 });
		s.game_play_clip = Many(6, i => new AudioClip { name = "commentary" + i, length = 1 });

		r.health = Obj("Health", null, "Health");
		var patch = r.health.AddComponent<deaactive_health_patch>();
		patch.patches = Many(10, i => Obj("patch" + i, r.health));
		Host.Placeholders(patch);

		r.parent = Obj("player_homove_parent");
		r.path = r.parent.AddComponent<hoMove>();
		r.path.waypoint_parent = r.track;
		r.fuel = Host.Placeholders(r.parent.AddComponent<fueling>());
		r.fuel.fuel_consuption = 0.01f;
		var child_behavior = r.parent.AddComponent<Handle_child_Behavior>();
		child_behavior.bike_texture = Textures("bike");
		child_behavior.biker_texture = Textures("biker");
		s.player = r.parent;

		// The rider is both r.rider and the heavy of Handle_child_Behavior. Below it nest
		// heavy_parnt (the lean object), then heavy, then the bike and biker renderers.
		r.rider = child_behavior.heavy = Obj("rider", r.parent, "Player");
		GameObject lean = Obj("heavy_parnt", r.rider);
		GameObject model = Obj("heavy", lean);
		Obj("bike_crb", model).AddComponent<Renderer>();
		Obj("biker-v3", model).AddComponent<Renderer>();
		BoxCollider body = r.rider.AddComponent<BoxCollider>();
		// A trigger 3 wide, 24 high and 6 long. Against a 4-unit pickup box, the centres must come
		// within 3.5, 14 and 5 on x, y and z to overlap.
		body.size = new Vector3(3, 24, 6);
		body.isTrigger = true;
		Animation rider_anim = r.rider.AddComponent<Animation>();
		// A state is created blank with length 0 the first time it is named, so each state here is
		// given a length of 1 s.
		rider_anim["slow_run"].length = 1;
		rider_anim["stop_run"].length = 1;
		rider_anim["waving_hand"].length = 1;

		r.hits = r.rider.AddComponent<colission>();
		r.hits.homove_obj = r.parent;
		r.hits.play_death_sound_obj = r.sound;
		r.hits.health_pallet = r.health;
		r.hits.anim_obj = r.rider;
		r.hits.fuel_from_canvas = Obj("fuel_from_canvas");
		r.hits.fuel_from_canvas.AddComponent<Animation>()["fueling"].length = 1;
		r.hits.fuel_from_canvas.SetActive(false);
		r.hits.ramp_cameras = Many(10, i => Obj("ramp_camera" + i));
		// This call comes after the hand wiring, because Placeholders fills only public
		// GameObject, Transform and engine-component fields that are still null. homove_obj,
		// health_pallet and the other fields set above keep their objects.
		Host.Placeholders(r.hits);

		r.bend = r.rider.AddComponent<player_speed_and_bend>();
		r.bend.player_homove_parent = r.parent;
		r.bend.rotation_obj = lean;
		r.bend.turn_angle = 15;
		r.bend.turn_speed = 60;
		r.bend.straight_speed = 90;
		r.bend.turn_reduction = 20;
		r.bend.acceleration = 30;
		Host.Placeholders(r.bend);

		r.input = r.rider.AddComponent<swipe>();
		r.input.swape_distt = 50;
		r.input.rotation_obj = lean;
		r.input.sound_obj = r.sound;
		r.input.speed_up_down_panel = Obj("speed_up_down_panel");
		r.input.speed_up_down_panel.AddComponent<Image>();
		r.input.speed_up_down_panel.AddComponent<panel_color>();
		Host.Placeholders(r.input);
		// These pallets exist only once Placeholders has made them, and it makes them active, so
		// they are switched off after the call.
		r.input.boost_motion_pallet.SetActive(false);
		r.input.slow_motion_pallet.SetActive(false);

		r.result = Host.Placeholders(r.rider.AddComponent<play_animations>());
		r.result.anim_obj = r.rider;
		// Waypoints 20 and 70 are (300, 0, 0) and (300, 0, 150), the middles of the two long
		// straights.
		r.rider.AddComponent<activate_waving_waypoint>().expected_wave_point = new[] { r.track.transform.GetChild(20).gameObject, r.track.transform.GetChild(70).gameObject };

		r.canvas = Obj("Canvas handler");
		r.panels = Host.Placeholders(r.canvas.AddComponent<handle_canvas_while_playing>());
		r.panels.player_obj_to_retrive = r.rider;
		r.panels.Revive_pallet.SetActive(false);
		r.panels.Revive_inap_pallet.SetActive(false);

		r.cam_follow = Obj("Cam_follow", r.rider, "Cam_follow");
		r.cam_follow.AddComponent<move_camfollow_at_turn>().homove_obj = r.parent;
		Animation intro_anim = r.cam_follow.AddComponent<Animation>();
		intro_anim["intro_1"].length = 2;
		intro_anim["intro_2"].length = 3;
		r.intro = r.cam_follow.AddComponent<random_anim_at_start>();
		r.intro.total_anim = 2;
		// Start_cat reuses the play_mode object that Placeholders made when panels was filled, so
		// the two scripts share one object.
		r.intro.Start_cat = r.panels.play_mode;
		r.intro.level_1_sound = r.sound;
		r.intro.help_nested_cat = new[] { Obj("help_swipe") };
		Host.Placeholders(r.intro);

		r.main_camera = Obj("MainCamera", null, "MainCamera");
		// Camera.main returns the first active object tagged MainCamera that has an enabled
		// Camera, which is this one.
		r.main_camera.AddComponent<Camera>();
		r.main_camera.AddComponent<SmoothFollowCSharp>();

		r.stars = Obj("Stars").AddComponent<Stars_handler>();
		r.stars.waypoint_parent = r.track;
		r.stars.player = r.parent;
		r.stars.star_prefeb = Pickup("Star");
		r.stars.total_stars = 8;
		r.stars.stars_for_this_lap = 2;
		r.stars.generate_time_min_range = 2;
		r.stars.generate_time_max_range = 4;
		Host.Placeholders(r.stars);

		r.check_points = Obj("create_check_point").AddComponent<create_check_point>();
		r.check_points.waypoint_parent = r.track;
		r.check_points.player = r.parent;
		// A height of 22 makes the check-point trigger 22 tall instead of 4. Against the rider's
		// 24-high box, their centres must then be under 23 apart in y.
		r.check_points.Checkpoint_prefeb = Pickup("Check_point", 22);
		r.check_points.Total_checkpoint = 3;
		r.check_points.check_point_for_lap = 1;
		r.check_points.time_range = 6;
		Host.Placeholders(r.check_points);

		Host.Placeholders(Obj("fuel_generation").AddComponent<fuel_generation>());

		r.lap_cube = Obj("lap_cube");
		// The cube sits on waypoint 96: on the side running from (0, 0, 150) to (0, 0, 0), 150 -
		// 15 × 6 = 60.
		r.lap_cube.transform.position = new Vector3(0, 0, 60);
		r.laps = Obj("lap_complete").AddComponent<lap_complete>();
		r.laps.lap_complete_cube = r.lap_cube;
		r.laps.player = r.parent;
		r.laps.total_Laps = total_laps;
		r.laps.inc_in_speed = 5;
		r.laps.consuption = 0.001f;
		r.laps.lap_text = Obj("lap_text");
		r.laps.lap_text.AddComponent<Text>();
		Host.Placeholders(r.laps);
		return r;
	}
}
