/*
 * Loads and shows AdMob interstitial and rewarded video ads, and skips every load when the "adsOn"
 * preference is 0. An interstitial is requested at Start. After it is shown and closed, the stored
 * delegate is told and a fresh ad is requested. If no interstitial is loaded, ShowInterstitial
 * tells the delegate at once, so callers continue either way.
 */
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
		RequestInterstitial();
	}

	private void RequestInterstitial()
	{
		// The default of 1 keeps ads on until the preference is saved as 0.
		if (PlayerPrefs.GetInt("adsOn", 1) == 0)
			return;
		_interstitial = new InterstitialAd(_adId.ToString());
		_interstitial.OnAdClosed += HandleOnAdClosed;
		_interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	/// <summary>
	/// newDelegate is optional; calls that omit it pass null.
	/// </summary>
	public void ShowInterstitial(IAdMobHelperDelegate newDelegate = null)
	{
		_delegate = newDelegate;
		if (_interstitial != null && _interstitial.IsLoaded())
			_interstitial.Show();
		else if (_delegate != null)
			_delegate.AdWasClosed();
	}

	/// <summary>
	/// Public, with the (object, EventArgs) shape of a .NET event handler.
	/// </summary>
	public void HandleOnAdClosed(object sender, EventArgs args)
	{
		if (_delegate != null)
			_delegate.AdWasClosed();
		if (sender == _interstitial)
			RequestInterstitial();
	}

	public void LoadRewardedVideo()
	{
		if (PlayerPrefs.GetInt("adsOn", 1) != 0)
			RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), _adId.ToString());
	}

	public void ShowRewardedVideo()
	{
		if (RewardBasedVideoAd.Instance.IsLoaded())
			RewardBasedVideoAd.Instance.Show();
	}
}
