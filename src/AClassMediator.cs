/*
 * Abstract ad-network adapter: subclasses start the network and show each ad kind, and raise
 * OnRewardedAdFinished when a rewarded ad ends.
 */
using UnityEngine;


public abstract class AClassMediator 
{
	public readonly UnityEventBool OnInitDone = new UnityEventBool();

	public UnityEventBool OnRewardedAdFinished = new UnityEventBool();
	
	public abstract void Initialize();
	public abstract void ShowRewardedAd();
	public abstract void ShowBanner();
	public abstract void ShowNonSkipVideo();
	public abstract void ShowSkipVideo();
	public abstract bool GetIsRewardedReady();
}
