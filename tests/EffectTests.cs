/*
 * Tests the tutorial lessons, the track-over panel and how often it offers a revive, and the small
 * visual scripts. These cover edge pulsing, panel tint, the moving shine, animation while paused,
 * rotations, mesh merging, and a UI strip that follows a world object. Objects come from Race.Obj,
 * unset references are filled by Host.Placeholders, and time moves only through Host.Frame and
 * Host.Run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests
{

	/// <summary>
	/// Builds a help_boost_slowdown with two lesson objects and a swipe distance of 100. Its other
	/// references are filled with placeholders, and the main panel and both lessons start hidden so
	/// that the test can see them appear.
	/// </summary>
	static help_boost_slowdown Lessons()
	{
		var help = Race.Obj("help").AddComponent<help_boost_slowdown>();
		help.help_nested_cats = new[] { Race.Obj("boost_lesson"), Race.Obj("slow_lesson") };
		help.swape_distt = 100;
		Host.Placeholders(help);
		foreach (GameObject o in new[] { help.help_cat_main, help.help_nested_cats[0], help.help_nested_cats[1] }) o.SetActive(false);
		return help;
	}

	[Fact]
	public void R15_tutorials_and_track_over()
	{
		Host.Reset();
		help_boost_slowdown help = Lessons();
		// While play_cat is off, 16 s pass without the help showing. Once it is on, the boost
		// lesson appears within 2 s and freezes time.
		help.play_cat.SetActive(false);
		Host.Run(16);
		Assert.False(help.help_cat_main.activeSelf);
		help.play_cat.SetActive(true);
		Host.Run(2);
		Assert.True(help.help_nested_cats[0].activeSelf);
		Assert.True(help.boost_pallet.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// After the reset and the first lesson, the stock must read revive 2, boost 3 and slow 3.
		Assert.Equal(new[] { 2, 3, 3 }, new[] { PlayerPrefs.GetInt("Revive_chance"), PlayerPrefs.GetInt("boost_motion"), PlayerPrefs.GetInt("slow_motion") });
		// Play.Up closes the boost lesson and restores timeScale to 1.
		Play.Up();
		Assert.False(help.help_cat_main.activeSelf);
		Assert.Equal(1, Time.timeScale);
		// The slow-down lesson must appear between 7.8 s and 8 s after the boost lesson closes.
		Host.Run(7.8f);
		Assert.False(help.help_nested_cats[1].activeSelf);
		Host.Run(0.2f);
		Assert.True(help.help_nested_cats[1].activeSelf);
		Assert.True(help.slow_down_pallet.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// Play.Up leaves the slow lesson open; only Play.Down closes it, and boost stays at 3.
		Play.Up();
		Assert.True(help.help_nested_cats[1].activeSelf);
		Play.Down();
		Assert.False(help.help_nested_cats[1].activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(3, PlayerPrefs.GetInt("boost_motion"));

		// With a second set of lessons, hidden pallets are shown again within one frame, and 30 s
		// pass without the main help opening.
		help = Lessons();
		help.boost_pallet.SetActive(false);
		help.slow_down_pallet.SetActive(false);
		Host.Frame();
		Assert.True(help.boost_pallet.activeSelf);
		Assert.True(help.slow_down_pallet.activeSelf);
		Host.Run(30);
		Assert.False(help.help_cat_main.activeSelf);

		var anims = Host.Placeholders(Race.Obj("help_anim").AddComponent<enable_help_anim>());
		var track_over = Host.Placeholders(Race.Obj("track_over").AddComponent<activate_trackover_obj>());
		// With a 3 s timer, 3.1 s shows the track-over panel and enables both animations; 1.5 s
		// later both are disabled.
		track_over.timer = 3;
		track_over.track_over.SetActive(false);
		track_over.revive_obj.SetActive(false);
		Host.Run(3.1f);
		Assert.True(anims.anim1.enabled && anims.anim2.enabled);
		Assert.True(track_over.track_over.activeSelf);
		Host.Run(1.5f);
		Assert.False(anims.anim1.enabled || anims.anim2.enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Track_over_offers_a_revive_about_one_time_in_three()
	{
		Host.Reset();
		int offers = 0;
		for (int i = 0; i < 300; i++)
		{
			var track_over = Host.Placeholders(Race.Obj("track_over").AddComponent<activate_trackover_obj>());
			track_over.revive_obj.SetActive(false);
			Host.Frame();
			Host.Frame();
			if (track_over.revive_obj.activeSelf) offers++;
		}
		// Across 300 fresh panels, about 100 offers (one in three) are expected. The range from 70
		// to 130 leaves room for random spread.
		Assert.InRange(offers, 70, 130);
	}

	[Fact]
	public void R16_effects()
	{
		Host.Reset();
		Renderer edges = Race.Obj("edges").AddComponent<Renderer>();
		edges.gameObject.AddComponent<heartbeat_petrolground_edges>().change = 0.05f;
		Image panel = Race.Obj("panel").AddComponent<Image>();
		var tint = panel.gameObject.AddComponent<panel_color>();
		var shine = Race.Obj("shine").AddComponent<shine_movement>();
		// The shine starts at x 700 with a step of 600. Over the loop below its x must reach
		// exactly -75 at the low end and between 750 and 760 at the high end.
		shine.move_step = 600;
		shine.GetComponent<RectTransform>().anchoredPosition = new Vector2(700, 20);
		Animation clip = Race.Obj("paused_anim").AddComponent<Animation>();
		clip["spin"].length = 2;
		clip.gameObject.AddComponent<play_anim_while_paused>();
		GameObject spinner = Race.Obj("spinner");
		var holder = Race.Obj("level_child", spinner).AddComponent<child_rotation>();
		holder.parnet = spinner;
		var spin = spinner.AddComponent<rotate>();
		spin.rotate_this = spinner;
		spin.z = 90;
		GameObject cash = Race.Obj("cash");
		cash.AddComponent<cash_rotate>();
		MeshFilter[] parts = Race.Many(2, i =>
		{
			MeshFilter f = Race.Obj("part" + i).AddComponent<MeshFilter>();
			f.sharedMesh = new Mesh { vertices = new[] { new Vector3(1, 0, 0) } };
			f.transform.position = new Vector3(10 * i, 5, 0);
			f.transform.eulerAngles = new Vector3(0, 90 * i, 0);
			return f;
		});
		MeshFilter merged = Race.Obj("merged").AddComponent<MeshFilter>();
		merged.gameObject.AddComponent<combine_mesh>().mesh_objs = parts;
		Host.Frame();
		tint.assign_color(new Color(0.2f, 0.3f, 1));
		Assert.Equal(0.15f, panel.color.a);
		tint.make_transparent();
		// With timeScale 0, the panel fade holds at 0.15 alpha. The paused animation still
		// advances: 31 steps of 0.075 s gives 2.325 s, past the 2 s clip length set above.
		Time.timeScale = 0;
		Host.Run(0.5f);
		Assert.Equal(0.15f, panel.color.a);
		Assert.Equal(0.075f * 31, clip["spin"].time, 3);
		Time.timeScale = 1;
		// 120 frames, 2 s, are enough to catch the lowest and highest edge alpha and the shine's
		// full sweep.
		float low = 1, high = 0, left = 1000, right = -1000;
		for (int i = 0; i < 120; i++)
		{
			Host.Frame();
			low = System.Math.Min(low, edges.material.color.a);
			high = System.Math.Max(high, edges.material.color.a);
			left = System.Math.Min(left, shine.GetComponent<RectTransform>().anchoredPosition.x);
			right = System.Math.Max(right, shine.GetComponent<RectTransform>().anchoredPosition.x);
		}
		Assert.InRange(low, 0, 0.06f);
		Assert.InRange(high, 1, 1.06f);
		Assert.True(panel.color.a <= 0);
		Assert.Equal(-75, left);
		Assert.InRange(right, 750, 760);
		Assert.Equal(0, holder.transform.eulerAngles.z, 2);
		// The spinner turns 90 degrees per second, that is 1.5 per frame at 1/60 s. The 121 frames
		// run at timeScale 1 give 181.5 degrees, while the child holder keeps a world z of 0.
		Assert.Equal(121 * 1.5f, spinner.transform.eulerAngles.z, 1);
		Assert.NotEqual(Vector3.zero.ToString(), cash.transform.eulerAngles.ToString());
		// Vertex (1,0,0) of part0, placed at (0,5,0), becomes (1,5,0). Part1 is turned 90 degrees
		// about y and placed at (10,5,0), so the same vertex becomes (10,5,-1). Both sources must
		// end inactive.
		Assert.Equal(new[] { "(1.00, 5.00, 0.00)", "(10.00, 5.00, -1.00)" }, System.Array.ConvertAll(merged.mesh.vertices, v => v.ToString()));
		Assert.False(parts[0].gameObject.activeSelf || parts[1].gameObject.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Speed_strip_follows_its_reference()
	{
		Host.Reset();
		GameObject camera = Race.Obj("MainCamera", null, "MainCamera");
		camera.AddComponent<Camera>();
		var strip = Race.Obj("strip").AddComponent<set_strip_of_speed>();
		strip.reff = Race.Obj("bike");
		strip.reff.transform.position = new Vector3(3, 2, 20);
		Host.Frame();
		Vector2 expected = Camera.main.WorldToScreenPoint(strip.reff.transform.position);
		// The strip's position must equal the camera's screen point for the bike. The second check
		// makes sure that point is not zero, so the match means something.
		Assert.Equal(expected.ToString(), ((Vector2)strip.GetComponent<RectTransform>().anchoredPosition).ToString());
		Assert.NotEqual(new Vector2(0, 0).ToString(), expected.ToString());
		Assert.Empty(Host.Errors);
	}
}
