/*
 * Adapts the Heyzap SDK to AClassMediator: Initialize starts the SDK and its incentivized-ad
 * receiver, and each show method forwards to one Heyzap ad type. For rewarded ads, a display
 * listener turns failure states into OnRewardedAdFinished(false), which AdsManager uses to hide
 * its overlay.
 */
using System;
using UnityEngine;
using Heyzap;


public class ClassMediator_HeyZap : AClassMediator 
{
	bool IsShowingAdd =false;

	public ClassMediator_HeyZap()
	{
		
	}

	
	public override void Initialize()
	{
		HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		HZIncentivizedAd.InitReceiver();
	}

	public override void ShowRewardedAd()
	{
		Debug.LogError ("mediator will show");

		// Three states each invoke OnRewardedAdFinished(false): failed, fetch_failed and
		// incentivized_result_incomplete; any other state is only logged.
		HZIncentivizedAd.SetDisplayListener((string adState, string adTag) => {
			Debug.LogError("mediator callback = " + adState);
			if(adState.Equals("failed")) {
				OnRewardedAdFinished.Invoke(false);
			}
			
			if(adState.Equals("fetch_failed")) {
				OnRewardedAdFinished.Invoke(false);
			}

			// An ad closed before its end is a failure too.
			if(adState.Equals("incentivized_result_incomplete")) {
				OnRewardedAdFinished.Invoke(false);
			}


		});

		HZIncentivizedAd.Show();


	}

	public override void ShowBanner()
	{
		HZBannerShowOptions showOptions = new HZBannerShowOptions ();
		showOptions.Position = "Top";

		HZBannerAd.ShowWithOptions (showOptions);
	}

	public override void ShowNonSkipVideo()
	{
		HZInterstitialAd.Show ();
	}

	public override void ShowSkipVideo()
	{
		HZVideoAd.Show ();
	}

	public override bool GetIsRewardedReady ()
	{
		return HZIncentivizedAd.IsAvailable ();
	}
}
