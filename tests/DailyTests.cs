/*
 * Tests the daily-deal wheel end to end. They check that a spin chance is granted once per
 * calendar day, that the deal screen and its icon open, and that spinning by button or swipe takes
 * one chance, locks out further spins, and pays the prize under the pointer. They also check that
 * back or Escape returns to the start menu. Each test drives frames through Host and reads the
 * game's state back from PlayerPrefs keys such as "daily_deals_chances".
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DailyTests
{
	/// <summary>
	/// A missing key reads as 0.
	/// </summary>
	static int Chances => PlayerPrefs.GetInt("daily_deals_chances");

	[Fact]
	public void D1_daily_spins()
	{
		Host.Reset();
		// The last grant day is stored as the day of the month only, for example "17", so the test
		// compares it with today's day in the same form.
		string today = System.DateTime.Now.Day.ToString();
		// Each launch adds a fresh same_day_or_not and runs one frame so that its startup code
		// runs.
		System.Action launch = () => { Race.Obj("launch").AddComponent<same_day_or_not>(); Host.Frame(); };
		launch();
		Assert.Equal(2, Chances);
		Assert.Equal(today, PlayerPrefs.GetString("Daily_Deals", ""));
		launch();
		Assert.Equal(2, Chances);
		// This stores a day that surely differs from today ("2" when today is the 1st, otherwise
		// "1"), so the next launch counts as a new day and adds one chance.
		PlayerPrefs.SetString("Daily_Deals", today == "1" ? "2" : "1");
		launch();
		Assert.Equal(3, Chances);
		Assert.Equal(today, PlayerPrefs.GetString("Daily_Deals", ""));
	}

	/// <summary>
	/// Builds the menu with the given chance count set through the callback. It runs a frame, opens
	/// the daily deals, and runs another frame so the wheel screen has refreshed before the caller
	/// checks it.
	/// </summary>
	static Menu Wheel(int chances)
	{
		Menu m = Play.Menu(() => PlayerPrefs.SetInt("daily_deals_chances", chances));
		Host.Frame();
		m.start.daily_deals();
		Host.Frame();
		return m;
	}

	[Fact]
	public void D2_open()
	{
		Menu m = Play.Menu(() => PlayerPrefs.SetInt("daily_deals_chances", 1));
		GameObject icon = Race.Obj("icon");
		var present = Race.Obj("daily_icon").AddComponent<is_daily_deal_present>();
		present.wheel = icon;
		Host.Run(1);
		// After one second the icon's z angle should sit between 305 and 315 degrees. The same
		// range is expected again after the chances drop to 0 and the object is switched off and
		// on.
		Assert.InRange(icon.transform.eulerAngles.z, 305, 315);
		PlayerPrefs.SetInt("daily_deals_chances", 0);
		present.gameObject.SetActive(false);
		present.gameObject.SetActive(true);
		Host.Run(1);
		Assert.InRange(icon.transform.eulerAngles.z, 305, 315);

		Text left = Race.Obj("time_left").AddComponent<Text>();
		left.gameObject.AddComponent<demaining_time>();
		Host.Frame();
		System.DateTime now = System.DateTime.Now;
		// This is the time left until midnight, unpadded: at 14:05:30 it gives "9 : 54 : 29". One
		// second earlier is also accepted, because the clock may tick between the frame and
		// reading Now.
		System.Func<System.DateTime, string> until = t => (23 - t.Hour) + " : " + (59 - t.Minute) + " : " + (59 - t.Second);
		Assert.Contains(left.text, new[] { until(now), until(now.AddSeconds(-1)) });

		PlayerPrefs.SetInt("daily_deals_chances", 2);
		m.start.daily_deals();
		Host.Frame();
		Assert.True(m.daily.gameObject.activeSelf);
		Assert.False(m.start.Start_bg.activeSelf);
		Assert.Contains("AdsManager.ShowBannerAtTop_Right", Host.Logs);
		Assert.Equal("2", m.daily.chances_remm.text);
		Assert.True(m.daily.shine.activeSelf);
		Assert.False(m.daily.no_more_daily_deals.activeSelf);

		m = Wheel(0);
		Assert.Equal("0", m.daily.chances_remm.text);
		Assert.True(m.daily.no_more_daily_deals.activeSelf);
		Assert.False(m.daily.shine.activeSelf);
		m.daily.close_no_more_daily_deals();
		Assert.False(m.daily.no_more_daily_deals.activeSelf);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Returns the index, 0 to 7, of the wheel slot closest to m.wins. Because the comparison is
	/// strict, a tie keeps the lower index.
	/// </summary>
	static int Nearest(Menu m)
	{
		int best = 0;
		for (int i = 1; i < 8; i++)
			if (Vector3.Distance(m.wins.transform.position, m.wins.objs[i].transform.position) < Vector3.Distance(m.wins.transform.position, m.wins.objs[best].transform.position)) best = i;
		return best;
	}

	static int[] Stock() => new[] { PlayerPrefs.GetInt("boost_motion"), Chances, PlayerPrefs.GetInt("slow_motion"), PlayerPrefs.GetInt("Score"), PlayerPrefs.GetInt("Revive_chance") };

	/// <summary>The prize nearest the pointer, checked to be paid into the stock read before the spin.</summary>
	static int Paid(Menu m, int[] before)
	{
		int prize = Nearest(m);
		// Prize i adds gain[i] to stock entry which[i], in Stock's order: boost, chances, slow,
		// Score, revive. For example, prize 6 must add 750 to Score and leave the other four
		// unchanged.
		int[] gain = { 1, 1, 2, 500, 1, 2, 750, 1 };
		int[] which = { 0, 1, 2, 3, 4, 0, 3, 2 };
		int[] after = Stock();
		for (int k = 0; k < 5; k++)
			Assert.Equal(before[k] + (k == which[prize] ? gain[prize] : 0), after[k]);
		return prize;
	}

	[Fact]
	public void D3_spin_and_win()
	{
		Menu m = Wheel(2);
		// The first spin takes one chance and sets a rotation between -499 and -200. A second call
		// while the spin runs must take no chance.
		m.daily.rotate_wheel();
		Assert.Equal(1, Chances);
		Assert.InRange(m.wheel.rotation, -499, -200);
		Assert.True(m.daily.wait_for_touch_again);
		Assert.True(m.wheel.transparent_image.activeSelf);
		Assert.True(m.wheel.GetComponent<play_tik_tik>().play_tik_tik_sound);
		m.daily.rotate_wheel();
		Assert.Equal(1, Chances);
		int[] before = Stock();
		Host.Run(2);
		float alpha = m.wheel.transparent_image.GetComponent<Image>().color.a;
		Assert.InRange(alpha, 0.01f, 0.9f);
		Assert.True(m.wheel.transform.eulerAngles.z != 0);
		bool ticked = false;
		// This allows at most 900 frames, 15 s at 1/60 s each, for the wheel to stop, and records
		// whether the tick sound played on any of them.
		for (int i = 0; i < 900 && m.daily.wait_for_touch_again; i++) { Host.Frame(); ticked |= m.wheel.GetComponent<AudioSource>().isPlaying; }
		Assert.True(ticked);
		Assert.False(m.daily.wait_for_touch_again);
		Assert.False(m.wheel.GetComponent<play_tik_tik>().play_tik_tik_sound);
		int prize = Paid(m, before);
		// 0.4 s after the stop the prize text is shown; 2.2 s later it is cleared and the overlay
		// is hidden.
		Host.Run(0.4f);
		Assert.Equal("prize " + prize, m.win_text.AllTextRefugee.text);
		Assert.True(m.wheel.transparent_image.activeSelf);
		Host.Run(2.2f);
		Assert.Equal("", m.win_text.AllTextRefugee.text);
		Assert.False(m.wheel.transparent_image.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void D3_swipes_spin_through_the_handler()
	{
		Menu m = Wheel(2);
		for (int n = 0; n < 2; n++)
		{
			int left = Chances - 1;
			// Each swipe from y 900 down to y 300 should start a spin by itself, with a rotation
			// between -300 and -290 and one chance taken.
			Host.Swipe(new Vector2(300, 900), new Vector2(300, 300));
			Host.Run(0.1f);
			Assert.InRange(m.wheel.rotation, -300, -290);
			Assert.Equal(left, Chances);
			int[] before = Stock();
			Assert.Equal("" + left, m.daily.chances_remm.text);
			Assert.True(m.wheel.transparent_image.activeSelf);
			Assert.True(m.wheel.GetComponent<play_tik_tik>().play_tik_tik_sound);
			m.daily.rotate_wheel();
			Assert.Equal(left, Chances);
			Assert.InRange(m.wheel.rotation, -300, -280);
			Host.Run(2);
			Assert.InRange(m.wheel.transparent_image.GetComponent<Image>().color.a, 0.01f, 0.9f);
			for (int i = 0; i < 900 && m.daily.wait_for_touch_again; i++) Host.Frame();
			// One extra frame lets the win message be written before it is read.
			Host.Frame();
			Assert.Equal("prize " + Paid(m, before), m.win_text.message);
		}
		// With no chances left, a spin request shows the no-more panel and hides the shine.
		PlayerPrefs.SetInt("daily_deals_chances", 0);
		m.daily.rotate_wheel();
		Assert.True(m.daily.no_more_daily_deals.activeSelf);
		Assert.False(m.daily.shine.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void D4_back()
	{
		Menu m = Wheel(1);
		m.daily.back_to_menu();
		Assert.False(m.daily.gameObject.activeSelf);
		Assert.True(m.start.Start_bg.activeSelf);
		PlayerPrefs.SetInt("daily_deals_chances", 4);
		Host.Frame();
		m.start.daily_deals();
		Host.Frame();
		Assert.Equal("4", m.daily.chances_remm.text);
		// Escape, handled on the next frame, must close the wheel just as the back button does.
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.False(m.daily.gameObject.activeSelf);
		Assert.True(m.start.Start_bg.activeSelf);
		Assert.Empty(Host.Errors);
	}
}
