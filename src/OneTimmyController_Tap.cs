/*
 * Timmy controller that launches food on each player tap. Each tick, Tick_CalculatePower sets
 * damage to baseDamage * level * boost * effector multipliers. A tap may roll a critical, which
 * multiplies that damage before launching. While the tap is held and auto-tap is unlocked,
 * Tick_DoLogic launches more food at a fixed interval.
 */
using UnityEngine;
using GameSparks.Core;

[CreateAssetMenu(fileName = "TimmyController Tap", menuName = "Obremex/Timmies/Behaviors/Tap", order = 1)]
public class OneTimmyController_Tap : OneTimmyController
{
    bool isTapping;
    HugeNumber criticalTapPower = new HugeNumber();

    float lastAutoTapTimer = 0;

    protected override double GetIncrementalBase()
    {
        return AllGameSettings.Get()._TIMMIES_.TAPTIMMY_INCREMENTAL_BASE;
    }

    public override void Initialize(OneTimmyActor parentActor, OneTimmySettings initialSettings)
    {
        base.Initialize(parentActor, initialSettings);

        // Level starts at 1 here, and ResetForPrestige sets it back to 1.
        CurrentValues.Level = 1;

        // add listeners for taps
        GameEvents.OnPlayerTap.AddListener(this.OnTap);
        GameEvents.OnPlayerTapUp.AddListener(this.OnTapUp);

    }

    /// <summary>
    /// Recomputed in each Tick_DoLogic call and read by Tick_CalculatePower to apply the auto-tap
    /// multiplier.
    /// </summary>
    bool autoTapEnable = false;
    float criticalTapChance = 0;
    void OnTapUp()
    {
        isTapping = false;
    }

    void OnTap()
    {
        if (!LaunchEnabled) return;

        WMonoSingleton<CircusSoundManager>.Get().PlaySFX_HostTap();

        criticalTapChance = AllGameSettings.Get()._TIMMIES_.TAPTIMMY_CRITICAL_CHANCE_BASE + (float)EffectorsController.Get().GetValue(EEffectorMathsType.CrititalTap_Chance).ToDouble();
        // Random.Range(int,int) gives 0..99, so a chance of 4 is a critical on rolls 0 to 3, and a
        // chance of 0 never is.
        bool isCritical = Random.Range(0,100) < criticalTapChance;
        if (isCritical)
        {
            // Critical power is drawn from the two-entry range setting and scaled by the
            // CrititalTap_Power effector.
            criticalTapPower = (HugeNumber)(double)Random.Range(AllGameSettings.Get()._TIMMIES_.TAPTIMMY_CRITICAL_POWER_BASE[0], AllGameSettings.Get()._TIMMIES_.TAPTIMMY_CRITICAL_POWER_BASE[1]);
            criticalTapPower *= EffectorsController.Get().GetValue(EEffectorMathsType.CrititalTap_Power);
            // The multiplied Damage stays until the next Tick_CalculatePower recomputes it.
            CurrentValues.Damage *= criticalTapPower;
        }
        
        actor.LaunchFood(CurrentValues.Damage, isCritical);
        // Stays true until OnTapUp, and auto-tap runs only while it is true.
        isTapping = true;
        StatsContainer.Get().TapsDone++;
       
        // Restarts the auto-tap interval from now; Tick_DoLogic adds deltaTime to it.
        lastAutoTapTimer = 0;
        GameEvents.OnTapFoodLaunched.Invoke();

    }
    
    protected override void Tick_CalculatePower(float deltaTime)
    {
        HugeNumber finalMultiplier = EffectorsController.Get().GetValue(EEffectorMathsType.AllTimmiesPower);
    
        finalMultiplier *= EffectorsController.Get().GetValue(EEffectorMathsType.TapPower);

        if (autoTapEnable)
            finalMultiplier *= EffectorsController.Get().GetValue(EEffectorMathsType.AutoTapMultiplier);
        

        CurrentValues.Damage = baseDamage * CurrentValues.Level * TotalBoostMultiplier * finalMultiplier;
    }
    
    /// <summary>
    /// Speed is left unchanged for this controller.
    /// </summary>
    protected override void Tick_CalculateSpeed(float deltaTime)
    {

    }

    

    protected override void Tick_DoLogic(float deltaTime)
    {
        // Lights the timmies panel breadcrumb before the first prestige, while the level is still
        // 1 and money covers baseCost.
        if (StatsContainer.Get().PrestigesDone == 0 && PlayerFinances.Get().Money.BiggerOrEqualsThan(baseCost) && CurrentValues.Level.Equals((HugeNumber)1))
            WMonoSingleton<SignalBreadCrumbsManager>.Get().SetValue(ESignalBreadCrumb_Type.PanelTimmies, true);
        
        autoTapEnable = EffectorsController.Get().GetIsUnlockedActive(EEffectorUnlockType.EnableAutoTap);
        autoTapEnable = autoTapEnable && isTapping;
        if (!autoTapEnable) return;

        
        lastAutoTapTimer += deltaTime;
        // Holds the seconds between auto taps: a setting of 4 gives 0.25.
        float tapsPerSecond =  1f / AllGameSettings.Get()._SUPER_BOOSTS_.AUTO_TAPS_PER_SECOND;

        if (lastAutoTapTimer >= tapsPerSecond)
        {
            // The timer resets to 0 rather than subtracting, so at most one auto tap fires per
            // tick and leftover time is dropped.
            lastAutoTapTimer = 0;
            actor.LaunchFood(CurrentValues.Damage, false);
            StatsContainer.Get().TapsDone++;
            GameEvents.OnTapFoodLaunched.Invoke();
        }
    }

    public override void ResetForPrestige()
    {
        CurrentValues.Level = 1;
    }
}
