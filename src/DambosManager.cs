/*
 * Spawns tappable dambo actors on a repeating timer and turns each tap into a reward. Initialize
 * gathers every OneDambo child, gives each the two limit transforms, subscribes to its tap event,
 * copies the three starting reward weights from the game settings and starts the timer loop. Each
 * tap rolls one score per reward type, weighted by an adaptive chance field. The highest score
 * wins. Plain money is paid at once. Ad rewards open an offer popup. The weights change after
 * every tap, so the odds drift toward whichever rewards have not been given lately.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public enum EDamboRewardType
{
    SIMPLE_MONEY,
    ADS_MONEY,
    ADS_DIAMONDS,
}

public class DambosManager : WMonoSingleton<DambosManager>
{
    [SerializeField] private Transform tLimitLeft,tLimitRight;
    List<OneDambo> allDambos;
    /// <summary>
    /// Not used by the routines shown.
    /// </summary>
    float timer;
    float timeToNextCall;
    /// <summary>
    /// How many dambos each timed call sends out. Initialize sets it to 1.
    /// </summary>
    private int qtyDambos;
    public void Initialize()
    {
        // Inactive children are included, because OneDambo.Initialize deactivates each dambo until
        // it is called.
        allDambos = GetComponentsInChildren<OneDambo>(true).ToList();
        foreach (var dambo in allDambos)
        {
            dambo.Initialize(tLimitLeft,tLimitRight);
            dambo.OnTapped.AddListener(OnDamboTapped);
        }
        

        qtyDambos = 1;
        
        DAMBOS_CHANCE_ADSDIAMONDS = AllGameSettings.Get()._DAMBOS_.CHANCE_ADSDIAMONDS;
        DAMBOS_CHANCE_ADSMONEY = AllGameSettings.Get()._DAMBOS_.CHANCE_ADSMONEY;
        DAMBOS_CHANCE_SIMPLEMONEY = AllGameSettings.Get()._DAMBOS_.CHANCE_SIMPLEMONEY;
        StartCoroutine(CallByTimer_Routine());
    }

    
    /// <summary>
    /// Runs for the component's lifetime. Each wait is the base time plus up to a sixth of it; for
    /// example, a base of 60 gives a wait of 60 to 70 seconds. The settings are re-read every
    /// cycle.
    /// </summary>
    private IEnumerator CallByTimer_Routine()
    {
        while (true)
        {
            var min = (AllGameSettings.Get()._DAMBOS_.BASE_APPEAR_TIME);
            timeToNextCall = min + UnityEngine.Random.Range(0f, min/6f);
         
            yield return new WaitForSeconds(timeToNextCall);
            CallDambos(qtyDambos);
        }
    }

    /// <summary>
    /// The default of five is used by the debug cheats. The timer passes qtyDambos.
    /// </summary>
    public void CallDambos(int qty = 5)
    {
        StartCoroutine(DoDambosStart(qty));
    }
    
    /// <summary>
    /// Starts the first qty dambos in child order, one every 0.75 seconds, so they don't launch
    /// together.
    /// </summary>
    private IEnumerator DoDambosStart(int qty)
    {
        var number = 0;
        while (number < qty)
        {
            allDambos[number].StartMovement();
            yield return new WaitForSeconds(.75f);
            number++;
        }
    }


    /// <summary>
    /// Adaptive weights, seeded from the settings in Initialize. Each one scales its reward's 0 to
    /// 100 roll.
    /// </summary>
    public float DAMBOS_CHANCE_ADSDIAMONDS;
    public float DAMBOS_CHANCE_ADSMONEY;
    public float DAMBOS_CHANCE_SIMPLEMONEY;

    /// <summary>
    /// damboPos is the tapped dambo's position, already shifted 0.01 on z by OneDambo.OnTap. For
    /// example, with simple weight 1 and ad-money weight 0.5, rolls of 60 and 80 score 60 and 40,
    /// so plain money wins.
    /// </summary>
    void OnDamboTapped(Vector3 damboPos)
    {
        StatsContainer.Get().DambosTapped++;

        var rndSimpleMoney = UnityEngine.Random.Range(0f, 100f) * DAMBOS_CHANCE_SIMPLEMONEY;
        var rndAdsMoney = UnityEngine.Random.Range(0f, 100f) * DAMBOS_CHANCE_ADSMONEY;
        var rndDiamond = UnityEngine.Random.Range(0f, 100f) * DAMBOS_CHANCE_ADSDIAMONDS;

        
        #region prioridad porcentual
        // When no rewarded ad is ready, the ad rewards are excluded for this tap (even against a
        // negative simple roll), and their weights still grow by 0.3.
        if (AdsManager.Get().GetIsRewardedReady() == false)
        {
            rndAdsMoney = float.MinValue;
            rndDiamond = float.MinValue;
            DAMBOS_CHANCE_ADSMONEY += 0.3f;
            DAMBOS_CHANCE_ADSDIAMONDS += 0.3f;
        }

        // Plain money wins ties, because the later checks use a strict greater-than.
        var selectedType = EDamboRewardType.SIMPLE_MONEY;

        var itemSelected = rndSimpleMoney;

        if (rndAdsMoney > itemSelected)
        {
            itemSelected = rndAdsMoney;
            selectedType = EDamboRewardType.ADS_MONEY;
        }
       
        if (rndDiamond > itemSelected)
        {
            itemSelected = rndDiamond;
            selectedType = EDamboRewardType.ADS_DIAMONDS;
        }
        #endregion

        var showPopup = false;
        
        switch (selectedType)
        {
            case EDamboRewardType.SIMPLE_MONEY:
                
                AnalyticsManager.Get().LogEvent("DAMBO_TAP_SIMPLE", null);
                
                //Descreement posibilities
                DAMBOS_CHANCE_SIMPLEMONEY -= 0.2f;
                DAMBOS_CHANCE_ADSMONEY += 0.25f;
                DAMBOS_CHANCE_ADSDIAMONDS += 0.25f;
                
                var minMultSimple = AllGameSettings.Get()._DAMBOS_.SIMPLE_MONEY_MULT_MIN;
                var maxMultSimple = AllGameSettings.Get()._DAMBOS_.SIMPLE_MONEY_MULT_MAX;
                
                // Pays the current substage's gold times a random factor between the configured
                // minimum and maximum multipliers.
                HugeNumber reward = StagesManager.Get().CalculateGoldForSubStage(StagesManager.Get().CurrentStage) * UnityEngine.Random.Range(minMultSimple, maxMultSimple);
                
                PlayerFinances.Get().AddMoney(reward);

                EffectMoneyTextController.Get().ShowMoneyOnPlace(damboPos, reward);
                
                
                CircusSoundManager.Get().PlaySFX_CashIn();
               
                break;
            
            case EDamboRewardType.ADS_MONEY:
                
                AnalyticsManager.Get().LogEvent("DAMBOTAP_ADMONEY", null);

                // Only the plain-money and ad-money weights reset to their settings here. The
                // diamond weight keeps its raised value.
                DAMBOS_CHANCE_SIMPLEMONEY = AllGameSettings.Get()._DAMBOS_.CHANCE_SIMPLEMONEY;
                DAMBOS_CHANCE_ADSMONEY = AllGameSettings.Get()._DAMBOS_.CHANCE_ADSMONEY;
                
                showPopup = true;
                break;
            case EDamboRewardType.ADS_DIAMONDS:
           
                AnalyticsManager.Get().LogEvent("DAMBOTAP_ADDIAMOND", null);
                
                // Only the plain-money and diamond weights reset here. The ad-money weight keeps
                // its raised value.
                DAMBOS_CHANCE_SIMPLEMONEY = AllGameSettings.Get()._DAMBOS_.CHANCE_SIMPLEMONEY;
                DAMBOS_CHANCE_ADSDIAMONDS = AllGameSettings.Get()._DAMBOS_.CHANCE_ADSDIAMONDS;
                    
                showPopup = true;
                break;
        }

        // Ad rewards aren't paid here. The popup receives the chosen type under the "rewardType"
        // key.
        if (showPopup)
        {
            var rewardData = new DamboSelectedReward();
            rewardData.rewardType = selectedType;

            Dictionary<string, object> customParams = new Dictionary<string, object>()
            {
                {"rewardType", rewardData },
            };

            PopUpsManager.Get().Show(EPopUp_Type.DamboAdsOffer, customParams);
        }
    }
}
