using UnityEngine;
using Xunit;

/// <summary>
/// The roots that need no scene, saved as SaveGameLocal saves them (JsonUtility JSON of their save
/// object) and loaded into fresh instances, with values beyond double's range.
/// </summary>
public class SaveRulesTests
{
    [Fact]
    public void FinancesComeBack()
    {
        var saved = new PlayerFinances();
        saved.AddMoney(new HugeNumber("1.5e400"));
        saved.PrestigeCoins = new HugeNumber("7.25e1000") / 3;
        saved.AddDiamonds(12);

        var loaded = new PlayerFinances();
        loaded.LoadFromJSONString(JsonUtility.ToJson(saved.GetSaveObject()));

        Assert.True(loaded.Money.Equals(saved.Money));
        Assert.True(loaded.PrestigeCoins.Equals(saved.PrestigeCoins));
        Assert.Equal(12, loaded.Diamonds);
    }

    [Fact]
    public void StatsComeBack()
    {
        var saved = new StatsContainer { DambosTapped = 3, DiscoveredTimmies = 2, PrestigesDone = 1, TapsDone = 40, ClownsKilled = 9, BossClownsKilled = 1, MaxLevelReached = 4, AdsWatched = 5 };
        saved.MaxMoneyReached = new HugeNumber("3e500");

        var loaded = new StatsContainer();
        loaded.LoadFromJSONString(JsonUtility.ToJson(saved.GetSaveObject()));

        Assert.Equal(JsonUtility.ToJson(saved.GetSaveObject()), JsonUtility.ToJson(loaded.GetSaveObject()));
        Assert.True(loaded.MaxMoneyReached.Equals(saved.MaxMoneyReached));
    }
}
