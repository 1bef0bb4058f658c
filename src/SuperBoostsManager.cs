/*
 * Runs the super boost assets and the ad-driven gold power. Initialize loads every ASuperBoost
 * under Resources/SuperBoosts and builds a multiplicative AllClownsGold effector. Tick advances
 * each boost and counts down the ad and diamond timers, keeping the effector active only while ad
 * time remains. Each successful rewarded ad watched through DoAdsMarketingPower adds time up to a
 * cap. Reaching the step maximum after the diamond cooldown has ended grants diamonds and restarts
 * the cooldown. Timers are saved in whole seconds and reduced by the time away when loaded.
 */
using SRF;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class SuperBoostMultipliers
{
    public double AddedDuration;

    public HugeNumber Power = 1;
}

/// <summary>
/// Manages the game's special propeertis known as "Super Boosts"
/// </summary>
public class SuperBoostsManager : WMonoSingleton<SuperBoostsManager>, ISaveableRoot
{
    /// <summary>
    /// OnMarketingAdFinished fires after every ad result, success or not; the diamonds event
    /// carries the amount granted.
    /// </summary>
    public readonly UnityEventDouble OnMarketingDiamondsGranted = new UnityEventDouble();
    public readonly UnityEvent OnMarketingAdFinished = new UnityEvent();


    public List<ASuperBoost> AllSuperBoosts { get { return allSuperBoosts; } }
    [SerializeField]
    private List<ASuperBoost> allSuperBoosts;

    /// <summary>
    /// Time remaining of adsPower in seconds
    /// </summary>
    public float TimerMarketingAds { get { return timerMarketingAds; } }
    float timerMarketingAds;


    /// <summary>
    /// Time remaining until the next diamonds reward in seconds
    /// </summary>
    public float TimerNextDiamonds { get { return timerNextDiamonds; } }
    float timerNextDiamonds;



    EffectorMaths effectorPowerAds;

    public bool GetMarketingDiamondsAvailable()
    {
        return timerNextDiamonds <= 0;
    }

    /// <summary>
    /// Example: 5400 s left gives Ceil(1.5) = 2 steps; any time left counts as at least one step.
    /// </summary>
    public int GetMarketingStepsDone()
    {
        return (int)Mathf.Ceil(TimerMarketingAds / 3600);
    }


    public void Initialize()
    {
        allSuperBoosts = Resources.LoadAll<ASuperBoost>("SuperBoosts/").ToList();
        allSuperBoosts.ForEach(sp =>
        {
            sp.Initialize();
        });




        OneEffectorTypeConfig_Maths config2 = new OneEffectorTypeConfig_Maths();
        config2.EffectorType = EEffectorMathsType.AllClownsGold;
        config2.ID = "PowerAds_ClownsGold";
        config2.EffectOperationType = EOperationType.MULTIPLICATIVE;
        config2.ValueWhenNone = 1;
        // Created with value 1; Tick sets the configured multiplier while ad time remains.
        effectorPowerAds = new EffectorMaths(config2, "PowerAds_ClownsGold", 1);
    }

    public void DoAdsMarketingPower()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["STEPS"] = GetMarketingStepsDone();
        AnalyticsManager.Get().LogEvent("ADSPOWER_CLICKED", dict);

        // Removing first keeps the handler registered only once, even after repeated clicks.
        AdsManager.Get().OnAdWatched.RemoveListener(OnMarketingPowerAdWatched);
        AdsManager.Get().OnAdWatched.AddListener(OnMarketingPowerAdWatched);
        AdsManager.Get().ShowRewardVideo();
    }

    private void OnMarketingPowerAdWatched(bool ok)
    {
        Debug.LogError("super boost, now give thing");

        OnMarketingAdFinished.Invoke();
        // The handler unsubscribes itself, so each click handles one ad result.
        AdsManager.Get().OnAdWatched.RemoveListener(OnMarketingPowerAdWatched);
        // A failed view adds no time.
        if (!ok) return;


        timerMarketingAds += AllGameSettings.Get()._SUPER_BOOSTS_.ADSPOWER_TIME_EACH_VIEW;
        // Example: 1800 s per view with 4 steps caps the timer at 7200 s.
        float adspowerMaximumTime = AllGameSettings.Get()._SUPER_BOOSTS_.ADSPOWER_TIME_EACH_VIEW * AllGameSettings.Get()._SUPER_BOOSTS_.ADSPOWER_MAX_STEPS;

        if (timerMarketingAds > adspowerMaximumTime)
            timerMarketingAds = adspowerMaximumTime;

        if (GetMarketingStepsDone() == AllGameSettings.Get()._SUPER_BOOSTS_.ADSPOWER_MAX_STEPS && TimerNextDiamonds <= 0)
        {
            double diamonds = AllGameSettings.Get()._SUPER_BOOSTS_.ADSPOWER_DIAMONDS_VALUE;
            PlayerFinances.Get().AddDiamonds(diamonds);
            // Tick holds an elapsed timer at zero, so adding here starts the cooldown.
            timerNextDiamonds += AllGameSettings.Get()._SUPER_BOOSTS_.ADSPOWER_DIAMONDS_COOLDOWN;

            OnMarketingDiamondsGranted.Invoke(diamonds);
        }
    }

    public void ActivateBoost(ASuperBoost superBoost)
    {
        
    }

    public void Tick()
    {
        allSuperBoosts.ForEach(sp =>
        {
            sp.Tick(Time.deltaTime);
        });


        // Both timers count down every frame and are clamped at zero below.
        timerMarketingAds -= Time.deltaTime;
        timerNextDiamonds -= Time.deltaTime;

        // The gold multiplier counts only while ad time remains.
        effectorPowerAds.IsActive = timerMarketingAds > 0;
        if (timerMarketingAds <= 0)
        {
            timerMarketingAds = 0;
        }
        else
        {
            effectorPowerAds.SetValue(AllGameSettings.Get()._SUPER_BOOSTS_.ADSPOWER_GOLD_MULTIPLIER_BASE);
        }
        if (timerNextDiamonds <= 0)
        {
            timerNextDiamonds = 0;
        }
    }

    public object GetSaveObject()
    {
        List<ASuperBoostSaveObject> superboostSaveObj = new List<ASuperBoostSaveObject>();

        foreach (var superboost in allSuperBoosts)
        {
            superboostSaveObj.Add(superboost.GetSaveObject() as ASuperBoostSaveObject);
        }



        return new SuperBoostsManagerSaveObject()
        {
            tAds = timerMarketingAds.ToString("F0"),
            tDiams = timerNextDiamonds.ToString("F0"),

            allBoosts = superboostSaveObj.ToArray()
        };
    }

    public void LoadFromJSONString(string saveString)
    {
        SuperBoostsManagerSaveObject parsedObj = JsonUtility.FromJson<SuperBoostsManagerSaveObject>(saveString);
        // Time away is subtracted, so the timers can be negative until the next Tick clamps them.
        timerMarketingAds = float.Parse(parsedObj.tAds) - (float)BootGame.TimeSinceLastExit;
        timerNextDiamonds = float.Parse(parsedObj.tDiams) - (float)BootGame.TimeSinceLastExit;

        allSuperBoosts.ForEach(superboost =>
        {
            // A boost with no saved entry receives the default value.
            var savedBoost = parsedObj.allBoosts.FirstOrDefault(o => o.ID == superboost.ID);
            superboost.LoadFromSavableObject(savedBoost);
        });
    }
}
