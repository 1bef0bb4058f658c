/*
 * Defines upgradeable toy assets and the manager that runs them. Each AToy turns its Level into an
 * effector value and prices bulk purchases of further levels as a geometric series, spending
 * prestige coins. ToysManager loads every enabled AToy from Resources, clones and initializes each
 * one, and indexes the clones by StringID. It charges a growing price to discover a random toy
 * still below level 1, counts toys above level 0, and saves and restores each toy's level by ID.
 * Initialize must run before LoadFromJSONString, Tick or discovery, because it builds the lists
 * and the dictionary those calls read.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using SRF;

[CreateAssetMenu(fileName = "AToy New", menuName = "Obremex/AToy", order = 1)]
public class AToy : ScriptableObject, ISaveableNonRoot
{
    public bool UseThis;
    public string StringID;
    public Sprite Image;
    public string Name;
    public string Description, LongDescription;
    public double Level;
    /// <summary>
    /// Price of the next single level, set in CalculateCurrentCost to BaseCost *
    /// CostIncrement^Level.
    /// </summary>
    public HugeNumber CostForOneNow = new HugeNumber();
    public OneEffectorTypeConfig_Maths EffectorConfig;
    private EffectorMaths effector;
    public EffectorMaths Effector => effector;
    public double BaseCost;
    public double CostIncrement;
    public HugeNumber CalculatedCost;
    /// <summary>
    /// buyQty and the three last* fields that follow are the cache keys that CalculateCurrentCost
    /// compares. lastLevel starts at -1, so the first call recalculates unless Level is also -1.
    /// </summary>
    private HugeNumber buyQty = new HugeNumber(0);
    private HugeNumber lastClapsQty = HugeNumber.Zero();
    public double BaseEffect;
    public double Increment;
    private ToyBuyQty_Btn.EToysBuyQty lastQtyCalculationType;
    private double lastLevel = -1;

    public HugeNumber BuyQty => buyQty;
    private bool canUpgrade = false;
    public bool CanUpgrade => canUpgrade;
    private HugeNumber buyIncrementValue;
    public HugeNumber BuyIncrementValue => buyIncrementValue;

    public void Init()
    {
        // The effector starts from the same formula that Tick applies, and Tick then overrides it
        // when Level is 0.
        effector = new EffectorMaths(EffectorConfig,"toy_"+Name, BaseEffect + Increment * Level);
        lastQtyCalculationType = ToyBuyQty_Btn.EToysBuyQty.ONE;
        lastClapsQty = HugeNumber.Zero();
        Tick();
    }

    public void Tick()
    {
        // Example: with BaseEffect 2 and Increment 0.5, Level 4 gives 4. Level 0 first sets 2, and
        // the check below then replaces it with 1.
        effector.SetValue(BaseEffect + Increment * Level);

        if (Level == 0)
            effector.SetValue(1);
    }

    public void Discover()
    {
        // Adds exactly one level; ToysManager uses this to take a toy from level 0 to level 1.
        Level++;
        CalculateCurrentCost();
    }

    public void LevelUp()
    {
        // Recalculates before paying so that CalculatedCost and buyQty match the current coins and
        // buy mode. The subtraction below is unconditional; CanUpgrade is the flag that says
        // whether the coins cover it.
        CalculateCurrentCost();
        PlayerFinances.Get().PrestigeCoins -= CalculatedCost;
        Level += buyQty.ToDouble();
        Level = Math.Floor(Level);
        CalculateCurrentCost();
        Tick();
    }

    public void CalculateCurrentCost()
    {
        // Cache check that skips recalculation when neither coins, mode nor level have changed
        // since the last calculation.
        if(lastClapsQty.Equals(PlayerFinances.Get().PrestigeCoins) && lastQtyCalculationType == ToyBuyQty_Btn.CurrentQty && lastLevel == Level)
            return;

        // Example: BaseCost 10, CostIncrement 1.15 and Level 2 give 10 * 1.3225 = 13.225 before
        // any flooring.
        CostForOneNow = BaseCost * System.Math.Pow(CostIncrement, Level);

        // ONE mode, and any mode not handled below, buys a single level.
        buyQty = 1;
        switch (ToyBuyQty_Btn.CurrentQty)
        {
            // Percent modes size the purchase from 5%, 25% or 100% of the current prestige coins.
            case ToyBuyQty_Btn.EToysBuyQty.PERCENT5:
                    var claps = PlayerFinances.Get().PrestigeCoins*0.05;
                    GetQtyForClaps(claps);
                break;

            case ToyBuyQty_Btn.EToysBuyQty.PERCENT25:
                    var claps2 = PlayerFinances.Get().PrestigeCoins * 0.25;
                     GetQtyForClaps(claps2);
                break;

            case ToyBuyQty_Btn.EToysBuyQty.PERCENT100:
                var claps1 = PlayerFinances.Get().PrestigeCoins;
                GetQtyForClaps(claps1);
                break;

            case ToyBuyQty_Btn.EToysBuyQty.ONE:
                break;

        }


        // Floor, then raise to at least 1. A level can always be priced even when the coins do not
        // cover one; canUpgrade then comes out false.
        buyQty.Floor();
        if (buyQty.LessThan(1))
        {
            buyQty.SetOne();
        }

        // The bulk cost is floored and held at 1 or more, so a tiny CostForOneNow never prices at
        // 0.
        GetBulkCost();
        CalculatedCost.Floor();
        CalculatedCost.ClampFloor(1);

        canUpgrade = PlayerFinances.Get().PrestigeCoins.BiggerOrEqualsThan(CalculatedCost);

        // Preview of the effect gain, since each level adds Increment to the value set in Tick.
        buyIncrementValue = buyQty * Increment;

        // Stores the inputs of this calculation so the next call can skip work while they stay the
        // same.
        lastClapsQty = new HugeNumber(PlayerFinances.Get().PrestigeCoins);
        lastQtyCalculationType = ToyBuyQty_Btn.CurrentQty;
        lastLevel = Level;
    }

    private void GetQtyForClaps(HugeNumber clapsToSpend)
    {
        buyQty = HugeNumber.MaxPurchasableFormula(CostForOneNow, clapsToSpend, CostIncrement).ToDouble();
    }

    /// <summary>
    /// Sums buyQty levels that start at CostForOneNow with ratio r = CostIncrement, as
    /// CostForOneNow * (r^n - 1) / (r - 1). Example: 10 with r 2 and n 3 gives 10 * 7 / 1 = 70,
    /// which is 10 + 20 + 40. A quantity of 1 copies the single price directly.
    /// </summary>
    private void GetBulkCost()
    {
        if (buyQty.Equals(1))
        {
            CalculatedCost.CopyFrom(CostForOneNow);
            return;
        }

        var higherTermPow = HugeNumber.Pow(CostIncrement, buyQty.ToDouble()) - 1;
        var denominator = CostIncrement - 1f;
        var lowerTermPow = higherTermPow / denominator;
        var finalResult = CostForOneNow * lowerTermPow;
        CalculatedCost.CopyFrom(finalResult);
    }

    /// <summary>
    /// Only the ID and the level, as a string, are saved; costs are recomputed after loading.
    /// </summary>
    public object GetSaveObject()
    {
        return new AToySaveObject()
        {
            ID = StringID,
            L = Level.ToString()
        };
    }

    public void LoadFromSavableObject(SavableObject savedObject)
    {
        AToySaveObject saveObject = savedObject as AToySaveObject;

        // Restores Level and reprices it. The effector value is not refreshed here; the next Tick
        // does that.
        Level = double.Parse(saveObject.L);
        

        CalculateCurrentCost();
    }

    public AToy GetClone()
    {
        // Instantiate gives a runtime copy, so level changes do not touch the asset loaded from
        // Resources.
        return Instantiate(this);
    }
}



public class ToysManager : MonoBehaviour, ISaveableRoot
{
    List<AToy> allToys;
    /// <summary>
    /// Returns a new list on each access, so callers cannot change the manager's own list.
    /// </summary>
    public List<AToy> AllToys => new List<AToy>(allToys);

    HugeNumber costToDiscover;
    public HugeNumber CostToDiscover => costToDiscover;

    /// <summary>
    /// Built with ToDictionary, which throws on two enabled toys that share a StringID.
    /// </summary>
    Dictionary<string, AToy> AllToysById;

    int qtyDiscoveredToys = 0; 
    public int QtyDiscoveredToys => qtyDiscoveredToys;

    public void Initialize(EffectorsController effectorsController)
    {
        // An empty path loads every AToy under any Resources folder.
        List<AToy> rawToys = Resources.LoadAll<AToy>("").ToList();

        allToys = new List<AToy>();
        foreach (var rawToy in rawToys)
        {
            if (!rawToy.UseThis)
                continue;

            var newToy = rawToy.GetClone();
            newToy.Init();
            allToys.Add(newToy);
        }

        AllToysById = allToys.ToDictionary(x => x.StringID, x => x);
        // Every raw asset is unloaded after cloning, including skipped ones; only the clones are
        // kept.
        for (int i = rawToys.Count - 1; i >= 0; i--)
        {
            Resources.UnloadAsset(rawToys[i]);
        }
        
    }
    
    /// <summary>
    /// No discovered toys costs 1; otherwise the cost is ceil(12.3^n) + 1. Example: n = 1 gives
    /// 12.3, then 13, then 14; n = 2 gives 151.29, then 152, then 153.
    /// </summary>
    void GetCostToDiscover()
    {
        if (qtyDiscoveredToys == 0)
        {
            costToDiscover = 1;
            return;
        }

        costToDiscover = HugeNumber.Pow(12.3, qtyDiscoveredToys);
        costToDiscover.Ceiling();
        costToDiscover += 1;
    }

    public bool CanDiscover()
    {
        // Nothing is left to discover once every toy is.
        if (qtyDiscoveredToys >= allToys.Count)
            return false;

        // costToDiscover is set only through CheckDiscoveredToys, which runs after a discovery or
        // a load.
        if (PlayerFinances.Get().PrestigeCoins.LessThan(costToDiscover))
            return false;
        
        return true;
    }

    public void DiscoverNextToy()
    {
        if (!CanDiscover())
            return;

        PlayerFinances.Get().PrestigeCoins -= costToDiscover;

        // Chooses among toys still below level 1.
        AToy toyToDiscover = allToys.Where(t => t.Level < 1).ToList().Random();

        toyToDiscover.Discover();
        GameEvents.OnToyDiscovered.Invoke(toyToDiscover);
        // Recounts and reprices so the next discovery costs more.
        CheckDiscoveredToys();
    }

    private void CheckDiscoveredToys()
    {
        // Counts from scratch instead of incrementing, which also keeps the count right after
        // loading.
        qtyDiscoveredToys = 0;
        foreach (var toy in allToys)
        {
            if (toy.Level > 0)
                qtyDiscoveredToys++;
        }
        GetCostToDiscover();
    }

    public void Tick()
    {
        foreach (var toy in AllToys)
        {
            toy.Tick();
        }
    }

    public object GetSaveObject()
    {
        List<AToySaveObject> saveObjects = new List<AToySaveObject>();
        foreach (var toy in allToys)
        {
            saveObjects.Add(toy.GetSaveObject() as AToySaveObject);
        }

        return new ToysManagerSaveObject()
        {
            Toys = saveObjects
        };
    }

    public void LoadFromJSONString(string saveString)
    {
        var savedObject = JsonUtility.FromJson<ToysManagerSaveObject>(saveString);

        foreach (var obj in savedObject.Toys)
        {
            // Saved IDs with no matching toy are skipped, and toys missing from the save keep
            // their current level.
            if(AllToysById.ContainsKey(obj.ID)) AllToysById[obj.ID].LoadFromSavableObject(obj);
        }

        CheckDiscoveredToys();
    }
}
