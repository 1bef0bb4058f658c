/*
 * Lifetime player statistics, kept in a lazily created singleton and saved as one root object. The
 * constructor counts successful rewarded ads by listening to AdsManager, so AdsManager must be
 * reachable the first time Get is called. Timmy discovery reads DiscoveredTimmies and
 * MaxMoneyReached from here.
 */
using UnityEngine;


public class StatsContainer : ISaveableRoot
{

    #region Singleton

    private static StatsContainer instance;

    public static StatsContainer Get()
    {
        if (instance == null) instance = new StatsContainer();
        return instance;
    }

    #endregion

    public StatsContainer()
    {
        AdsManager.Get().OnAdWatched.AddListener((ok) =>
        {
            if (ok) AdsWatched++;
        });
    }

    /// <summary>
    /// Total ammount of games started
    /// </summary>
    public long GamesStarted;

    /// <summary>
    /// Timmies whose orderId is below this count are treated as discovered.
    /// </summary>
    public short DiscoveredTimmies;

    /// <summary>
    /// Ammount of times you tapped the dambo
    /// </summary>
    public long DambosTapped;

    public long PrestigesDone;
    public long TapsDone;

    public double ClownsKilled;
    public double BossClownsKilled;
    public double MaxLevelReached;
    /// <summary>
    /// Compared against each timmy's base cost to discover that timmy.
    /// </summary>
    public HugeNumber MaxMoneyReached = new HugeNumber();

    public long AdsWatched;



    public void LoadFromJSONString(string saveString)
    {
        var container = JsonUtility.FromJson<StatsContainerSaveObject>(saveString);
        DambosTapped = container.DambosTapped;
        // Saves without a MaxMoney string fall back to a fresh HugeNumber.
        if (container.MaxMoney == null)
            MaxMoneyReached = new HugeNumber();
        else
        MaxMoneyReached = new HugeNumber(container.MaxMoney);

        DiscoveredTimmies = container.DiscoT;

        PrestigesDone = container.PrestigesDone;
        TapsDone = container.TapsDone;
        ClownsKilled = container.ClownsKilled;
        BossClownsKilled = container.BossClownsKilled;
        MaxLevelReached = container.MaxLevelReached;

        AdsWatched = container.AdsWatched;
    }

    public object GetSaveObject()
    {
        return new StatsContainerSaveObject()
        {
            DambosTapped = DambosTapped,
            MaxMoney = MaxMoneyReached.ToSaveString(),
            DiscoT = DiscoveredTimmies,
            PrestigesDone = PrestigesDone,
            TapsDone = TapsDone,
            ClownsKilled = ClownsKilled,
            BossClownsKilled = BossClownsKilled,
            MaxLevelReached = MaxLevelReached,
            AdsWatched = AdsWatched
        };
    }
}
