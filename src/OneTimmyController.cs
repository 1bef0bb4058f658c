/*
 * Holds the economy of one timmy: level, purchase cost for the selected buy quantity, boost
 * multiplier and discovery. Initialize and every Tick recompute boost progress and costs, then
 * speed and power through the subclass hooks. Tick also runs the subclass logic and lets the actor
 * update its visibility. Costs grow geometrically with level using the subclass's incremental
 * base, and bulk costs sum that series. Buy spends the cost from the latest cost pass, so it
 * relies on Tick_CalculateCosts having run for the current level and buy mode. Level and unlock
 * count are saved, and the boost multiplier is rebuilt from the level.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base logic shared by every timmy: costs, purchases, boosts and saving
/// </summary>
public abstract class OneTimmyController : ScriptableObject, ISaveableNonRoot, IPrestigeResteable
{
    public delegate void OnBoostDone_Delegate(double newBoostAdded);

    /// <summary>
    /// Starts as an empty handler so Buy can invoke it without a null check; it receives the
    /// product of the boosts crossed by one purchase.
    /// </summary>
    public OnBoostDone_Delegate OnBoostDone = (newBoostAdded) => { };

    public OneTimmySettings MySettings;
    public OneTimmyValues CurrentValues;

    /// <summary>
    /// Incremented only by a purchase made at level zero or below, so it counts unlocks rather than
    /// individual buys.
    /// </summary>
    private int timesPurchased;
    public int TimesPurchased { get { return timesPurchased; } }

    protected OneTimmyActor actor;

    /// <summary>
    /// Product of every money boost whose level the current level has reached; rebuilt in Buy and
    /// on load.
    /// </summary>
    public double TotalBoostMultiplier;

    private bool launchEnabled;
    public bool LaunchEnabled { get { return launchEnabled; } set { launchEnabled = value; } }

    protected HugeNumber buyQty;
    public HugeNumber BuyQty { get { return buyQty; } }

    public bool IsPurchased { get { return CurrentValues.Level.BiggerThan(0); } }

    protected HugeNumber baseCost;
    public HugeNumber BaseCost { get { return baseCost; } }

    protected HugeNumber baseDamage;
    public HugeNumber BaseDamage { get { return baseDamage; } }

    private bool isDiscovered;
    public bool IsDiscovered { get { return isDiscovered; } }

    protected abstract double GetIncrementalBase();
    protected abstract void Tick_CalculatePower(float deltaTime);
    protected abstract void Tick_CalculateSpeed(float deltaTime);

    public virtual void Initialize(OneTimmyActor parentActor, OneTimmySettings initialSettings)
    {
        MySettings = initialSettings;
        baseCost = new HugeNumber(MySettings.PurchaseCost);
        baseDamage = new HugeNumber(MySettings.Damage);
        actor = parentActor;

        buyQty = 1;
        launchEnabled = true;
        TotalBoostMultiplier = 1;
        // The first timmy in order is discovered from the start; the others are discovered in
        // Tick_CalculateCosts.
        isDiscovered = MySettings.orderId == 0;

        // Boost progress comes first because the NextBoost cost mode reads NextLevelBoost; the 0.1
        // step fills in values before the first real Tick.
        CalculateBoostFillRatio();
        Tick_CalculateCosts(0.1f);
        Tick_CalculateSpeed(0.1f);
        Tick_CalculatePower(0.1f);
    }

    public void Tick(float deltaTime)
    {
        Tick_CalculateCosts(deltaTime);
        Tick_CalculateSpeed(deltaTime);
        Tick_CalculatePower(deltaTime);
        // Logic runs after speed and power so a launch uses this tick's values; the actor then
        // shows or hides its container.
        Tick_DoLogic(deltaTime);
        CalculateBoostFillRatio();

        actor.Tick(deltaTime);
    }

    protected virtual void Tick_DoLogic(float deltaTime)
    {
    }

    protected HugeNumber GetCostForOne(HugeNumber Level)
    {
        // Example: base cost 10, incremental base 1.07 and level 2 give 10 × 1.1449 = 11.449.
        return baseCost * HugeNumber.Pow(GetIncrementalBase(), Level.ToDouble());
    }

    protected void Tick_CalculateCosts(float deltaTime)
    {
        switch (BuyQuantity.CurrentQty)
        {
            case BuyQuantity.EQty.BuyOne:
                buyQty = 1;
                CurrentValues.PurchaseCost = GetCostForOne(CurrentValues.Level);
                break;
            case BuyQuantity.EQty.BuyTen:
                buyQty = 10;
                CurrentValues.PurchaseCost = GetBulkCost(CurrentValues.Level, 10);
                break;
            case BuyQuantity.EQty.BuyHundred:
                buyQty = 100;
                CurrentValues.PurchaseCost = GetBulkCost(CurrentValues.Level, 100);
                break;
            case BuyQuantity.EQty.NextBoost:
                HugeNumber nextBoostLevel = CurrentValues.NextLevelBoost;
                // Buys just enough to reach the next boost level, and at least one level; past the
                // last boost NextLevelBoost stays at the final level, so this falls back to 1.
                buyQty = nextBoostLevel - CurrentValues.Level;
                if (buyQty.LessThan(1))
                    buyQty = 1;
                CurrentValues.PurchaseCost = GetBulkCost(CurrentValues.Level, buyQty);
                break;
            case BuyQuantity.EQty.BuyMax:
                CurrentValues.PurchaseCost = HugeNumber.Zero();
                // Fills in both the quantity and its total cost in one call.
                GetMaxPurchasable(ref buyQty, ref CurrentValues.PurchaseCost);
                if (buyQty.LessThan(1))
                    buyQty = 1;
                break;
        }

        // Discovery only moves from false to true here, and only once the game instance exists;
        // any one of the four conditions below is enough.
        if (!isDiscovered && GameInstance.IsInitialized())
        {
            bool reachedCost = StatsContainer.Get().MaxMoneyReached.BiggerOrEqualsThan(baseCost);
            bool discoveredBefore = MySettings.orderId < StatsContainer.Get().DiscoveredTimmies;
            bool isNextToPurchase = WMonoSingleton<TimmiesManager>.Get().QtyPurchasedTimmies == MySettings.orderId;
            bool wasPurchased = timesPurchased > 0;

            isDiscovered = reachedCost || discoveredBefore || isNextToPurchase || wasPurchased;
        }
    }

    protected void GetMaxPurchasable(ref HugeNumber maxPurchasable, ref HugeNumber costMax)
    {
        maxPurchasable = 0;

        // At level zero the quantity is one whatever the money, so an unowned timmy shows a single
        // unlock.
        if (CurrentValues.Level.IsZero())
        {
            maxPurchasable = 1;
        }
        else
        {
            HugeNumber money = new HugeNumber(PlayerFinances.Get().Money);
            HugeNumber costForOne = GetCostForOne(CurrentValues.Level);
            double incrementalBase = GetIncrementalBase();
            maxPurchasable = HugeNumber.MaxPurchasableFormula(costForOne, money, incrementalBase).ToDouble();
        }

        // Floored to whole levels and never below one, even when the money covers none.
        maxPurchasable.Floor();
        if (maxPurchasable.LessOrEqualsThan(0))
            maxPurchasable = 1;

        costMax = GetBulkCost(CurrentValues.Level, maxPurchasable);
    }

    private HugeNumber GetBulkCost(HugeNumber fromLevel, HugeNumber bulkQty)
    {
        HugeNumber costForOne = GetCostForOne(fromLevel);
        if (bulkQty.Equals((HugeNumber)1))
            return costForOne;

        double incrementalBase = GetIncrementalBase();
        // Sum of the geometric series of per-level costs, cost × (r^n − 1) / (r − 1): cost 10, r 2
        // and n 3 give 10 × 7 = 70 = 10 + 20 + 40.
        HugeNumber numerator = HugeNumber.Pow(incrementalBase, bulkQty.ToDouble()) - 1;
        HugeNumber denominator = incrementalBase - 1;
        HugeNumber factor = numerator / denominator;
        return costForOne * factor;
    }

    protected void CalculateBoostFillRatio()
    {
        TimmyBoostSettings boostSettings = GameInstance.Get().BoostSettings;
        CurrentValues.BoostRatio = 0;

        int index = 0;
        double previousBoostLevel = 0;
        // Expects MoneyBoosts sorted by level with at least one entry, since index 0 is read
        // unconditionally.
        CurrentValues.NextLevelBoost = boostSettings.MoneyBoosts[0].Level;

        // Walks past every boost already reached, remembering the last level reached and the next
        // level above it.
        while (index < boostSettings.MoneyBoosts.Count && CurrentValues.Level.BiggerOrEqualsThan(boostSettings.MoneyBoosts[index].Level))
        {
            index++;
            previousBoostLevel = boostSettings.MoneyBoosts[index - 1].Level;
            if (index < boostSettings.MoneyBoosts.Count)
                CurrentValues.NextLevelBoost = boostSettings.MoneyBoosts[index].Level;
        }

        // Progress between boost levels; e.g. previous 25, next 50, level 30 gives 0.2. Past the
        // last boost the next level stays at the final one and the bar is full.
        CurrentValues.BoostRatio = index < boostSettings.MoneyBoosts.Count ? (float)((CurrentValues.Level - previousBoostLevel) / (CurrentValues.NextLevelBoost - previousBoostLevel)).ToDouble() : 1;
    }

    public void Buy()
    {
        TimmyBoostSettings boostSettings = GameInstance.Get().BoostSettings;

        //boosts already reached before this purchase
        TotalBoostMultiplier = 1;
        int index = 0;
        while (index < boostSettings.MoneyBoosts.Count && CurrentValues.Level.BiggerOrEqualsThan(boostSettings.MoneyBoosts[index].Level))
        {
            TotalBoostMultiplier *= boostSettings.MoneyBoosts[index].Boost;
            index++;
        }

        bool isFirstPurchase = CurrentValues.Level.LessOrEqualsThan(0);
        // The level jumps by the quantity from the latest cost pass, so every boost a bulk buy
        // skips over is collected below.
        CurrentValues.Level += buyQty;

        //boosts reached with this purchase
        double newBoost = 1;
        while (index < boostSettings.MoneyBoosts.Count && CurrentValues.Level.BiggerOrEqualsThan(boostSettings.MoneyBoosts[index].Level))
        {
            newBoost *= boostSettings.MoneyBoosts[index].Boost;
            index++;
        }

        // Example: boosts of ×2 at 25 and ×2 at 50; buying from 20 to 60 gives newBoost 4 and one
        // OnBoostDone call with 4.
        if (newBoost > 1)
        {
            TotalBoostMultiplier *= newBoost;
            CalculateBoostFillRatio();
            WMonoSingleton<CircusSoundManager>.Get().PlaySFX_CashIn();
            OnBoostDone.Invoke(newBoost);
        }

        // Pays PurchaseCost as priced by the last Tick_CalculateCosts for the quantity just added.
        PlayerFinances.Get().SpendMoney(CurrentValues.PurchaseCost);

        if (isFirstPurchase)
        {
            WMonoSingleton<CircusSoundManager>.Get().PlaySFX_CashIn();

            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict["timmyID"] = MySettings.IDName;
            AnalyticsManager.Get().LogEvent("TIMMY_UNLOCKED", dict);

            timesPurchased++;
            GameEvents.TimmyUnlocked.Invoke(this);

            if (MySettings.IDName == "CannonMan")
                WMonoSingleton<TutorialsManager>.Get().ShowTutorial("tutCannon", false);
        }
    }

    public object GetSaveObject()
    {
        return new OneTimmySaveObject()
        {
            L = CurrentValues.Level.ToSaveString(),
            P = timesPurchased
        };
    }

    public void LoadFromSavableObject(SavableObject savedObject)
    {
        var loadedObject = (object)savedObject as OneTimmySaveObject;
        CurrentValues.Level = new HugeNumber(loadedObject.L);
        timesPurchased = loadedObject.P;

        // The boosts already reached are not saved; they follow from the level, as Buy counts them.
        TotalBoostMultiplier = 1;
        foreach (var boost in GameInstance.Get().BoostSettings.MoneyBoosts)
            if (CurrentValues.Level.BiggerOrEqualsThan(boost.Level)) TotalBoostMultiplier *= boost.Boost;
    }

    public virtual void ResetForPrestige()
    {
        CurrentValues.Level = 0;
    }
}
