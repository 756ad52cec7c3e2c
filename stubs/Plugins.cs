// Stand-ins for the device and sharing plug-ins: they report what they were asked with Debug.Log.
// The empty UnityEngine.Advertisements namespace stands in for the ads package that
// daily_deal_handler imports.
using UnityEngine;

public static class Vibration
{
	public static void Vibrate(long milliseconds) { Debug.Log("Vibration.Vibrate " + milliseconds); }
}

public static class SocialNetworks
{
	public static void ShareURL(string title, string url) { Debug.Log("SocialNetworks.ShareURL " + title + " " + url); }
}

namespace UnityEngine.Advertisements { }
