/*
 * Drives the running game with command scripts to check play in GameScene. It covers taps and
 * coins, bosses and the super boss's loot hat, Timmies that launch by themselves, Dambo, debug
 * keys, save and load, offline earnings, ads during a pause, and music. Each test checks its
 * output with InOrder, whose returned text later checks search, and with Num, which reads a number
 * after a label. Tests that keep a NewData folder start the game again on it, sometimes after
 * editing playerprefs.json or moving time with AwayFor.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static GameProcess;

/// <summary>The play jobs of GameScene (issue 9), typed into the started example.</summary>
public class PlayTests
{
    [Fact]
    public void TapsFeedTheClownAndItsCoinsPay()
    {
        // The first three taps hit the first clown. The next seven taps and 2.5 s let it drop
        // coins; one coin is tapped and the rest are left to pay by themselves.
        var o = Run(Boot + "tap; tap; tap; wait 3; show; " + Times(7, "tap") + "wait 2.5; tap ClownCoin(Clone); wait 0.2; show; wait 8; show");
        Assert.True(Num(o, "txt_SubStageDamage: ") > 300, "three taps (100 each) with a critical one");
        // Reaching 2/4 means the first clown was killed.
        var killed = InOrder(o, "txt_SubStagesProgress: 2/4");
        Assert.True(Num(killed, "txt_Money: ") > 0, "a tapped coin paid");
        // The money effect after the kill marks the coins that paid without a tap.
        var later = InOrder(killed, "EffectMoneyText(Clone)/txtMoney: +");
        Assert.True(Num(later, "txt_Money: ") > Num(killed, "txt_Money: "), "the other coins paid by themselves");

        // Show Time doubles the tap Timmy once; with Auto Tap a quick tap still throws one treat.
        o = Run(Boot + "click btn_Tab_Store; wait 0.5; click UIBtn_BuyDiamonds(Clone); wait 3.5; click btn_Tab_Player; wait 0.5; " +
                "click btnBuy 3; click btnBuy 2; click btn_Tab_Timmies; wait 0.5; show; click btn_CloseTab; wait 0.5; tap; wait 2.5; show; tap; wait 2.5; show");
        // With Show Time, a single tap deals 200 instead of 100, so two taps with Auto Tap on give
        // 200 and then 400.
        InOrder(o, "SPT:</color> <color=#00ECFF>200<", "txt_SubStageDamage: 200 / ", "txt_SubStageDamage: 400 / ");
    }

    [Fact]
    public void BossComesFailsAndIsBeatenForTheNextStage()
    {
        // Ten taps and a 4 s wait kill one clown. Four kills bring the boss.
        var kill = Times(10, "tap") + "wait 4; ";
        // The 31 s wait lets the boss timer run out. The 35 taps then beat the boss on its second
        // try.
        var o = Run(Boot + kill + kill + kill + kill + "show; click btnLeaveBoss; wait 1; show; click btnGoBoss; wait 2; show; wait 31; show; " +
                    "click btn_Continue; click btnGoBoss; wait 2; " + Times(35, "tap") + "wait 4; show");
        // Beating the boss moves to stage 2 at substage 1/4.
        InOrder(o, "txtBossTimer: ", "[button] GameCanvas/UI_TopBar/StagesInfoContainer/btnLeaveBoss",
            "BOSS_TAP_LEAVE", "[button] GameCanvas/UI_TopBar/StagesInfoContainer/btnGoBoss", "txtDialogTutorial: ",
            "BOSS_TAP_GO", "txtBossTimer: ", "BOSS_FAILED", "btnGoBoss", "CLOWN_BOSS_KILLED", "txt_Stage: Stage: 2", "txt_SubStagesProgress: 1/4");
    }

    [Fact]
    public void SuperBossLeavesTheLootHatThatGivesDiamondsAndTheNextWorld()
    {
        // Five Keypad1 presses with 2 s between them beat the super boss. The 31 s wait leaves
        // time for the loot hat to appear.
        var o = Run(Boot + Times(4, "key J") + "show; " + Times(5, "key Keypad1; wait 2") + "wait 31; tap LootHat; wait 1; show; click btnAccept; wait 3; show");
        // The super boss must never be failed in this run.
        Assert.DoesNotContain("BOSS_FAILED", o);
        var hat = InOrder(o, "txt_Stage: Stage: 5", "PopUp_LootHatReward(Clone)/container/btnAccept", "LOOTHAT_REWARD_GOT");
        // The loot hat moves the game to stage 6 and gives 5 diamonds.
        InOrder(hat, "txt_Stage: Stage: 6", "txt_SubStagesProgress: 1/", "txt_Diamonds: 5", "txtDiamondsQty: 5");
    }

    [Fact]
    public void BoughtTimmiesLaunchByThemselves()
    {
        var o = Run(Boot + "key T; key T; click btn_Tab_Timmies; wait 0.5; click btn_Buy; wait 10; show");
        var s = InOrder(o, "TIMMY_UNLOCKED", "Timmy_Juggler/container/TextLevel: 1", "txt_SubStageDamage: ");
        // 60 a second for 10 s would be 600. The bound of 300 leaves room for the time the Timmy
        // takes to start.
        Assert.True(Num(s, "") > 300, "60 damage a second for 10 s, no taps");
        InOrder(s, "txt_DmgPerSecond: 60");
    }

    [Fact]
    public void DamboCrossesOnItsTimerAndPaysWhenTapped()
    {
        var o = Run(Boot + "wait 52; tap Dambo; wait 0.5; show; key D; wait 3; tap Dambo; tap Dambo 2");
        Assert.True(o.Contains("EffectMoneyText(Clone)/txtMoney") || o.Contains("PopUp_DamboAdsOffer"));
        // The pattern DAMBO_?TAP matches both DAMBOTAP and DAMBO_TAP events, so three taps must
        // give three events.
        Assert.Equal(3, Regex.Matches(o, "DAMBO_?TAP").Count);
    }

    [Fact]
    public void DebugKeysDoWhatTheCheatsSay()
    {
        var data = NewData();
        // Each debug key is pressed once, and Keypad1 twice, and the output checks the effect of
        // each.
        var o = Run(Boot + "key S; key T; key L; key K; key J; wait 0.2; key Keypad1; key Keypad1; wait 2; show; key P; key A; key X; wait 0.5; show; " +
                    "key D; wait 2; tap Dambo", data);
        InOrder(o, "Timmy_Juggler/container/TextLevel: 1", "Timmy_Strongman/container/TextLevel: 1", "txt_Stage: Stage: 2",
            "txt_SubStagesProgress: 2/4", "txt_Money: 10", "PopUp_Abstract(Clone)", "PopUp_AchievementsList(Clone)",
            "Hold 1 prestige coins", "txtProgress: 10 / 1", "PopUp_Prestige(Clone)", "DAMBO");
        // The debug keys also save the finances root.
        Assert.Contains("save_PlayerFinances", File.ReadAllText(Path.Combine(data, "playerprefs.json")));
        Assert.DoesNotContain("EXCEPTION", o);
    }

    [Fact]
    public void SaveAndLoadBringBackTheGame()
    {
        var data = NewData();
        // Ends with a 6 s wait so the game is saved before the run ends.
        Run(Boot + "key T; key T; key T; key K; key K; key J; key Keypad1; wait 6", data);
        var o = Run("wait 8; key A; wait 0.5; show", data);
        // 1.33K is the money saved by the first run.
        InOrder(o, "Timmy_Juggler/container/TextLevel: 2", "txt_Stage: Stage: 2", "txt_Money: 1.33K", "Feed 10 clowns", "txtProgress: ");
        // The dot does not match a newline, so this rejects a zero progress on the line right
        // after the achievement name: the achievement progress must survive the load.
        Assert.DoesNotMatch("Feed 10 clowns\n.*txtProgress: 0 ", o);

        // A save from before the last Timmy was added loads all the same.
        var prefs = Path.Combine(data, "playerprefs.json");
        // Removes the last {"L","P"} entry, escaped inside the saved JSON string, just before a
        // closing bracket, so the save holds one Timmy fewer.
        File.WriteAllText(prefs, Regex.Replace(File.ReadAllText(prefs), @",\{\\""L\\"":\\""\d+\\"",\\""P\\"":\d+\}\]", "]"));
        o = Run("wait 8; show", data);
        InOrder(o, "Timmy_Juggler/container/TextLevel: 2", "txt_Stage: Stage: 2");
        Assert.DoesNotContain("EXCEPTION", o);
    }

    [Fact]
    public void OfflineEarningsShowAndTheAdDoublesThem()
    {
        var data = NewData();
        // K gives the progress that earns money offline, and AwayFor then moves the save an hour
        // back.
        Run(Boot + "key K; wait 1", data);
        AwayFor(data, 3600);
        var o = Run("wait 8; click btn_BootWelcomeDone; wait 1; show; click btnAdsMultiplier; wait 6; show", data);
        // A time away of 01:00:0 matches the 3600 s passed to AwayFor.
        var back = InOrder(o, "PopUp_WelcomeBack(Clone)", "txt_StagesDone: ", "txt_MoneyDone: ", "txt_DamageDealt: ", "txt_TimeOut: 01:00:0");
        var ad = InOrder(back, "[Ads] showing", "txt_Money: ");
        // Num(o, ...) reads the first money value, taken before the ad. After the ad the money
        // must be more than 1.9 times that value.
        Assert.True(Num(ad, "") > 1.9 * Num(o, "txt_Money: "), "money doubled");

        // An ad that fails to show doubles nothing.
        AwayFor(data, 3600);
        o = Run("wait 8; click btn_BootWelcomeDone; wait 1; show; click btnAdsMultiplier; wait 6; show", data, "--no-ads");
        ad = InOrder(o, "PopUp_WelcomeBack(Clone)", "[Ads] no incentivized ad", "txt_Money: ");
        // Without the ad, the money may grow by less than half of the offline earnings.
        Assert.True(Num(ad, "") - Num(o, "txt_Money: ") < Num(o, "txt_MoneyDone: ") / 2, "money not doubled");
    }

    [Fact]
    public void AdWatchedDuringAPauseIsRewardedOnResume()
    {
        // The ad is paused 0.1 s after it starts showing and resumed a second later.
        var o = Run(Boot + "click btn_Tab_Player; wait 0.5; click btnViewAds; wait 0.1; pause; show; wait 1; resume; wait 1; show");
        // The reward comes only after PAUSE_BACK and gives an hour of ad time.
        InOrder(o, "[Ads] showing", "PAUSE_OUT", "txt_Money: ", "PAUSE_BACK", "AD_REWARDED", "txtRemainingTime: 00:59:5");
    }

    [Fact]
    public void MusicStartsLoopsAndTheLootHatPlaysTheEnd()
    {
        // Same route as the loot hat test: four J presses and five Keypad1 presses beat the super
        // boss.
        var o = Run(Boot + Times(4, "key J") + Times(5, "key Keypad1; wait 2") + "wait 1");
        InOrder(o, "AUDIO: play bg_music_start", "AUDIO: play bg_music_loop (loop)", "AUDIO: play bg_music_end");
    }
}
