// Starts a race: registers the scene "Level_1", loads it, presses the keys named in the arguments
// (left, right, up, down, escape), one every 2 s of play, and prints one line a second until a
// result or death panel opens or 3 minutes pass.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		KeyCode[] keys = args.Select(a => a.ToLower() switch
		{
			"left" => KeyCode.LeftArrow, "right" => KeyCode.RightArrow, "up" => KeyCode.UpArrow,
			"down" => KeyCode.DownArrow, "escape" => KeyCode.Escape,
			_ => throw new ArgumentException("unknown key " + a + ": use left, right, up, down or escape")
		}).ToArray();
		Race r = null;
		Host.Scene("Level_1", () => r = Race.Build());
		Host.Load("Level_1");
		handle_canvas_while_playing c = r.panels;
		int frame;
		for (frame = 1; frame <= 180 * 60; frame++)
		{
			int key = frame / 120 - 1;
			if (frame % 120 == 0 && key < keys.Length) Host.Press(keys[key]);
			Host.Frame();
			if (frame % 60 == 0)
				Console.WriteLine($"{frame / 60,3} s  lap {r.laps.Laps_covered}  waypoint {r.path.currentPoint}  speed {r.path.speed:F1}  lane x {r.rider.transform.localPosition.x:F1}  fuel {r.fuel.fuel_amount:F2}  health {r.hits.health}  stars {r.stars.Total_star_collected()}  score {PlayerPrefs.GetInt("Score", 0)}");
			if (c.level_complete_mode.activeSelf)
			{
				Console.WriteLine((c.level_complete_texture.activeSelf ? "level-complete panel" : "level-failed panel") +
					$": score {c.score_lev_complete.text}, vehicles crossed {c.veh_crossed_lev_complete.text}, stars {c.Star_obj_complete.activeSelf}");
				break;
			}
			if (c.death_mode.activeSelf)
			{
				Console.WriteLine($"death panel: {c.death_message.text} score {c.score_death.text}, vehicles crossed {c.veh_crossed_death.text}");
				break;
			}
		}
		if (frame > 180 * 60) Console.WriteLine("no result or death panel after 3 minutes of play");
		foreach (Exception e in Host.Errors) Console.WriteLine("error: " + e.Message);
	}
}
