/*
 * Drives the running game with scripted command strings passed to Run, then checks the player and
 * store panels, the Dambo ad offer, achievements, left notifications and the tutorial. A script is
 * built from Boot, Times and commands such as click, key, tap, wait and show. InOrder takes labels
 * in the order they must appear, and its returned text is what later checks search.
 * PanelsTests.Shows cuts the output at each show so a check can look at one snapshot. Tests that
 * keep a NewData folder start the game again on it to check what was saved, and the --no-ads
 * argument makes the ad fail.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static GameProcess;

/// <summary>The player and store panels, the pop-ups, left notifications and tutorials (issue 10).</summary>
public class PanelsPopUpsTests
{
    [Fact]
    public void AchievementCollectGivesDiamondsThatFlyToTheCounter()
    {
        // The shows at 0.2 s and 2.5 s after the collect catch the diamonds while they are still
        // flying and after they have landed.
        var o = Run(Boot + "key L; wait 2; click btn_Tab_Player; wait 0.5; show; click btn_OpenAchievements; wait 0.5; show; click btnCollect 6; " +
                    "wait 0.2; show; wait 2.3; show");
        // Right after the collect, txt_Diamonds already reads 5 while txtDiamondsQty still reads
        // 0; only the later show has txtDiamondsQty at 5.
        InOrder(o, "crumb_Achievements_OpenButton/goSignal: !", "OPEN_POPUP_ACHIEVEMENTS", "txtDescription: Tap 50 times", "txtProgress: 0 / 50",
            "txtDescription: Hold 1 prestige coins", "txtProgress: 10 / 1", "ACHIEVEMENT_COLLECTED", "txt_Diamonds: 5", "txtDiamondsQty: 0",
            "txt_Diamonds: 5", "txtDiamondsQty: 5");

        // Stages 5, 15, 50 and 150 pay 5 + 10 + 20 + 40; then the row is completed and the breadcrumb goes out.
        var s = PanelsTests.Shows(Run(Boot + Times(149, "key J") + "wait 2; click btn_Tab_Player; wait 0.5; click btn_OpenAchievements; wait 0.5; show; " +
                                      Times(4, "click btnCollect 4; wait 1.6") + "show"));
        // The trailing newline keeps "Reach stage 5" from matching a longer stage such as 50 or
        // 150.
        InOrder(s[0], "txtDescription: Reach stage 5\n", "crumb_Achievements_OpenButton/goSignal: !");
        // 5 + 10 + 20 + 40 = 75, which is the sum of the four collects.
        InOrder(s[1], "txt_Diamonds: 75", "goCompleted: COMPLETED");
        // s[1] runs from the end of the first show to the end of the last one, so the breadcrumb
        // must be gone after all four collects.
        Assert.DoesNotContain("crumb_Achievements", s[1]);
    }

    [Fact]
    public void PlayerPanelSuperBoostsMarketingAndPopUps()
    {
        // The folder is kept so that playerprefs.json can be read and edited, and so the game can
        // be started again on the same save.
        var data = NewData();
        // The first store pack pays for the two boosts bought with btnBuy 1 and 2. The three ad
        // views each get their own show, which gives shows[2] to shows[4].
        var o = Run(Boot + "click btn_Tab_Store; wait 0.5; click UIBtn_BuyDiamonds(Clone); wait 3.5; click btn_Tab_Player; wait 0.5; " +
                    "click btnBuy 1; click btnBuy 2; wait 2; show; " + Times(3, "key Keypad1; wait 1") + "wait 20; show; " +
                    Times(3, "click btnViewAds; wait 7; show") + "click btn_OpenStats; wait 0.5; show; " +
                    "click btn_OpenOptions; wait 0.5; show; click btn_ToggleMusic; click btn_ToggleSound; click btn_Close; wait 0.5; click btn_Close; " +
                    "click btn_OpenPrestige; wait 0.5; click btn_Help_prestige; wait 0.5; show", data);
        var shows = PanelsTests.Shows(o);
        // shows[0] is the output up to the first show, before any ad has been watched.
        Assert.DoesNotContain("goIconDone", shows[0]);
        // shows[4] is the snapshot after the third ad, where all three ad steps are marked done.
        Assert.Equal(3, Regex.Matches(shows[4], "goIconDone: DONE").Count);
        // This is the money after three Keypad1 presses with Star Power active, about 41.33 × 2 =
        // 82.67.
        double starPowerGold = Num(shows[1], "txt_Money: ");
        Assert.InRange(starPowerGold, 80, 85); // Star Power: three clowns' gold (41.33) doubled
        // A duration starting with 00:09:5 means Star Power has just begun a run of about ten
        // minutes, and 00:04:5 means the same for a five-minute Auto Tap. Each ad step adds an
        // hour to the remaining ad time: 00:59, 01:59, 02:59.
        var s = InOrder(o, "btnBuy (disabled)", "txtName: Star Power", "txtDescription: All clowns pay twice the gold", "txtCurrentDuration: 00:09:5",
            "txtName: Auto Tap", "txtCurrentDuration: 00:04:5", "txtDiamonds: 30",
            "ADSPOWER_CLICKED {\"STEPS\":0", "[Ads] showing", "txtRemainingTime: 00:59:5", "ADSPOWER_CLICKED {\"STEPS\":1",
            "txtRemainingTime: 01:59:", "ADSPOWER_CLICKED {\"STEPS\":2");
        // This continues after the third ad step and covers the stats, options, prestige and help
        // pop-ups in the order they were opened.
        InOrder(s, "txtDiamonds: 40", "txtRemainingTime: 02:59:", "txtStat_Label: Max Stage: ", "txtStat_Value: 1",
            "PopUp_Options(Clone)/container/btn_ToggleMusic", "btn_ToggleSound", "PopUp_Prestige(Clone)", "PopUp_HelpPopUp(Clone)",
            "help_prestige: Prestige restarts");
        // The help pop-up opened from prestige shows only the prestige help.
        Assert.DoesNotContain("help_toys", s);
        // The two toggles in the options pop-up are written to the save file.
        var prefs = File.ReadAllText(Path.Combine(data, "playerprefs.json"));
        Assert.Contains("\"musicVolume\": 0.0", prefs);
        Assert.Contains("\"sfxOn\": 0", prefs);

        // Ad time and Star Power both end 20 s into the next start: a clown then pays its plain gold again.
        File.WriteAllText(Path.Combine(data, "playerprefs.json"),
            Regex.Replace(prefs, @"(tAds\\"":\\"")[^\\]+|(sb_adspower\\"",\\""Time\\"":\\"")[^\\]+", "${1}${2}20"));
        // No Boot here: the game restarts on the edited save. After 8 + 30 s both timers, set to
        // 20 s, have run out before the single Keypad1.
        o = Run("wait 8; click btn_BootWelcomeDone; wait 30; show; key Keypad1; wait 20; show", data);
        var after = PanelsTests.Shows(o);
        // One clown at plain gold is 41.33 / 3 ≈ 13.78, which equals 82.67 / 6. The check allows
        // ±1 around that.
        Assert.InRange(Num(after[1], "txt_Money: ") - Num(after[0], "txt_Money: "), starPowerGold / 6 - 1, starPowerGold / 6 + 1);

        // An ad that fails to show gives no ad time.
        o = Run(Boot + "click btn_Tab_Player; wait 0.5; click btnViewAds; wait 7; show", extraArgs: "--no-ads");
        // When the ad fails, the remaining ad time stays at zero.
        InOrder(o, "[Ads] no incentivized ad", "txtRemainingTime: 00:00:00");
    }

    [Fact]
    public void StoreDiamondPackGoesThroughThePurchase()
    {
        // The 2 picks the second pack, the 300 diamonds one. The shows at 1 s and 3.5 s come
        // before and after the purchase completes.
        var o = Run(Boot + "click btn_Tab_Store; wait 0.5; show; click UIBtn_BuyDiamonds(Clone) 2; wait 1; show; wait 2.5; show");
        // The counter must read 0 after the price list and only read 300 after that.
        var s = InOrder(o, "OPEN_TAB_STORE", "txtItemDescription: 50 diamonds", "txtPrice: $0.99", "txtItemDescription: 300 diamonds",
            "txtPrice: $4.99", "txtItemDescription: 1000 diamonds", "txt_Diamonds: 0");
        InOrder(s, "txt_Diamonds: 300");
    }

    [Fact]
    public void DamboAdOfferRejectedThenAcceptedAndFinished()
    {
        // The three taps on Dambo raise the offer. After the reject, one more tap checks that
        // Dambo can still be tapped before the offer is accepted and finished.
        var o = Run(Boot + "key D; wait 2; tap Dambo; wait 1; tap Dambo 2; wait 1; tap Dambo 3; wait 1; show; click goBtn_RejectOffer; wait 0.5; " +
                    "show; tap Dambo; wait 1; show; click goBtn_AcceptOffer; wait 7; show; click goBtn_FinishOffer; wait 1; show");
        var s = InOrder(o, "DAMBOTAP_ADMONEY", "goOfferMoney/txtRewardValue_Money: ", "goBtn_RejectOffer", "DAMBO_ADS_REJECTED");
        // No offer pop-up may appear before the first DAMBOTAP_ADMONEY event.
        Assert.DoesNotContain("PopUp_DamboAdsOffer", s.Substring(0, s.IndexOf("DAMBOTAP_ADMONEY")));
        s = InOrder(s, "DAMBOTAP_ADMONEY", "txt_Money: ");
        // With an empty prefix, Num reads the money value that follows the matched "txt_Money: "
        // label.
        double before = Num(s, ""), reward = Num(s, "txtRewardValue_Money: ");
        s = InOrder(s, "DAMBO_ADS_ACCEPTED", "[Ads] showing", "goBtn_FinishOffer", "txt_Money: ");
        // The precision of 1 compares to one decimal place: the money after the ad must equal the
        // money before plus the offered reward.
        Assert.Equal(before + reward, Num(s, ""), 1);
        Assert.DoesNotContain("PopUp_DamboAdsOffer", s);
    }

    [Fact]
    public void GiftIconAndTutorialShownOnce()
    {
        var data = NewData();
        // A new data folder without Boot plays the tutorial from the start. Three btn_Continue
        // clicks step through its dialogs, and btn_DebugGift adds a gift icon on the left.
        var o = Run("wait 8; click btn_BootWelcomeDone; wait 1.5; show; click btn_Continue; wait 0.1; show; click btn_Continue; wait 0.1; " +
                    "click btn_Continue; wait 0.5; show; click btn_DebugGift; wait 0.3; show; click UIOneLeftNotificationIcon(Clone); wait 0.3; show", data);
        var s = InOrder(o, "txtDialogTutorial: Welcome to the circus!", "txtDialogTutorial: Tap anywhere");
        // After the money label in the third show, the tutorial dialog must be gone.
        s = InOrder(s, "txt_Money: ");
        Assert.DoesNotContain("txtDialogTutorial", s);
        // Clicking the gift icon accepts the gift and removes the icon from later output.
        s = InOrder(s, "UILeftNotifications/Icons/UIOneLeftNotificationIcon(Clone)/imgNotificationIcon: GIFT", "[NOTIFICATION] Gift Accepted");
        Assert.DoesNotContain("UIOneLeftNotificationIcon", s);
        // A second start on the same save must not show the tutorial again.
        Assert.DoesNotContain("txtDialogTutorial", Run("wait 8; click btn_BootWelcomeDone; wait 3; show", data));
    }
}
