using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on an empty world; the engine's state is global.</summary>
static class Play
{
	/// <summary>The example's race scene, registered under a level name and loaded.</summary>
	public static Race Level(string name = "Level_1", int laps = 2)
	{
		Host.Reset();
		Race r = null;
		Host.Scene(name, () => r = Race.Build(laps));
		Host.Load(name);
		return r;
	}
}
