/*
 * Checks the level selection screen reached from the menu: browsing levels, locks set by the
 * level_N preferences, and the image fade between levels. It also covers starting a level and
 * going back to the shop. Levels opens the menu and steps through the start screen and the shop,
 * with a frame after each step so the screen just shown can start up.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	static Menu Levels(System.Action before = null)
	{
		Menu m = Play.Menu(before);
		Host.Frame();
		m.start.move_to_next();
		Host.Frame();
		m.shop.next();
		Host.Frame();
		return m;
	}

	/// <summary>
	/// Returns the 1-based index of the first active object, or 0 when none is active, since
	/// FindIndex gives -1.
	/// </summary>
	static int Shown(GameObject[] all) => System.Array.FindIndex(all, o => o.activeSelf) + 1;

	[Fact]
	public void L1_level_selection()
	{
		// level_2 is unlocked in advance, and the screen is expected to unlock level_1 itself.
		Menu m = Levels(() => PlayerPrefs.SetInt("level_2", 1));
		level_selection l = m.levels;
		Assert.Equal(1, PlayerPrefs.GetInt("level_1"));
		Assert.Equal(1, Shown(l.lev_num));
		Assert.Equal(1, Shown(l.objective));
		Assert.False(l.prev_level_btn.activeSelf);
		Assert.True(l.tap_to_continue.activeSelf);
		Assert.False(l.lock_panel.activeSelf);

		// Two calls with no time between them move only one level, from 1 to 2.
		l.next_level();
		l.next_level();
		Assert.Equal(2, Shown(l.lev_num));
		Assert.Equal(2, Shown(l.objective));
		Assert.True(l.prev_level_btn.activeSelf);
		Assert.True(l.tap_to_continue.activeSelf);
		Assert.True(m.fade.enabled);
		// The fade shows the new level's image by 0.6 s and turns itself off by 1.2 s.
		Host.Run(0.6f);
		Assert.Equal(2, Shown(m.fade.sp));
		Host.Run(0.6f);
		Assert.False(m.fade.enabled);

		// Level 3 is still locked, so the lock panel replaces tap_to_continue.
		l.next_level();
		Host.Run(0.2f);
		Assert.True(l.lock_panel.activeSelf);
		Assert.False(l.tap_to_continue.activeSelf);
		// At the last of the five levels, the next button and more_levels are hidden. At level 4,
		// still locked, more_levels shows.
		l.next_level_select(5);
		Assert.Equal(5, Shown(l.lev_num));
		Assert.False(l.next_level_btn.activeSelf);
		Assert.True(l.lock_panel.activeSelf);
		Assert.False(l.more_levels.activeSelf);
		Host.Run(1.2f);
		Assert.Equal(5, Shown(m.fade.sp));
		// Unlocking level 3 while another level is shown takes effect once it is selected.
		PlayerPrefs.SetInt("level_3", 1);
		l.prev_level();
		Assert.Equal(4, Shown(l.lev_num));
		Assert.True(l.lock_panel.activeSelf);
		Assert.True(l.more_levels.activeSelf);
		Host.Run(0.4f);
		l.next_level_select(3);
		Assert.False(l.more_levels.activeSelf);
		Assert.True(l.tap_to_continue.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void L2_play()
	{
		Menu m = Levels();
		handle_canvas_while_playing.show_menuAd = true;
		// Level 2 is locked here, so play shows no loading screen. On level 1 it does: the
		// interstitial is logged by 1.1 s, and the level loads between 2.9 and 3.1 s after play.
		m.levels.next_level();
		Host.Run(0.2f);
		m.levels.play();
		Assert.False(m.levels.loading_cat.activeSelf);
		m.levels.prev_level();
		Host.Run(0.4f);
		m.levels.play();
		Assert.True(m.levels.loading_cat.activeSelf);
		Assert.False(m.levels.level_selection_cat.activeSelf);
		Assert.False(menu_initializer.ist_time);
		Host.Run(1.1f);
		Assert.Contains("AdsManager.ShowInterstitail", Host.Logs);
		Host.Run(1.8f);
		Assert.Equal("menu", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("Level_1", Application.loadedLevelName);

		m = Levels();
		// Test mode lets the locked level 4 load. show_menuAd is false again after the reset, and
		// no interstitial is logged.
		m.levels.in_test_mode = true;
		m.levels.next_level_select(4);
		m.levels.play();
		Host.Run(3.1f);
		Assert.Equal("Level_4", Application.loadedLevelName);
		Assert.DoesNotContain("AdsManager.ShowInterstitail", Host.Logs);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void L3_back()
	{
		Menu m = Levels();
		m.levels.next_level();
		Host.Run(0.2f);
		// back returns to the shop and resets the fade to image 0, so re-entering starts at level
		// 1.
		m.levels.back();
		Assert.False(m.levels.gameObject.activeSelf);
		Assert.True(m.shop.gameObject.activeSelf);
		Assert.Equal(0, m.fade.sp_num);
		Host.Frame();
		m.shop.next();
		Host.Frame();
		Assert.Equal(1, Shown(m.levels.lev_num));
		Assert.Equal(1, Shown(m.fade.sp));

		m.levels.play();
		// While the loading screen is up, Escape stays on the screen. Once it is hidden, Escape
		// goes back to the shop.
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.True(m.levels.gameObject.activeSelf);
		m.levels.loading_cat.SetActive(false);
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.False(m.levels.gameObject.activeSelf);
		Assert.True(m.shop.gameObject.activeSelf);
		Assert.Empty(Host.Errors);
	}
}
