// Stand-in for the AdMob plug-in (an ad service): no ads are served here. It logs what it is asked
// and keeps whether a banner is up.
using System;
using UnityEngine;

public enum AdMobBannerType
{
	SmartBannerPortrait
}

public enum AdMobAdPosition
{
	BottomCenter
}

public enum AdMobAndroidAd
{
	smartBanner
}

public enum AdMobAdPlacement
{
	BottomCenter
}

public static class AdMobAndroid
{
	public static bool bannerShown { get; private set; }

	public static void init(string publisherId)
	{
		Debug.Log("AdMob: init " + publisherId);
	}

	public static void setTestDevices(string[] devices)
	{
		Debug.Log("AdMob: test devices " + string.Join(", ", devices));
	}

	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Debug.Log("AdMob: banner " + adUnitId + " " + type + " " + placement);
		bannerShown = true;
	}

	public static void destroyBanner()
	{
		Debug.Log("AdMob: banner removed");
		bannerShown = false;
	}

	internal static void Reset()
	{
		bannerShown = false;
		AdMobAndroidManager.receivedAdEvent = null;
		AdMobAndroidManager.failedToReceiveAdEvent = null;
	}
}

public static class AdMobAndroidManager
{
	public static Action receivedAdEvent;
	public static Action<string> failedToReceiveAdEvent;
}
