using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static GameProcess;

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

    /// <summary>
    /// Every root the game saves is read back by its load: a second start that only boots and quits
    /// saves the same records again, but for what the game itself moves on a load and in half a
    /// second of play (money, substage, world starts, timers).
    /// </summary>
    [Fact]
    public void EveryRootComesBackFromItsSave()
    {
        var data = NewData();
        Run(Boot + "key T; key T; key T; key K; key L; key L; key J; key J; click btn_Tab_Toys; wait 0.5; click btn_DiscoverToy; wait 1; " +
            "click btnOpenBox; wait 0.5; click btnExit; click btn_Tab_Audience; wait 0.5; click btnCollect; wait 0.5; click btnExit; wait 0.3; " +
            "click btnClickSelect; wait 0.2; click btn_PlaceSlot1; wait 0.3; quit", data);
        var first = Saves(data);
        Run("wait 8; click btn_BootWelcomeDone; wait 0.5; quit", data);
        var second = Saves(data);

        Assert.Equal(9, first.Count);
        Assert.DoesNotContain("n|n|n|n|n|n", first["save_AudienceManager"].ToString());
        foreach (var root in first) Assert.True(JToken.DeepEquals(root.Value, second[root.Key]), root.Key + " came back as " + second[root.Key]);
    }

    static JObject Saves(string data)
    {
        var saves = new JObject();
        foreach (var p in JObject.Parse(File.ReadAllText(Path.Combine(data, "playerprefs.json"))).Properties().Where(p => p.Name.StartsWith("save_")))
        {
            var root = JObject.Parse((string)p.Value);
            foreach (var moved in new[] { "Money", "MaxMoney", "SubStage", "Qtys", "AccTime", "tAds", "tDiams", "Time" })
                foreach (var t in root.Descendants().OfType<JProperty>().Where(t => t.Name == moved).ToList()) t.Remove();
            saves[p.Name] = root;
        }
        return saves;
    }
}
