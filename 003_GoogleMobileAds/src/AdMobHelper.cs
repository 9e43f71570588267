using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdMobHelper : MonoBehaviour
{
	[SerializeField]
	private AdMobAdId _adId;

	private InterstitialAd _interstitial;

	private IAdMobHelperDelegate _delegate;

	public void Start()
	{
	}

	private void RequestInterstitial()
	{
	}

	/// <summary>
	/// newDelegate is optional; calls that omit it pass null.
	/// </summary>
	public void ShowInterstitial(IAdMobHelperDelegate newDelegate = null)
	{
	}

	/// <summary>
	/// Public, with the (object, EventArgs) shape of a .NET event handler.
	/// </summary>
	public void HandleOnAdClosed(object sender, EventArgs args)
	{
	}

	public void LoadRewardedVideo()
	{
	}

	public void ShowRewardedVideo()
	{
	}
}
