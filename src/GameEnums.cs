// The game's enums and event names, with the members the scripts name.

public enum EEffectorMathsType
{
    AllTimmiesPower,
    TapPower,
    AutoLaunchPower,
    AutoTapMultiplier,
    CrititalTap_Chance,
    CrititalTap_Power,
    AllGold,
    AllClownsGold,
    DamboGoldPower,
    ClownSpawmSpeed,
    AudiencePower
}

public enum EEffectorUnlockType
{
    EnableAutoTap
}

/// <summary>How an effector's value joins the others of its type (starting from 1).</summary>
public enum EOperationType
{
    ADDITIVE,
    MULTIPLICATIVE
}

/// <summary>Read from the achievements data by name, ignoring case.</summary>
public enum EAchievementType
{
    Taps,
    ClownsKilled,
    BossClownsKilled,
    LevelReached,
    PrestigesDone,
    TotalPrestigeCoins,
    DambosClicked,
    PeopleAudienceGet
}

public enum EPopUp_Type
{
    Abstract,
    Prestige,
    AchievementsList,
    ShowStats,
    Options,
    HelpPopUp,
    ArtistDetails,
    WelcomeBack,
    ToyDiscovered,
    AudiencePersonDiscovered,
    DamboAdsOffer,
    LootHatReward
}

public enum ESignalBreadCrumb_Type
{
    PanelTimmies,
    PanelToys,
    PanelAudience,
    PanelPlayer,
    Audience_CollectButton,
    Achievements_OpenButton,
    Prestige_OpenButton
}

/// <summary>Kind of an AUnlockObject; the scripts name none yet.</summary>
public enum EUnlockType
{
}

public enum ELeftNotificationType
{
    GiftReceived
}

public enum EStoreAction
{
    GiveDiamonds
}

public enum ECommunityType
{
    Discord,
    Facebook,
    Reddit
}

/// <summary>Analytics event names (AnalyticsManager.LogEvent takes strings).</summary>
public static class EAnalyticsEvent
{
    public const string ACHIEVEMENT_COLLECTED = "ACHIEVEMENT_COLLECTED";
    public const string DAMBO_ADS_ACCEPTED = "DAMBO_ADS_ACCEPTED";
    public const string DAMBO_ADS_REJECTED = "DAMBO_ADS_REJECTED";
    public const string OPEN_POPUP_ACHIEVEMENTS = "OPEN_POPUP_ACHIEVEMENTS";
    public const string OPEN_POPUP_PRESTIGE = "OPEN_POPUP_PRESTIGE";
}

/// <summary>Analytics data keys.</summary>
public static class EAnalyticsParam
{
    public const string ADS_TYPE = "ADS_TYPE";
}
