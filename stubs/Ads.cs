// Stand-in for the ad services (AppLovin, Chartboost, Facebook Audience Network) and the store's
// pages: ads are printed, not shown, and a rewarded video counts as watched at once.
using System;
using UnityEngine;

// MainMenuScipt and ModeSelection import Unity Ads without using a type of it.
namespace UnityEngine.Advertisements
{
}

public class ApplovinCustomEvents
{
	public static event Action GrantReward;

	public static void RewardGranted ()
	{
		if (GrantReward != null)
			GrantReward ();
	}
}

public class AdsManager
{
	public static AdsManager instance = new AdsManager ();
	public bool rewardedVideoReady = true;

	public void HideBanner ()
	{
		Debug.Log ("ad: banner hidden");
	}

	public void ShowChartBoost ()
	{
		Debug.Log ("ad: Chartboost interstitial");
	}

	public void ShowInterstitial_FB ()
	{
		Debug.Log ("ad: FB interstitial");
	}

	public void ShowAppLovin ()
	{
		Debug.Log ("ad: AppLovin interstitial");
	}

	public void RateUs ()
	{
		Application.OpenURL ("https://store.example/app/rate");
	}

	public void MoreApps ()
	{
		Application.OpenURL ("https://store.example/developer/apps");
	}

	public bool CheckRewardedVideoIsAvailable ()
	{
		return rewardedVideoReady;
	}

	public void ShowRewardedVideo ()
	{
		Debug.Log ("ad: rewarded video watched");
		ApplovinCustomEvents.RewardGranted ();
	}
}
