/*
 * Drives the race scene through collisions and running out of fuel. Traffic bikes and static
 * hurdles take health, and the shield absorbs one hit. Reaching zero health or zero fuel stops the
 * rider and opens the revive panel. Each test starts a riding race through Play and drops hazards
 * or pickups onto the rider. It then advances the engine with Host.Frame or Host.Run and reads the
 * scripts' fields, so the timings asserted here are the ones the scene scripts must keep.
 */
using UnityEngine;
using Xunit;

public class HazardTests
{
	/// <summary>
	/// True when the object at index i is active itself, whatever its parents' state.
	/// </summary>
	static bool Shown(GameObject[] all, int i) => all[i].activeSelf;

	[Fact]
	public void R6_hazards_and_health()
	{
		Race r = Play.Riding();
		GameObject[] patches = r.health.GetComponent<deaactive_health_patch>().patches;
		// The traffic bike is placed right on the rider, so the next frame registers a hit.
		Select_bike bike = Play.Traffic("lane2", r.rider.transform.position);
		Host.Frame();
		Assert.Empty(Host.Errors);
		// One traffic hit costs one point of health here, leaving 5, and hides the first health
		// patch.
		Assert.Equal(5, r.hits.health);
		Assert.False(Shown(patches, 0));
		Assert.True(r.rider.GetComponent<Animation>().IsPlaying("dangle"));
		Assert.False(bike.heavy.GetComponent<Show_turning_heavy>().enabled);
		Assert.True(bike.heavy.transform.FindChild("heavy").GetComponent<Animation>().IsPlaying("death"));
		// The crashed bike is moved away so the checks below show it is restored about five
		// seconds after the crash: turning script on again and back at its usual local position.
		bike.heavy.transform.localPosition = new Vector3(100, 0, 0);
		Host.Run(5.1f);
		Assert.True(bike.heavy.GetComponent<Show_turning_heavy>().enabled);
		// Compared as strings, so the check holds at the precision Vector3.ToString prints rather
		// than on exact floats.
		Assert.Equal(new Vector3(0, -0.15f, 0).ToString(), bike.heavy.transform.localPosition.ToString());

		// With a shield held, the first hurdle only uses up the shield and the rider stays alive.
		Play.Drop(r, "Shield");
		Play.Drop(r, "Static_hurdle");
		Assert.False(r.hits.have_shield);
		Assert.False(r.hits.shield.activeSelf);
		Assert.Equal(player_speed_and_bend.state.alive, r.bend.current_state);
		// Without a shield, one Static_hurdle takes health straight from 5 to 0 and hides every
		// patch.
		Play.Drop(r, "Static_hurdle");
		Assert.Equal(0, r.hits.health);
		Assert.DoesNotContain(patches, p => p.activeSelf);
		Assert.Equal(player_speed_and_bend.state.death, r.bend.current_state);
		Assert.True(r.hits.death);
		// Four seconds after death the path has stopped and the revive panel is shown.
		Host.Run(4);
		Assert.Equal(0, r.path.speed);
		Assert.True(r.panels.Revive_pallet.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Traffic_kills_at_zero_and_the_shield_absorbs_a_hit()
	{
		Race r = Play.Riding("Level_3");
		// The built scene has no percent label, so one is made here to check its text.
		r.hits.health_percent_text = Race.Obj("percent").AddComponent<UnityEngine.UI.Text>();
		Play.Drop(r, "Shield");
		Play.Traffic("lane2", r.rider.transform.position);
		Host.Frame();
		Assert.Empty(Host.Errors);
		Assert.Equal(6, r.hits.health);
		Assert.False(r.hits.have_shield);
		// Health is 6 after the shielded hit above. From 2, the next hit leaves 1, printed as
		// 100/6 in float, and the hit after that leaves 0, printed as "0".
		r.hits.health = 2;
		Play.Traffic("lane2", r.rider.transform.position);
		Host.Frame();
		Assert.Equal("16.666668", r.hits.health_percent_text.text);
		Play.Traffic("lane2", r.rider.transform.position);
		Host.Frame();
		Assert.Equal(0, r.hits.health);
		Assert.Equal(player_speed_and_bend.state.death, r.bend.current_state);
		Assert.Equal("0", r.hits.health_percent_text.text);
	}

	[Fact]
	public void R7_ramps_and_crowd()
	{
		Race r = Play.Riding();
		Camera main = r.main_camera.GetComponent<Camera>();
		GameObject enter = Object.Instantiate(Race.Pickup("ramp_enter"));
		int shots = 0;
		for (int ramp = 1; ramp <= 5; ramp++)
		{
			enter.transform.position = r.rider.transform.position;
			Host.Frame();
			Assert.Equal(0.35f, Time.timeScale);
			int pair = (ramp - 1) % 4 * 2;
			bool shot = r.hits.ramp_cameras[pair].activeSelf || r.hits.ramp_cameras[pair + 1].activeSelf;
			Assert.Equal(shot, !main.enabled);
			if (shot) shots++;
			GameObject exit = Play.Drop(r, "ramp_exit");
			Assert.True(main.enabled);
			Assert.DoesNotContain(r.hits.ramp_cameras, c => c.activeSelf);
			exit.transform.position = new Vector3(0, 500, 0);
			enter.transform.position = new Vector3(0, 500, 0);
			Host.Frame();
			Assert.Equal(1, Time.timeScale);
		}
		Assert.InRange(shots, 1, 4);

		GameObject crowd = Object.Instantiate(Race.Pickup("peoples")).transform.GetChild(0).gameObject;
		crowd.transform.parent.parent = Race.Obj("stands").transform;
		AudioSource cheer = crowd.AddComponent<AudioSource>();
		cheer.enabled = false;
		crowd.transform.position = r.rider.transform.position;
		Host.Frame();
		crowd.transform.position = new Vector3(0, 500, 0);
		Host.Frame();
		Assert.True(cheer.enabled);
		Host.Run(6);
		Assert.False(cheer.enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void R8_fuel()
	{
		// With the Player preference at 3, the fuel script is expected to start with a consumption
		// of 0.015.
		Race r = Play.Riding("Level_1", () => PlayerPrefs.SetInt("Player", 3));
		Assert.Equal(0.015f, r.fuel.fuel_consuption);
		// Consumption is raised to 0.5 per second from a full tank. After 1 s about half is left,
		// at 1.9 s the rider still moves at straight_speed, and by 2.1 s it is out of fuel.
		r.fuel.fuel_consuption = 0.5f;
		r.fuel.fuel_amount = 1;
		Host.Run(1);
		Assert.InRange(r.fuel.fuel_amount, 0.49f, 0.51f);
		Assert.Equal(r.fuel.fuel_amount, r.fuel.fuel_image.fillAmount);
		Host.Run(0.9f);
		Assert.Equal(r.bend.straight_speed, r.path.speed);
		Host.Run(0.2f);
		Assert.Equal(player_speed_and_bend.state.out_of_fuel, r.bend.current_state);
		Assert.False(r.fuel.enabled);
		// Running dry turns the fuel script off and makes the rider's collider solid. The revive
		// panel then reads "Out Of Fuel".
		Assert.False(r.rider.GetComponent<BoxCollider>().isTrigger);
		Host.Run(5);
		Assert.Equal(0, r.path.speed);
		Assert.True(r.panels.Revive_pallet.activeSelf);
		Assert.Equal("Out Of Fuel", r.panels.death_message.text);
		Assert.Empty(Host.Errors);
	}
}
