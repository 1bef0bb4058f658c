using System.Collections.Generic;

// The saved records, each with the fields its root or part sets and reads. Numbers that may pass
// double's range or need exactness are kept as strings.

[System.Serializable]
public class FinancesSaveObject : SavableObject
{
    public string Money;
    public string PrestigeCoins;
    public string Diamonds;
}

[System.Serializable]
public class ClownStagesSaveObject : SavableObject
{
    public int Stage;
    public int SubStage;
    public int MaxStage;
}

[System.Serializable]
public class OneTimmySaveObject : SavableObject
{
    /// <summary>Level, as HugeNumber's save string.</summary>
    public string L;
    /// <summary>Times purchased.</summary>
    public int P;
}

[System.Serializable]
public class TimmiesManagerSaveObject : SavableObject
{
    public OneTimmySaveObject HostTap;
    /// <summary>In the order of the auto-launch actors (by orderId).</summary>
    public List<OneTimmySaveObject> Autos;
}

[System.Serializable]
public class AToySaveObject : SavableObject
{
    public string ID;
    public string L;
}

[System.Serializable]
public class ToysManagerSaveObject : SavableObject
{
    public List<AToySaveObject> Toys;
}

[System.Serializable]
public class AAudienceSaveObject : SavableObject
{
    public string ID;
    public string L;
}

[System.Serializable]
public class AudienceManagerSaveObject : SavableObject
{
    public int ReadyToCollect;
    public List<AAudienceSaveObject> Persons;
    public string AccTime;
    /// <summary>One StringID or "n" per slot, joined by '|'.</summary>
    public string SlotPersons;
}

[System.Serializable]
public class OneAchievementSaveObject : SavableObject
{
    /// <summary>Achievement ID.</summary>
    public string I;
    /// <summary>Current value, as HugeNumber's save string.</summary>
    public string V;
    /// <summary>Collections done.</summary>
    public short D;
}

[System.Serializable]
public class AchievementsManagerSaveObject : SavableObject
{
    public List<OneAchievementSaveObject> Achievements;
}

[System.Serializable]
public class ASuperBoostSaveObject : SavableObject
{
    public string ID;
    /// <summary>Remaining seconds.</summary>
    public string Time;
}

[System.Serializable]
public class SuperBoostsManagerSaveObject : SavableObject
{
    public string tAds;
    public string tDiams;
    public ASuperBoostSaveObject[] allBoosts;
}

[System.Serializable]
public class StatsContainerSaveObject : SavableObject
{
    public long DambosTapped;
    public string MaxMoney;
    public short DiscoT;
    public long PrestigesDone;
    public long TapsDone;
    public double ClownsKilled;
    public double BossClownsKilled;
    public double MaxLevelReached;
    public long AdsWatched;
}
