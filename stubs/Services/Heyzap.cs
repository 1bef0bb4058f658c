// Stand-in for the Heyzap ads SDK: an incentivized ad is available once started (unless StandIn.Settings.AdsAvailable
// is false); showing one prints it and tells the display listener "show", then "hide", a frame apart.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        internal static bool Started;

        public static void Start(string publisherId, int options)
        {
            Started = true;
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        const string Tag = "default";
        static AdDisplayListener listener;

        /// <summary>In the SDK: makes the object that receives the native callbacks. Callbacks here come through StandIn.Engine.NextFrame.</summary>
        public static void InitReceiver() { }

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        public static bool IsAvailable() => HeyzapAds.Started && StandIn.Settings.AdsAvailable;

        public static void Show()
        {
            if (!IsAvailable())
            {
                Debug.Log("[Ads] no incentivized ad available");
                StandIn.Engine.NextFrame(() => listener?.Invoke("failed", Tag));
                return;
            }
            Debug.Log("[Ads] showing incentivized ad");
            StandIn.Engine.NextFrame(() =>
            {
                listener?.Invoke("show", Tag);
                StandIn.Engine.NextFrame(() => listener?.Invoke("hide", Tag));
            });
        }
    }

    public class HZBannerShowOptions
    {
        public string Position;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions showOptions) { Debug.Log("[Ads] showing banner at " + showOptions.Position); }
    }

    public static class HZInterstitialAd
    {
        public static void Show() { Debug.Log("[Ads] showing interstitial ad"); }
    }

    public static class HZVideoAd
    {
        public static void Show() { Debug.Log("[Ads] showing video ad"); }
    }
}
