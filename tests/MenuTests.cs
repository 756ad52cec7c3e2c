/*
 * Checks the splash scene and the menu's start screen. This covers timed splash sounds, typed text
 * and the loading circle, the music and sound preferences, and the settings panel. It also covers
 * the quit dialog on Escape, the share, rate and more links, and the bikes that ride across the
 * start screen. Play.Menu builds the menu through Menu.Build, while M1 assembles the splash scene
 * itself. Results are read from components and from the log lines Host collects.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void M1_splash()
	{
		Host.Reset();
		LoadingCircle circle = null;
		DescriptionTextType typer = null;
		AudioSource speaker = null;
		// In the splash scene, the menu loads after 5 s and four sounds play at set times. The
		// second message is typed one letter every 0.2 s after a 1 s wait.
		Host.Scene("bef_menu", () =>
		{
			Race.Obj("loader").AddComponent<load_menu>().timer = 5;
			circle = Host.Placeholders(Race.Obj("circle").AddComponent<LoadingCircle>());
			typer = Host.Placeholders(Race.Obj("typer").AddComponent<DescriptionTextType>());
			typer.allMessages = new[] { "first", "TRACK" };
			typer.currentMsg = 1;
			typer.letterPause = 0.2f;
			typer.start_After = 1;
			var sounds = Race.Obj("splash_sounds").AddComponent<play_sounds>();
			speaker = sounds.gameObject.AddComponent<AudioSource>();
			// Each time counts from the scene load, not from the previous sound: clip 0 at 0.5 s,
			// clip 2 at 2 s and clip 3 at 3 s. Clip 1's 9 s lies past the menu load at 5 s.
			sounds.invoke_timers = new[] { 0.5f, 9, 2, 3 };
			sounds.clips_to_play = Race.Many(4, i => new AudioClip { name = "splash" + i, length = 0.4f });
		});
		Host.Scene("menu", () => Race.Obj("menu_root"));
		Host.Load("bef_menu");
		Host.Run(0.6f);
		Assert.Equal("splash0", speaker.clip.name);
		Assert.True(speaker.isPlaying);
		Host.Run(0.9f);
		// At 1.5 s three letters are out: T at 1.0 s, R at 1.2 s and A at 1.4 s. By 2.1 s all five
		// are shown.
		Assert.Equal("TRA", typer.AllTextRefugee.text);
		Assert.InRange(circle.circularSilder.fillAmount, 0.44f, 0.45f);
		Host.Run(0.6f);
		Assert.Equal("splash2", speaker.clip.name);
		Assert.Equal("TRACK", typer.AllTextRefugee.text);
		Host.Run(1);
		Assert.Equal("splash3", speaker.clip.name);
		Assert.InRange(circle.circularSilder.fillAmount, 0.92f, 0.94f);
		Host.Run(2);
		Assert.Equal("menu", Application.loadedLevelName);
		// load_again reloads the splash scene on the next frame, regardless of its timer of 100.
		var again = new GameObject("again").AddComponent<load_menu>();
		again.timer = 100;
		again.load_again();
		Host.Frame();
		Assert.Equal("bef_menu", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M2_menu_opens()
	{
		// Sound at 1 means sound off: the sound_off icon shows and the riders' audio is disabled.
		// Music, left at its default, plays.
		Menu m = Play.Menu(() => PlayerPrefs.SetInt("Sound", 1));
		// Opening the menu must reset a slowed time scale to 1.
		Time.timeScale = 0.5f;
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.True(m.init.start_bg.activeSelf);
		Assert.True(m.start.Start_cat.activeSelf);
		Assert.False(m.init.level_selection_bg.activeSelf);
		Assert.True(m.start.music_obj.GetComponent<AudioSource>().isPlaying);
		Assert.True(m.start.music_on.activeSelf && !m.start.music_off.activeSelf);
		Assert.True(m.start.sound_off.activeSelf && !m.start.sound_on.activeSelf);
		Assert.All(m.riders, r => Assert.False(r.GetComponent<AudioSource>().enabled));
		Assert.All(m.riders, r => Assert.True(r.enabled));

		// With show_menuAd set, the menu opens on level selection instead of the start screen.
		// Music at 1 keeps the music silent.
		m = Play.Menu(() => { PlayerPrefs.SetInt("Music", 1); handle_canvas_while_playing.show_menuAd = true; });
		Host.Frame();
		Assert.False(m.start.music_obj.GetComponent<AudioSource>().isPlaying);
		Assert.True(m.init.level_selection_bg.activeSelf);
		Assert.False(m.init.start_bg.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M3_settings_music_sound()
	{
		Menu m = Play.Menu();
		Host.Frame();
		m.start.settings();
		Assert.True(m.start.settings_panel.activeSelf);
		// A second settings call hides the panel again, and close_setting also hides it.
		m.start.settings();
		Assert.False(m.start.settings_panel.activeSelf);
		m.start.settings();
		m.start.close_setting();
		Assert.False(m.start.settings_panel.activeSelf);

		AudioSource music = m.start.music_obj.GetComponent<AudioSource>();
		// Each call flips the Music preference between 0 and 1 and starts or stops the music to
		// match; 1 means off.
		m.start.music();
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.False(music.isPlaying);
		Assert.True(m.start.music_off.activeSelf && !m.start.music_on.activeSelf);
		m.start.music();
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.True(music.isPlaying);
		Assert.True(m.start.music_on.activeSelf && !m.start.music_off.activeSelf);

		// Sound works the same way and also switches every rider's audio source.
		m.start.sound();
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.True(m.start.sound_off.activeSelf && !m.start.sound_on.activeSelf);
		Assert.All(m.riders, r => Assert.False(r.GetComponent<AudioSource>().enabled));
		m.start.sound();
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.All(m.riders, r => Assert.True(r.GetComponent<AudioSource>().enabled));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M4_quit()
	{
		Menu m = Play.Menu();
		Host.Frame();
		// Escape opens the quit dialog, dims the start background to alpha 0.03 and hides the
		// riders. The Levelquit ad call is logged between 0.2 and 0.4 s later.
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.True(m.start.prev_cat.activeSelf);
		Assert.False(m.start.Start_cat.activeSelf);
		Assert.Equal(0.03f, m.start.Start_bg.GetComponent<GUITexture>().color.a);
		Assert.All(m.riders, r => Assert.False(r.gameObject.activeSelf));
		Host.Run(0.2f);
		Assert.DoesNotContain("AdsManager.Levelquit", Host.Logs);
		Host.Run(0.2f);
		Assert.Contains("AdsManager.Levelquit", Host.Logs);
		// A second Escape closes the dialog and restores alpha 1, and the riders come back within
		// 2.1 s.
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.False(m.start.prev_cat.activeSelf);
		Assert.True(m.start.Start_cat.activeSelf);
		Assert.Equal(1, m.start.Start_bg.GetComponent<GUITexture>().color.a);
		Host.Run(2.1f);
		Assert.All(m.riders, r => Assert.True(r.gameObject.activeSelf));

		m.start.settings();
		// With the settings panel open, Escape closes only the panel and does not open the quit
		// dialog.
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.False(m.start.settings_panel.activeSelf);
		Assert.False(m.start.prev_cat.activeSelf);
		m.start.quit_yes();
		Assert.Contains("Application.Quit", Host.Logs);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M5_share_rate_more()
	{
		Menu m = Play.Menu();
		m.start.share();
		m.start.rate();
		m.start.more();
		// Only the start of each logged line is checked, so the ids that follow are not fixed by
		// the test.
		Assert.Contains(Host.Logs, l => l.StartsWith("SocialNetworks.ShareURL Xtreme Stunt Bike Rider https://play.google.com/store/apps/details?id="));
		Assert.Contains(Host.Logs, l => l.StartsWith("Application.OpenURL https://play.google.com/store/apps/details?id="));
		Assert.Contains(Host.Logs, l => l.StartsWith("Application.OpenURL https://play.google.com/store/apps/developer?id="));
	}

	[Fact]
	public void M6_menu_riders()
	{
		Menu m = Play.Menu();
		// riders[1] is the heavy bike. It is hidden at first and shown after its invoke_time of 2
		// s, with a bike texture from indices 5 to 9, while rider 0 uses 0 to 4.
		set_texture_of_bike_and_deactive_when_anim_complete heavy = m.riders[1];
		Host.Run(0.1f);
		Assert.False(heavy.gameObject.activeSelf);
		Host.Run(2);
		Assert.True(heavy.gameObject.activeSelf);
		Assert.True(heavy.GetComponent<AudioSource>().enabled);
		// Substring(4) drops the "bike" prefix, leaving the texture index.
		Assert.InRange(int.Parse(heavy.bike.GetComponent<Renderer>().material.mainTexture.name.Substring(4)), 5, 9);
		Assert.InRange(int.Parse(m.riders[0].bike.GetComponent<Renderer>().material.mainTexture.name.Substring(4)), 0, 4);
		Assert.NotNull(heavy.biker.GetComponent<Renderer>().material.mainTexture);
		float yaw = heavy.transform.eulerAngles.y;
		// The animation played matches the yaw: ride_12 at 12 degrees, ride_8 at 8.
		Assert.True(heavy.GetComponent<Animation>().IsPlaying(yaw == 12 ? "ride_12" : "ride_8"));
		Assert.Contains(yaw, new[] { 12f, 8f });

		// A cleared texture stays cleared for 19.8 s and is set again by 20.1 s.
		heavy.bike.GetComponent<Renderer>().material.mainTexture = null;
		Host.Run(19.8f);
		Assert.Null(heavy.bike.GetComponent<Renderer>().material.mainTexture);
		Host.Run(0.3f);
		Assert.NotNull(heavy.bike.GetComponent<Renderer>().material.mainTexture);

		heavy.bike.GetComponent<Renderer>().material.mainTexture = null;
		// A trigger tagged ramp_exit sets the texture again within one frame.
		GameObject ramp = Race.Obj("ramp", null, "ramp_exit");
		ramp.AddComponent<BoxCollider>().isTrigger = true;
		Host.Frame();
		Assert.NotNull(heavy.bike.GetComponent<Renderer>().material.mainTexture);

		// Leaving the start screen hides every rider within 25 s.
		m.start.move_to_next();
		Host.Run(25);
		Assert.All(m.riders, r => Assert.False(r.gameObject.activeSelf));

		// A store bike starts one of its stunt animations after its 2 s delay, and not before.
		var bike = Race.Obj("store_bike").AddComponent<random_animation>();
		bike.gameObject.AddComponent<Animation>();
		bike.menu_bikes = true;
		bike.anim_delayTime = 2;
		bike.stunt_anim_name = new[] { "wheelie", "stoppie" };
		Host.Run(1.9f);
		Assert.False(bike.GetComponent<Animation>().IsPlaying("wheelie") || bike.GetComponent<Animation>().IsPlaying("stoppie"));
		Host.Run(0.2f);
		Assert.True(bike.GetComponent<Animation>().IsPlaying("wheelie") || bike.GetComponent<Animation>().IsPlaying("stoppie"));
		Assert.Empty(Host.Errors);
	}
}
