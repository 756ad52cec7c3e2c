/*
 * Exercises the bike shop in the menu scene, starting with opening it from the start screen. It
 * covers browsing the five bikes with their slide animations, prices, lock panel and specs, buying
 * with the saved score, and choosing a bike and the health it sets. It also covers the rewarded
 * video for cash, the in-app screen, the helper pack and leaving with Escape. Shop builds the menu
 * with a chosen Score saved, then calls move_to_next to reach the shop on bike 0. State lives in
 * PlayerPrefs keys such as Score, Player_1Unlocked, Player and Health, which the tests read back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	static Menu Shop(int score = 0)
	{
		// One frame before and one after move_to_next let the menu settle and then the shop open.
		Menu m = Play.Menu(() => PlayerPrefs.SetInt("Score", score));
		Host.Frame();
		m.start.move_to_next();
		Host.Frame();
		return m;
	}

	/// <summary>
	/// Reads the texture name on the bike_crb renderer under heavy_menu, which the tests expect to
	/// be shop_bike followed by the bike index.
	/// </summary>
	static string Texture(GameObject bike) => bike.transform.FindChild("heavy_menu/bike_crb").GetComponent<Renderer>().material.mainTexture.name;

	[Fact]
	public void S1_open_shop()
	{
		Menu m = Shop(1234);
		Assert.True(m.shop.gameObject.activeSelf);
		Assert.False(m.start.Start_bg.activeSelf);
		Assert.False(m.start.Start_cat.activeSelf);
		Assert.All(m.riders, r => Assert.False(r.gameObject.activeSelf));
		Assert.True(m.start.loading_temp.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Player_1Unlocked"));
		Assert.True(m.shop.bikes[0].GetComponent<Animation>().IsPlaying("move_right_to_center"));
		Assert.Equal("shop_bike0", Texture(m.shop.bikes[0]));
		Assert.Equal("1234", m.shop.score.text);
		Assert.False(m.shop.prev_bike_btn.activeSelf);

		// The loading screen is not shown again: after it is hidden, going back and forward again
		// leaves it off.
		m.start.loading_temp.SetActive(false);
		m.shop.back();
		Host.Frame();
		m.start.move_to_next();
		Assert.False(m.start.loading_temp.activeSelf);
	}

	[Fact]
	public void S2_browse_bikes()
	{
		Menu m = Shop();
		string[] prices = { "8500$", "19500$", "32500$", "50000$" };
		for (int i = 1; i <= 4; i++)
		{
			// Two calls in a row must still land on bike i, so a press during the slide does not
			// skip a bike.
			m.shop.next_bike();
			m.shop.next_bike();
			Assert.True(m.shop.bikes[i].activeSelf);
			Assert.Equal("shop_bike" + i, Texture(m.shop.bikes[i]));
			Assert.True(m.shop.lock_panel.activeSelf);
			Assert.False(m.shop.play_btn.activeSelf);
			Assert.Equal(prices[i - 1], m.shop.purchase_txt.text);
			// The specs panel appears between 0.4 and 0.6 seconds into the slide, and by then the
			// previous bike is hidden.
			Host.Run(0.4f);
			Assert.False(m.shop.bike_specs[i].activeSelf);
			Host.Run(0.2f);
			Assert.True(m.shop.bike_specs[i].activeSelf);
			Assert.False(m.shop.bikes[i - 1].activeSelf);
			Host.Run(0.5f);
		}
		Assert.False(m.shop.next_bike_btn.activeSelf);
		Assert.True(m.shop.prev_bike_btn.activeSelf);
		for (int i = 3; i >= 0; i--)
		{
			// Going back plays move_center_to_left in reverse, at speed -1.
			m.shop.prev_bike();
			Assert.True(m.shop.bikes[i].GetComponent<Animation>().IsPlaying("move_center_to_left"));
			Assert.Equal(-1, m.shop.bikes[i].GetComponent<Animation>()["move_center_to_left"].speed);
			Host.Run(1.1f);
		}
		// Back on bike 0, which is unlocked, the play button replaces the lock panel.
		Assert.False(m.shop.prev_bike_btn.activeSelf);
		Assert.True(m.shop.play_btn.activeSelf);
		Assert.False(m.shop.lock_panel.activeSelf);
		Assert.True(m.shop.bike_specs[0].activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void S3_buy()
	{
		Menu m = Shop(8500);
		m.shop.next_bike();
		// Worked example: a score of 8500 is refused for the 8500$ bike, while 8501 buys it and
		// leaves 1, so the score must exceed the price.
		m.shop.Purchase();
		Assert.Equal("Not enough cash", m.shop.message.text);
		Assert.Equal(0, PlayerPrefs.GetInt("Player_2Unlocked"));
		PlayerPrefs.SetInt("Score", 8501);
		m.shop.Purchase();
		Assert.Equal(1, PlayerPrefs.GetInt("Score"));
		Assert.Equal(1, PlayerPrefs.GetInt("Player_2Unlocked"));
		Assert.Equal("Purchased", m.shop.message.text);
		Assert.True(m.shop.play_btn.activeSelf);
		Assert.False(m.shop.lock_panel.activeSelf);
		// The status message clears within 2.1 seconds.
		Host.Run(2.1f);
		Assert.Equal("", m.shop.message.text);

		// With offer_inap set, a purchase the score cannot cover opens the in-app dialog instead
		// of writing a message.
		m.shop.offer_inap = true;
		m.shop.next_bike();
		m.shop.Purchase();
		Assert.True(m.shop.inap_dia.activeSelf);
		Assert.Equal("", m.shop.message.text);
		m.shop.cancel_inap();
		Assert.False(m.shop.inap_dia.activeSelf);
	}

	[Fact]
	public void S4_choose()
	{
		// These are the expected Health values for bikes 0 to 4. Player is saved one-based, so
		// bike 0 gives Player 1.
		int[] health = { 6, 6, 8, 6, 10 };
		for (int bike = 0; bike < 5; bike++)
		{
			Menu m = Shop();
			// Waiting 1.1 seconds per step lets each slide finish, as in S2_browse_bikes.
			for (int i = 0; i < bike; i++) { m.shop.next_bike(); Host.Run(1.1f); }
			m.shop.next();
			Assert.Equal(bike + 1, PlayerPrefs.GetInt("Player"));
			Assert.Equal(health[bike], PlayerPrefs.GetInt("Health"));
			Assert.False(m.shop.gameObject.activeSelf);
			Host.Frame();
			Assert.True(m.levels.gameObject.activeSelf);
			Assert.True(m.levels.level_selection_cat.activeSelf);
		}
	}

	[Fact]
	public void S5_cash_for_a_video()
	{
		Menu m = Shop(100);
		m.shop.enable_rewarded_videoDialogue();
		// Asking for a video sets ScoreVid and is_score_vid. With no video the text turns to Video
		// Not found! after 2.5 seconds and clears a second later, with the score unchanged.
		m.shop.watch_rewarded_forScore();
		Assert.Equal(1, PlayerPrefs.GetInt("ScoreVid"));
		Assert.True(model_selection.is_score_vid);
		Assert.StartsWith("please Wait video Loading", m.shop.loading_video_text.text);
		Host.Run(2.5f);
		Assert.Equal("Video Not found!", m.shop.loading_video_text.text);
		Assert.Equal(100, PlayerPrefs.GetInt("Score"));
		Host.Run(1);
		Assert.Equal("", m.shop.loading_video_text.text);

		// Worked example: the reward adds 1000, taking 100 to 1100. It also clears ScoreVid,
		// refreshes the shop score and closes the dialog.
		m.start.DummyReward();
		Assert.Equal(1100, PlayerPrefs.GetInt("Score"));
		Assert.Equal(0, PlayerPrefs.GetInt("ScoreVid"));
		Assert.Equal("1100", m.shop.score.text);
		Assert.False(m.shop.rewarded_videoDialogue.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void S6_in_app_screen()
	{
		Menu m = Shop();
		m.shop.inap_call_func();
		Assert.False(m.shop.gameObject.activeSelf);
		Assert.True(m.inap.gameObject.activeSelf);
		Host.Frame();
		Assert.True(m.inap.inap_canvas_cat.activeSelf);
		m.inap.back();
		Assert.False(m.inap.gameObject.activeSelf);
		Assert.False(m.inap.inap_canvas_cat.activeSelf);
		Assert.True(m.shop.gameObject.activeSelf);
		m.shop.inap_call_func();
		Host.Frame();
		Assert.True(m.inap.inap_canvas_cat.activeSelf);
		// Escape on the in-app screen does the same as its back button.
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.True(m.shop.gameObject.activeSelf);
		Assert.False(m.inap.gameObject.activeSelf);

		m.shop.helper_btn();
		// The defaults of 5 show that the play_help keys were written as 0 rather than left
		// missing, and both stocks become 10.
		Assert.Equal(new[] { 0, 0, 10, 10 }, new[] { PlayerPrefs.GetInt("play_help_boost_motion", 5), PlayerPrefs.GetInt("play_help_slow_motion", 5), PlayerPrefs.GetInt("boost_motion"), PlayerPrefs.GetInt("slow_motion") });
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void S7_shop_back()
	{
		Menu m = Shop();
		m.shop.rewarded_videoDialogue.SetActive(true);
		// While the reward dialog is open, Escape leaves the shop in place.
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.True(m.shop.gameObject.activeSelf);
		m.shop.rewarded_videoDialogue.SetActive(false);
		m.start.loading_temp.SetActive(false);
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.False(m.shop.Model_selection_cat.activeSelf);
		Assert.True(m.start.Start_bg.activeSelf);
		// The riders hidden on entry come back within 2.2 seconds of going back.
		Host.Run(2.2f);
		Assert.All(m.riders, r => Assert.True(r.gameObject.activeSelf));
		Assert.Empty(Host.Errors);
	}
}
