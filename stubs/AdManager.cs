// Stand-in for the ad plug-ins' manager: logs what it would show or hide.
using UnityEngine;

public static class AdManager
{
	public static void ShowPHContent(string placement) { Debug.Log("Ads: show PlayHaven content " + placement); }
	public static void HideAdmobBanner() { Debug.Log("Ads: hide AdMob banner"); }
	public static void hideAdmob() { Debug.Log("Ads: hide AdMob"); }
	public static void showAdmob() { Debug.Log("Ads: show AdMob"); }
}
