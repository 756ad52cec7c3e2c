// Stand-in for the ad network plug-in (banners, interstitials, rewarded video). It shows nothing:
// each call reports itself with Debug.Log, and no rewarded video is ever available, so none pays a
// reward.
using UnityEngine;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	void report(string call) { Debug.Log("AdsManager." + call); }

	public void ShowBannerAtTop_left() { report("ShowBannerAtTop_left"); }
	public void ShowBannerAtTop_Right() { report("ShowBannerAtTop_Right"); }
	public void HideBanner() { report("HideBanner"); }
	public void ShowInterstitail() { report("ShowInterstitail"); }
	public void Levelpaused() { report("Levelpaused"); }
	public void levelfailed() { report("levelfailed"); }
	public void Levelcomplete() { report("Levelcomplete"); }
	public void Levelquit() { report("Levelquit"); }
	public void showRewardedUnityApplovin() { report("showRewardedUnityApplovin: no video available"); }
}
