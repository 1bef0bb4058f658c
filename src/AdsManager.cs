/*
 * Lazily created singleton that sends ad requests to a Heyzap-backed mediator and reports outcomes
 * through OnAdWatched. Initialize must run before any show or readiness call, because it creates
 * the mediator. Each show call raises the black loading overlay. For rewarded videos the overlay
 * is cleared by one of three paths: the mediator's finish callback (reports false),
 * OnCameBackFromPauseAd (reports true), or a six-second timeout in Tick (reports true).
 */
using UnityEngine;

public class AdsManager 
{
	static AdsManager instance;
	AClassMediator adMediator;
	public readonly UnityEventBool OnAdWatched = new UnityEventBool();

	private bool isShowingAd = false;

	public bool IsShowingAd
	{
		get
		{
			return isShowingAd;
		}
	}
	
	/// <summary>
	/// Seconds spent waiting on the current rewarded ad; Tick adds to it only while isShowingAd is
	/// set, and passing 6 ends the wait.
	/// </summary>
	float timeOutTimer = 0;

	public static AdsManager Get ()
	{
		if (instance == null) {
			instance = new AdsManager ();
		}

		return instance;
	}

	public bool GetIsRewardedReady()
	{
		return adMediator.GetIsRewardedReady();
	}

	public void Initialize()
	{
		adMediator = new ClassMediator_HeyZap ();

		adMediator.Initialize ();
		adMediator.OnRewardedAdFinished.AddListener(OnMediatorRewardedFinished);
	}

	public void ShowTopBanner()
	{
		BlackLoadingOverlay.Get ().Show ();
		adMediator.ShowBanner ();
	}

	public void ShowNoSkippableVideo()
	{
		BlackLoadingOverlay.Get ().Show ();
		adMediator.ShowNonSkipVideo ();
	}

	public void ShowSkippableVideo()
	{
		BlackLoadingOverlay.Get ().Show ();
		adMediator.ShowSkipVideo ();
	}

	public void ShowRewardVideo()
	{
		// Resetting the timer first gives each request its own six-second window in Tick.
		timeOutTimer = 0;
		isShowingAd = true;
		AnalyticsManager.Get().LogEvent("ADS_REQUEST");

		Debug.LogError ("admanager will do overlay");
		BlackLoadingOverlay.Get ().Show();

		Debug.LogError ("admanager: calling mediator");
		adMediator.ShowRewardedAd ();
	}

	public void OnCameBackFromPauseAd()
	{
		OnReadyToReward();
	}

	void OnMediatorRewardedFinished(bool wasOk)
	{
		isShowingAd = false;
		BlackLoadingOverlay.Get ().Hide ();
		OnAdWatched.Invoke(false);
		GSPlayerStatLogger.LogEventIncreaseValue(GSPlayerStatLogger.EPlayerStatLogType.adsWatched);
	}

	void OnReadyToReward()
	{
		AnalyticsManager.Get().LogEvent("AD_REWARDED");
		isShowingAd = false;
		BlackLoadingOverlay.Get().Hide ();
		OnAdWatched.Invoke(true);
		GSPlayerStatLogger.LogEventIncreaseValue(GSPlayerStatLogger.EPlayerStatLogType.adsWatched);
	}
	
	public void Tick ()
	{
		if (isShowingAd) {
			timeOutTimer += Time.deltaTime;

			// Example: at 60 frames per second, deltaTime of about 0.0167 passes 6 after roughly
			// 360 frames, and the timeout then reports the ad as watched.
			if (timeOutTimer > 6) {
				timeOutTimer = 0;
				isShowingAd = false;
				BlackLoadingOverlay.Get ().Hide ();
				OnAdWatched.Invoke (true);
			}
		}
	}
}
