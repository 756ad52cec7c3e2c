/*
 * Checks the start of a level, beginning with the intro that hands over to game play. It also
 * covers the fade images and the three-two-one countdown objects, the first-time help screen, and
 * the health pallet and bike textures chosen in the menu. Most tests build objects on the spot
 * with Race.Obj and Host.Placeholders and attach the component under test. They then step frames
 * and check which objects are active. handle_intro_and_play.ist_time is static, so R1_level_start
 * sets it before loading.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Makes a black Image with the given alpha for a fade component to work on.
	/// </summary>
	static Image Faded(string name, float alpha)
	{
		GameObject go = Race.Obj(name);
		Image image = go.AddComponent<Image>();
		image.color = new Color(0, 0, 0, alpha);
		return image;
	}

	[Fact]
	public void R1_level_start()
	{
		Host.Reset();
		handle_intro_and_play.ist_time = true;
		handle_intro_and_play play = null;
		player_intro_anim sweep = null;
		Host.Scene("Level_1", () =>
		{
			play = Host.Placeholders(Race.Obj("intro_switcher").AddComponent<handle_intro_and_play>());
			play.ramps_Collection.SetActive(false);
			sweep = Host.Placeholders(Race.Obj("intro_anim").AddComponent<player_intro_anim>());
			sweep.intro_gameplay_switcher_obj = play.gameObject;
			sweep.anim_obj.AddComponent<Animation>()["start"].length = 2;
			sweep.level_1_intro = true;
			Race.Obj("sleep").AddComponent<Prevent_sleep>();
		});
		Host.Load("Level_1");
		Host.Frame();
		Assert.True(play.intro.activeSelf);
		Assert.False(play.game_play.activeSelf);
		// Three seconds in, the camera is partway through its sweep. By 6.8 seconds it is back at
		// z 0, boom_boom is playing, and game play, ramps and never-sleep are all on.
		Host.Run(3);
		Assert.InRange(sweep.cam_follow.transform.localPosition.z, 14, 158);
		Host.Run(3.8f);
		Assert.Equal(0, sweep.cam_follow.transform.localPosition.z);
		Assert.True(sweep.anim_obj.GetComponent<Animation>().IsPlaying("boom_boom"));
		Assert.False(play.intro.activeSelf);
		Assert.True(play.game_play.activeSelf);
		Assert.True(play.ramps_Collection.activeSelf);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

		// Loading the level again goes straight to game play with no intro.
		Host.Load("Level_1");
		Host.Frame();
		Assert.False(play.intro.activeSelf);
		Assert.True(play.game_play.activeSelf);
		Assert.True(play.ramps_Collection.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Fades_and_counts()
	{
		Host.Reset();
		var switcher = Host.Placeholders(Race.Obj("intro_switcher").AddComponent<handle_intro_and_play>());
		Image fade_in = Faded("fade_in", 0);
		var fin = fade_in.gameObject.AddComponent<fadin>();
		// fadin starts from alpha 0 and is given the switcher to hand over to, while fadout starts
		// from alpha 1.
		fin.change = 1;
		fin.intro_level_switch_obj = switcher.gameObject;
		Image fade_out = Faded("fade_out", 1);
		fade_out.gameObject.AddComponent<fadout>().change = 1;
		var heartbeat = Race.Obj("heartbeat").AddComponent<play_bth_heartbeat>();
		heartbeat.at_intro_seen = true;
		heartbeat.three_two_one = Race.Many(3, i => Menu.Hidden("beat" + i));
		var count = Race.Obj("count").AddComponent<lev_2_canvas>();
		count.three_two_one = Race.Many(4, i => Menu.Hidden("count" + i));
		Host.Frame();
		Assert.True(heartbeat.three_two_one[0].activeSelf);
		Assert.True(count.three_two_one[0].activeSelf);
		// Within 1.1 seconds the fade out is transparent and switched off, and the switcher has
		// moved from intro to game play.
		Host.Run(1.1f);
		Assert.False(fade_out.gameObject.activeSelf);
		Assert.True(fade_out.color.a <= 0);
		Assert.False(switcher.intro.activeSelf);
		Assert.True(switcher.game_play.activeSelf);
		// The two countdowns move at their own pace: both are on their second item at 3.3 seconds,
		// the heartbeat reaches its last at 5.5, and the count reaches its last at 8.5.
		Host.Run(2.2f);
		Assert.Equal(new[] { false, true, false, false }, System.Array.ConvertAll(count.three_two_one, o => o.activeSelf));
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(heartbeat.three_two_one, o => o.activeSelf));
		Host.Run(2.2f);
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(heartbeat.three_two_one, o => o.activeSelf));
		Host.Run(3);
		Assert.Equal(new[] { false, false, false, true }, System.Array.ConvertAll(count.three_two_one, o => o.activeSelf));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Intro_clip_then_help_only_the_first_time()
	{
		Race r = Play.Level();
		Host.Frame();
		Animation clips = r.cam_follow.GetComponent<Animation>();
		// The intro clip is one of two, so the test takes whichever is playing.
		string played = clips.IsPlaying("intro_1") ? "intro_1" : "intro_2";
		Assert.True(clips.IsPlaying(played));
		// The rider's collider is solid during the intro and becomes a trigger about a second
		// after the help screen appears.
		Assert.False(r.rider.GetComponent<BoxCollider>().isTrigger);
		Host.Run(clips[played].length + 2.1f);
		Assert.True(r.intro.help_cat.activeSelf);
		// The help screen is recorded as seen in play_help, and it hides 4.5 seconds later to show
		// the play panel.
		Assert.Equal(1, PlayerPrefs.GetInt("play_help"));
		Host.Run(1);
		Assert.True(r.rider.GetComponent<BoxCollider>().isTrigger);
		Host.Run(4.5f);
		Assert.False(r.intro.help_cat.activeSelf);
		Assert.True(r.panels.play_mode.activeSelf);

		// With play_help already 1 the help stays hidden and play starts within 3.3 seconds.
		r = Play.Level("Level_1", 2, () => PlayerPrefs.SetInt("play_help", 1));
		r.intro.help_cat.SetActive(false);
		Host.Run(3.3f);
		Assert.False(r.intro.help_cat.activeSelf);
		Assert.True(r.panels.play_mode.activeSelf);
		Assert.True(r.rider.GetComponent<BoxCollider>().isTrigger);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Health_pallet_and_bike_textures_follow_the_choice()
	{
		foreach (int health in new[] { 6, 8, 10 })
		{
			Host.Reset();
			PlayerPrefs.SetInt("Health", health);
			var pallet = Race.Obj("pallet").AddComponent<activate_health_pallet>();
			pallet.pallet = Race.Many(3, i => Menu.Hidden("pallet" + i));
			Host.Frame();
			// Worked example: health 6, 8 and 10 pick pallet 0, 1 and 2 through (health - 6) / 2,
			// and only that one is active.
			Assert.True(pallet.pallet[(health - 6) / 2].activeSelf);
			Assert.Single(pallet.pallet, o => o.activeSelf);
		}
		for (int player = 1; player <= 5; player++)
		{
			// Copied so the callback captures this iteration's value rather than the shared loop
			// variable.
			int chosen = player;
			Race r = Play.Level("Level_1", 2, () => PlayerPrefs.SetInt("Player", chosen));
			Host.Frame();
			Transform model = r.rider.transform.FindChild("heavy_parnt/heavy");
			// Player 1 to 5 maps to textures bike0 to bike4 and biker0 to biker4.
			Assert.Equal("bike" + (player - 1), model.FindChild("bike_crb").GetComponent<Renderer>().material.mainTexture.name);
			Assert.Equal("biker" + (player - 1), model.FindChild("biker-v3").GetComponent<Renderer>().material.mainTexture.name);
		}
	}
}
