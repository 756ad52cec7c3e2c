/*
 * Builds the menu scene from plain objects. It creates hidden screens for start, shop, level
 * selection, daily deals and in-app purchase, each carrying its script. Each script's fields point
 * to the neighbouring screens. Play.Menu runs Build whenever the menu scene loads, and tests reach
 * each script through the returned Menu's fields. menu_initializer, made last, is given the three
 * screens it can open on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The "menu" scene as the Unity scene wires it: start screen, shop, level selection, daily wheel, in-app screen.</summary>
public class Menu
{
	public menu_initializer init;
	public menu_start start;
	public model_selection shop;
	public level_selection levels;
	public level_screen_fade_inout fade;
	public inap_purchase inap;
	public daily_deal_handler daily;
	public rotate_wheel wheel;
	public daily_deals_wins wins;
	public animated_text win_text;
	/// <summary>
	/// The two start-screen bikes; index 1 is the heavy one.
	/// </summary>
	public set_texture_of_bike_and_deactive_when_anim_complete[] riders;

	/// <summary>
	/// Creates the object and deactivates it before returning, so components added to it don't run
	/// until it is shown.
	/// </summary>
	public static GameObject Hidden(string name)
	{
		GameObject o = Race.Obj(name);
		o.SetActive(false);
		return o;
	}

	/// <summary>
	/// Builds a hidden start-screen bike with bike and biker models, ten textures each and two ride
	/// animations. It is set to show after 2 s, and Start_bg links it to the start screen.
	/// </summary>
	static set_texture_of_bike_and_deactive_when_anim_complete Rider(int i, GameObject start_bg)
	{
		GameObject o = Hidden("menu_bike" + i);
		o.AddComponent<BoxCollider>();
		o.AddComponent<AudioSource>();
		o.AddComponent<Animation>();
		var r = o.AddComponent<set_texture_of_bike_and_deactive_when_anim_complete>();
		r.bike = Race.Obj("bike", o);
		r.bike.AddComponent<Renderer>();
		r.biker = Race.Obj("biker", o);
		r.biker.AddComponent<Renderer>();
		r.bike_texture = Race.Many(10, k => new Texture { name = "bike" + k });
		r.biker_texture = Race.Many(10, k => new Texture { name = "biker" + k });
		r.anim_names = new[] { "ride_12", "ride_8" };
		r.invoke_time = 2;
		// Only the bike at index 1 is heavy.
		r.player_is_heavy = i == 1;
		r.Start_bg = start_bg;
		return r;
	}

	/// <summary>
	/// Builds a hidden shop bike whose slide animations are given a length of 1 s and whose model
	/// has bike and biker renderers.
	/// </summary>
	static GameObject ShopBike(int i)
	{
		GameObject bike = Hidden("shop_bike" + i);
		bike.AddComponent<AudioSource>();
		Animation slide = bike.AddComponent<Animation>();
		slide["move_center_to_left"].length = 1;
		slide["move_right_to_center"].length = 1;
		GameObject model = Race.Obj("heavy_menu", bike);
		model.AddComponent<Animation>();
		Race.Obj("bike_crb", model).AddComponent<Renderer>();
		Race.Obj("biker-v3", model).AddComponent<Renderer>();
		return bike;
	}

	public static Menu Build()
	{
		var m = new Menu();
		GameObject start_bg = Hidden("start_bg");
		start_bg.AddComponent<GUITexture>();
		GameObject shop_bg = Hidden("model_selection_bg");
		GameObject levels_bg = Hidden("level_selection_bg");
		GameObject daily_bg = Hidden("daily_deals_bg");
		GameObject inap_bg = Hidden("inap_bg");

		// The riders are made before menu_start so that its bikes array can list them.
		m.riders = Race.Many(2, i => Rider(i, start_bg));
		m.start = start_bg.AddComponent<menu_start>();
		m.start.Start_bg = start_bg;
		m.start.next_bg = shop_bg;
		m.start.daily_deals_cat = daily_bg;
		m.start.bikes = System.Array.ConvertAll(m.riders, r => r.gameObject);
		m.start.store_bikes = new GameObject[0];
		m.start.music_obj = Race.Obj("music");
		m.start.music_obj.AddComponent<AudioSource>().clip = new AudioClip { name = "music", length = 100 };
		m.start.prev_bg = Hidden("quit_bg");
		m.start.prev_cat = Hidden("quit_dialog");
		m.start.settings_panel = Hidden("settings_panel");
		m.start.loading_temp = Hidden("loading_temp");
		Host.Placeholders(m.start);

		m.shop = shop_bg.AddComponent<model_selection>();
		m.shop.Model_selection_bg = shop_bg;
		m.shop.prev_bg = start_bg;
		m.shop.next_bg = levels_bg;
		m.shop.inap_bg = inap_bg;
		// The shop shares the start screen's loading_temp object.
		m.shop.loading_temp = m.start.loading_temp;
		m.shop.rewarded_videoDialogue = Hidden("rewarded_video_dialog");
		m.shop.bikes = Race.Many(5, ShopBike);
		m.shop.bikes_texture = Race.Many(5, i => new Texture { name = "shop_bike" + i });
		m.shop.biker_texture = Race.Many(5, i => new Texture { name = "shop_biker" + i });
		m.shop.bike_specs = Race.Many(5, i => Hidden("spec" + i));
		m.shop.loading_video_text = Race.Obj("video_text").AddComponent<Text>();
		Host.Placeholders(m.shop);

		m.levels = levels_bg.AddComponent<level_selection>();
		m.levels.prev_bg = shop_bg;
		m.levels.loading_cat = Hidden("loading_cat");
		m.levels.lev_num = Race.Many(5, i => Hidden("level" + (i + 1)));
		m.levels.objective = Race.Many(5, i => Hidden("objective" + (i + 1)));
		m.levels.more_levels = Hidden("more_levels");
		// total_level matches the five entries of the level, objective and image arrays.
		m.levels.total_level = 5;
		Host.Placeholders(m.levels);
		m.fade = levels_bg.AddComponent<level_screen_fade_inout>();
		levels_bg.AddComponent<GUITexture>();
		// The fade starts disabled, and level changes switch it on (see the level tests).
		m.fade.change = 2;
		m.fade.enabled = false;
		m.fade.sp = Race.Many(5, i => Hidden("level_image" + (i + 1)));

		m.inap = inap_bg.AddComponent<inap_purchase>();
		m.inap.prev_cat = shop_bg;
		m.inap.inap_canvas_cat = Hidden("inap_canvas");

		m.daily = daily_bg.AddComponent<daily_deal_handler>();
		m.daily.prev_cat = start_bg;
		GameObject wheel = Race.Obj("wheel", daily_bg);
		m.wheel = wheel.AddComponent<rotate_wheel>();
		m.daily.wheel = wheel;
		m.daily.no_more_daily_deals = Hidden("no_more_daily_deals");
		m.daily.shine = Hidden("shine");
		Host.Placeholders(m.daily);
		// Eight markers lie on a circle of radius 100 around the wheel, 45 degrees apart going
		// clockwise: marker 0 at (0, 100), marker 2 at (100, 0).
		GameObject[] markers = Race.Many(8, i => Race.Obj("marker" + i, wheel));
		for (int i = 0; i < 8; i++)
			markers[i].transform.localPosition = Quaternion.Euler(0, 0, -45 * i) * new Vector3(0, 100, 0);
		GameObject pointer = Race.Obj("pointer", daily_bg);
		// The pointer sits above marker 0, 10 units outside the circle, and is the object
		// play_tik_tik gets as distance_from.
		pointer.transform.position = new Vector3(0, 110, 0);
		m.wins = pointer.AddComponent<daily_deals_wins>();
		m.wins.objs = markers;
		m.win_text = Race.Obj("win_text", daily_bg).AddComponent<animated_text>();
		// There is one prize message per marker.
		m.win_text.allMessages = Race.Many(8, i => "prize " + i);
		m.win_text.letterPause = 0.05f;
		m.win_text.rotating_wheel = wheel;
		m.win_text.AllTextRefugee = m.win_text.gameObject.AddComponent<Text>();
		m.wins.win_text = m.win_text.gameObject;
		m.wheel.main_obj = daily_bg;
		m.wheel.daily_deal_win_obj = pointer;
		m.wheel.transparent_image = Hidden("transparent_image");
		m.wheel.transparent_image.AddComponent<Image>();
		wheel.AddComponent<AudioSource>().clip = new AudioClip { name = "tik", length = 0.05f };
		var tik = wheel.AddComponent<play_tik_tik>();
		tik.objs = markers;
		tik.distance_from = pointer;
		var swiper = Race.Obj("swipe_area", daily_bg).AddComponent<swape_wheel>();
		swiper.wheel = wheel;
		swiper.swape_distt = 100;

		// menu_initializer is given the three screens it chooses between (see M2).
		m.init = Race.Obj("menu_initializer").AddComponent<menu_initializer>();
		m.init.start_bg = start_bg;
		m.init.model_selection_bg = shop_bg;
		m.init.level_selection_bg = levels_bg;
		return m;
	}
}
