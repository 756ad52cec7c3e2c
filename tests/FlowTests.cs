/*
 * Tests the in-race panels. These cover the revive countdown that ends in the death screen,
 * spending or lacking a revive chance, a failing rewarded video, and pause and resume through the
 * button and Escape. Each test starts a ride with Play.Riding and drives time with Host.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlowTests
{
	[Fact]
	public void R9_revive_or_die()
	{
		Race r = Play.Riding();
		handle_canvas_while_playing c = r.panels;
		PlayerPrefs.SetInt("Score", 420);
		Play.Drop(r, "Static_hurdle");
		while (!c.Revive_pallet.activeSelf) Host.Frame();
		// The revive bar keeps filling while timeScale is 0. It is about half full at 2.5 s, and
		// at 5.1 s the death screen shows the stored score.
		Time.timeScale = 0;
		Host.Run(2.5f);
		Assert.InRange(c.Revive_bar.fillAmount, 0.45f, 0.55f);
		Host.Run(2.6f);
		Assert.False(c.Revive_pallet.activeSelf);
		Assert.True(c.death_mode.activeSelf);
		Assert.Equal("420", c.score_death.text);
		Assert.Equal("0", c.veh_crossed_death.text);
		Time.timeScale = 1;
		// Within 0.7 s of time resuming, the death screen has stopped time again.
		Host.Run(0.7f);
		Assert.Equal(0, Time.timeScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Revive_when_a_chance_is_left_else_death()
	{
		Race r = Play.Riding();
		handle_canvas_while_playing c = r.panels;
		// With one revive chance, the purchase must keep the rider dead at 2.9 s and alive by 3.1
		// s, with health 6, fuel close to 1, and input and fuel scripts enabled.
		PlayerPrefs.SetInt("Revive_chance", 1);
		r.hits.health = 1;
		r.fuel.fuel_amount = 0.2f;
		r.bend.death();
		c.show_retrive_pallet("");
		c.revive_inap();
		Assert.True(c.Revive_inap_pallet.activeSelf);
		c.revive_inap_purchase_yes();
		Host.Run(2.9f);
		Assert.Equal(player_speed_and_bend.state.death, r.bend.current_state);
		Host.Run(0.2f);
		Assert.Equal(player_speed_and_bend.state.alive, r.bend.current_state);
		Assert.Equal(6, r.hits.health);
		Assert.InRange(r.fuel.fuel_amount, 0.99f, 1);
		Assert.True(r.fuel.enabled);
		Assert.True(r.input.enabled);
		Assert.True(r.rider.GetComponent<BoxCollider>().isTrigger);
		Assert.True(c.play_mode.activeSelf);

		// With no chance left, the same purchase leads to the death screen instead.
		PlayerPrefs.SetInt("Revive_chance", 0);
		c.show_retrive_pallet("");
		c.revive_inap();
		c.revive_inap_purchase_yes();
		Host.Run(3.1f);
		Assert.True(c.death_mode.activeSelf);

		c.death_mode.SetActive(false);
		Time.timeScale = 1;
		c.revive_inap();
		// Escape closes the purchase panel and falls back to the death screen.
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.False(c.Revive_inap_pallet.activeSelf);
		Assert.True(c.death_mode.activeSelf);

		// When no video is available, the loading text turns to "Video Not found!" within 2.5 s
		// and the failure is logged.
		c.watch_videoAd();
		Assert.StartsWith("please Wait video Loading", c.loading_video_text.text);
		Host.Run(2.5f);
		Assert.Equal("Video Not found!", c.loading_video_text.text);
		Assert.Contains("AdsManager.showRewardedUnityApplovin: no video available", Host.Logs);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void R10_pause()
	{
		Race r = Play.Riding();
		handle_canvas_while_playing c = r.panels;
		PlayerPrefs.SetInt("Score", 77);
		// The pause panel shows this static counter directly.
		set_forward_if_crossed_by_player.vehicle_crossed = 3;
		c.Pause_resume();
		Assert.True(c.pause_mode.activeSelf);
		Assert.False(c.play_mode.activeSelf);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("77", c.score_pause.text);
		Assert.Equal("3", c.veh_crossed_pause.text);
		Host.Run(0.2f);
		Assert.Equal(0, Time.timeScale);
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		Assert.True(c.play_mode.activeSelf);
		Assert.False(c.pause_mode.activeSelf);

		// With the Sound pref set to 1, pausing by Escape and then resuming restores time but
		// keeps the volume at 0.
		PlayerPrefs.SetInt("Sound", 1);
		Host.Press(KeyCode.Escape);
		Host.Run(0.2f);
		Assert.True(c.pause_mode.activeSelf);
		c.Pause_resume();
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Host.Errors);
	}
}
