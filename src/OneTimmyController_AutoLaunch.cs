/*
 * Fires food on a randomized timer once the timmy is bought. Each Tick_DoLogic accumulates
 * speed-scaled time. Past a random threshold of 0.2 to 0.6 it launches food whose power is damage
 * times the accumulated time, then restarts the count. Damage comes from base damage, level, boost
 * multiplier and two effector values. The CannonMan timmy also locks or unlocks the cannon manager
 * according to its purchase state.
 */
using UnityEngine;

/// <summary>
/// A timmy that fires stuff automatically with a timer
/// </summary>
[CreateAssetMenu(fileName = "TimmyController AutoLaunch", menuName = "Obremex/Timmies/Behaviors/AutoLaunch", order = 1)]
public class OneTimmyController_AutoLaunch : OneTimmyController
{
    private float accumulatedTime;
    private float nextTime;


    public float dmgPercentage;

    protected override double GetIncrementalBase()
    {
        // Each later position raises cost growth by 0.008; for example, position 3 adds 0.024.
        return AllGameSettings.Get()._TIMMIES_.LAUNCHTIMMY_INCREMENTAL_BASE + (MySettings.PositionIndex * 0.008);
    }


    public override void Initialize(OneTimmyActor parentActor, OneTimmySettings initialSettings)
    {
        base.Initialize(parentActor, initialSettings);

        accumulatedTime = 0;
        // The level is forced to zero after the base pass, so a fresh timmy starts unowned.
        CurrentValues.Level = 0;

        nextTime = Random.Range(0.2f, 0.6f);
    }

    protected override void Tick_DoLogic(float deltaTime)
    {
        if (!IsPurchased)
        {
            if(PlayerFinances.Get().Money.BiggerOrEqualsThan(CurrentValues.PurchaseCost))
                WMonoSingleton<SignalBreadCrumbsManager>.Get().SetValue(ESignalBreadCrumb_Type.PanelTimmies, true);

            if (MySettings.IDName == "CannonMan")
            {
                var cannonMan = WMonoSingleton<CannonManager>.Get();
                cannonMan.SetUnlocked(false);
            }

            return;
        }

        if (MySettings.IDName == "CannonMan")
        {
            var cannonMan = WMonoSingleton<CannonManager>.Get();
            cannonMan.SetUnlocked(true);
        }
        //LAUNCH CONTROL
        if (!LaunchEnabled)
            return;

        // Time advances scaled by Speed, which this class leaves as CurrentValues holds it.
        accumulatedTime += Time.deltaTime * CurrentValues.Speed;
        if (accumulatedTime > nextTime)
        {
            // Example: damage 50 with 0.5 accumulated gives a shot of 25, so output tracks elapsed
            // time rather than the number of shots.
            HugeNumber foodPower = CurrentValues.Damage * accumulatedTime;
            accumulatedTime = 0;

            nextTime = Random.Range(0.2f, 0.6f);

            actor.LaunchFood(foodPower);
        }
    }

    protected override void Tick_CalculatePower(float deltaTime)
    {
        if (CurrentValues.Level.Equals(0))
        {
            CurrentValues.Damage.SetZero();
            dmgPercentage = 0;
        }
        else
        {
            HugeNumber effectorValue = EffectorsController.Get().GetValue(EEffectorMathsType.AllTimmiesPower);
            effectorValue *= EffectorsController.Get().GetValue(EEffectorMathsType.AutoLaunchPower);
            CurrentValues.Damage = baseDamage * CurrentValues.Level * TotalBoostMultiplier * effectorValue;
        }

        if (WMonoSingleton<TimmiesManager>.Get().DmgPerSecond.BiggerThan(0))
        {
            // This timmy's share of the total dps as a percentage; it is left unchanged while the
            // total dps is zero.
            dmgPercentage = (float)((CurrentValues.Damage * 100.0) / WMonoSingleton<TimmiesManager>.Get().DmgPerSecond).ToDouble();
        }
    }

    protected override void Tick_CalculateSpeed(float deltaTime)
    {
    }
}
