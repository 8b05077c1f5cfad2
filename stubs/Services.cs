// Plain stand-ins of the ad and analytics services that the game calls: no ad is shown and no event
// is sent; each call prints one line saying what would have happened.
using System;
using System.Collections;
using UnityEngine;

public class AdsHandler : MonoBehaviour
{
	public static AdsHandler Instance;

	private void Awake()
	{
		Instance = this;
	}

	public void ShowBanner()
	{
		Debug.Log("Ad: banner shown");
	}

	public void HideBanner()
	{
		Debug.Log("Ad: banner hidden");
	}

	public void LoadAd()
	{
		Debug.Log("Ad: interstitial shown");
	}

	// The video counts as watched to the end.
	public void ShowRewardVideo(Action watched)
	{
		Debug.Log("Ad: reward video shown");
		watched();
	}
}

public class vg_interstitial : MonoBehaviour
{
	public IEnumerator loadbanner(int n)
	{
		Debug.Log("Ad: interstitial " + n + " shown");
		yield break;
	}
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public static GoogleAnalyticsV4 instance;

	private void Awake()
	{
		instance = this;
	}

	public void LogEvent(string category, string action, string label, long value)
	{
		Debug.Log("Analytics: " + category + " / " + action + " / " + label + " / " + value);
	}
}
