/*
 * Drives the running game with command scripts to check the bottom tabs: opening, switching and
 * closing them, their breadcrumbs, buying and levelling Timmies, prestige, discovering and
 * levelling toys, and the audience slots and skills. Shows cuts the output at every show, so s[i]
 * is the snapshot ending with the i-th show. InOrder checks labels in a fixed order and returns
 * text for the next checks. The prestige test keeps its NewData folder and uses AwayFor to restart
 * the game as if some time had passed.
 */
using System.Text.RegularExpressions;
using Xunit;
using static GameProcess;

/// <summary>The bottom tabs and their panels (issue 10), typed into the started example.</summary>
public class PanelsTests
{
    /// <summary>The output cut at each `show` (a show ends with the canvas's last button).</summary>
    internal static string[] Shows(string o) => o.Split("[button] GameCanvas/btn_DebugGift");

    /// <summary>
    /// A second click on an open tab closes it, and btn_CloseTab closes the tab that is open.
    /// </summary>
    [Fact]
    public void TabsOpenSwitchAndCloseWithBreadcrumbs()
    {
        var s = Shows(Run(Boot + "click btn_Tab_Timmies; wait 0.5; show; click btn_Tab_Toys; wait 0.5; show; click btn_Tab_Toys; wait 0.5; show; " +
                          "click btn_Tab_Player; wait 0.5; click btn_CloseTab; wait 0.5; show; key L; wait 1.5; show"));
        // s[0] holds only the Timmies tab opened by its button.
        InOrder(s[0], "OPEN_TAB_TIMMIES", "Tab_Timmies/txtTitle: TIMMIES", "btn_Tab_Timmies/selectedExpandedTab: OPEN");
        InOrder(s[1], "OPEN_TAB_TOYS", "Tab_Toys/txtTitle: TOYS", "btn_Tab_Toys/selectedExpandedTab: OPEN");
        // Opening Toys replaces the Timmies tab, so only one tab panel is shown at a time.
        Assert.DoesNotContain("Tabs/Tab_Timmies", s[1]);
        // A second click on btn_Tab_Toys closes the tab, so no tab panel is left.
        Assert.DoesNotContain("Tabs/Tab_", s[2]);
        InOrder(s[3], "OPEN_TAB_PLAYER");
        // s[3] is taken after the player tab is closed with btn_CloseTab, so no panel and no
        // breadcrumb signal may remain.
        Assert.DoesNotContain("Tabs/Tab_", s[3]);
        Assert.DoesNotContain("goSignal", s[3]);
        // key L lights the breadcrumbs on both the toys and player tabs.
        InOrder(s[4], "crumb_PanelToys/goSignal: !", "crumb_PanelPlayer/goSignal: !");
    }

    [Fact]
    public void TimmiesBuyLevelUpBoostDetailsAndCannon()
    {
        // btn_Upgrade 2 picks the second upgrade button. The btn_BuyQty clicks change the quantity
        // that a level-up buys. The last line taps twenty times, each tap followed by a tap on the
        // cannon's food.
        var o = Run(Boot + "key T; key T; key T; key T; click btn_Tab_Timmies; wait 0.5; click btn_Buy; wait 0.2; show; " +
                    "click btn_BuyQty; click btn_Upgrade 2; wait 0.2; show; click btn_BuyQty; click btn_BuyQty; wait 0.1; show; " +
                    "click btn_Details 2; wait 0.5; show; click btn_Close; click btn_BuyQty; click btn_BuyQty; click btn_Buy; wait 1.5; show; " +
                    "click btn_Continue; click btn_Continue; click btn_CloseTab; wait 1; " + Times(20, "tap; wait 0.1; tap CannonFood(Clone); wait 0.1"));
        // After one btn_BuyQty click the upgrade reads x10, and the Juggler goes from level 1 to 1
        // + 10 = 11. The details pop-up then shows the same level 11 and its x2 boost.
        var s = InOrder(o, "TIMMY_UNLOCKED {\"timmyID\":\"Juggler\"", "txt_TimmyName: Juggler", "txt_TimmyLevel: Lvl 1\n",
            "btn_Upgrade_Text: LvlUp x10", "txt_BoostAmount: x2", "txt_TimmyName: Juggler", "txt_TimmyLevel: Lvl 11",
            "txtButtonLabel: NEXT BOOST", "PopUp_ArtistDetails(Clone)/container/txtClickerName: Jolly Juggler", "txtLevel: Level 11", "txtTotalBoost: x2",
            "TIMMY_UNLOCKED {\"timmyID\":\"CannonMan\"", "txtDialogTutorial: Captain Cannon has joined the show!");
        // The cannon fires on the 15th tap food (a tap on a coin launches none): its food is found then.
        Assert.InRange(Regex.Matches(s, "no object: CannonFood").Count, 14, 19);

        // Past the last boost level (400), NEXT BOOST buys one level.
        o = Run(Boot + Times(16, "key T") + "click btn_Tab_Timmies; wait 0.5; click btn_Buy; " + Times(4, "click btn_BuyQty") +
                "click btn_Upgrade 2; " + Times(4, "click btn_BuyQty") + "wait 0.2; show");
        // The newlines keep "Lvl 1" from matching "Lvl 11" and "x1" from matching "x10".
        InOrder(o, "txt_TimmyLevel: Lvl 1\n", "btn_Upgrade_Text: LvlUp x1\n", "txt_TimmyLevel: Lvl 4", "txtButtonLabel: NEXT BOOST");
    }

    [Fact]
    public void PrestigeLockedThenResetsAndKeepsItsCoins()
    {
        // The folder is kept for the restart after AwayFor.
        var data = NewData();
        // The first visit to prestige finds it locked. The J presses, T and K then unlock it.
        // After the prestige, the last coin pays for a toy.
        var o = Run(Boot + "click btn_Tab_Player; wait 0.5; click btn_OpenPrestige; wait 0.5; show; click btn_Close; " + Times(12, "key J") +
                    "key T; key K; wait 1; click btn_OpenPrestige; wait 0.5; show; click btnPrestige; wait 12; click btn_Tab_Toys; wait 0.5; show; " +
                    "click btn_DiscoverToy; wait 1; click btnOpenBox; wait 0.5; click btnExit; key K; wait 1", data);
        // The newlines after "10", "btnPrestige" and "1" keep longer values from matching. BOOT
        // STEP and GAME_INITED show that prestige restarts the game.
        var s = InOrder(o, "btnPrestige (disabled)", "goLockedText: REACH LEVEL 10 TO UNLOCK PRESTIGE", "Timmy_Juggler/container/TextLevel: 1",
            "txt_Stage: Stage: 13", "txt_Money: 10\n", "PopUp_Prestige(Clone)/container/btnPrestige\n", "txt_CoinsToReceive: 1\n",
            "PRESTIGE_DONE", "BOOT STEP: 1 ", "GAME_INITED");
        // After the restart the stage and money start again, but the prestige coin is kept. The
        // newline keeps "Stage: 1" from matching "Stage: 13".
        InOrder(s, "txt_Stage: Stage: 1\n", "txt_Money: 0\n", "txtPrestigeCurrency: 1\n");
        Assert.DoesNotContain("Timmy_Juggler", s);

        // A minute away from stage 1 (max stage 13): the Timmies could beat the bosses up to stage 8, but their
        // damage clears stage 1 alone. The toy bought with the last coin shows its cost on the next start.
        AwayFor(data, 60);
        // Again no Boot: this is a second start on the saved data, one minute later.
        o = Run("wait 8; click btn_BootWelcomeDone; wait 1; show; click btn_Tab_Toys; wait 1; show", data);
        // One stage was done while away. The toy bought with the last coin shows a cost of 1, and
        // no coins are left.
        InOrder(o, "txt_StagesDone: 1\n", "txt_CurrentCost: 1\n", "txtPrestigeCurrency: 0\n");
    }

    [Fact]
    public void ToysDiscoverWithTheBoxAndLevelUpByQuantity()
    {
        // The two key L presses give the prestige coins spent on the discover. One btn_ToysQty
        // click before btn_Upgrade changes how many levels the toy gains.
        var o = Run(Boot + "key L; key L; click btn_Tab_Toys; wait 0.5; show; click btn_DiscoverToy; wait 1; show; click btnOpenBox; wait 0.5; " +
                    "click btnExit; wait 0.5; show; click btn_ToysQty; click btn_Upgrade; wait 0.3; show; click btn_CloseTab; wait 0.5; tap; wait 1; show");
        // Discovering costs 1 coin, which takes 120 down to 119, and the next discover cost shown
        // is 14.
        var s = InOrder(o, "txtPrestigeCurrency: 120", "txtDiscoverCost: 1\n", "PopUp_ToyDiscovered(Clone)/container/btnOpenBox", "btnExit",
            "txtNameToy: Big Drum", "txt_ToyName: Big Drum", "txt_ToyLevel: Lvl <color=#0286D5>1</color>", "txtPrestigeCurrency: 119",
            "txtDiscoverCost: 14", "txt_CurrentPower: x2.5 tap power", "txt_ToyLevel: Lvl <color=#0286D5>3</color>", "txtButtonLabel: %5");
        // Clicking btnExit closes the toy box pop-up.
        Assert.DoesNotContain("PopUp_ToyDiscovered", s);
        // The tap after closing the tab deals 100 × 2.5 = 250, using the toy's x2.5 tap power.
        InOrder(s, "txt_SubStageDamage: 250 / ");

        // Once every toy is discovered, discovering again takes no coins.
        var discover = "click btn_DiscoverToy; wait 1; click btnOpenBox; wait 0.5; click btnExit; wait 0.5; ";
        // Five key L presses give enough coins for the four extra discovers in this script. The
        // last discover comes after all toys are found.
        o = Run(Boot + Times(5, "key L") + "click btn_Tab_Toys; wait 0.5; " + Times(4, discover) + "show; click btn_DiscoverToy; wait 1; show");
        // The same coin total must appear in the show before the last discover and in the show
        // after it, so that discover cost nothing.
        Assert.Equal(2, Regex.Matches(o, "txtPrestigeCurrency: 159.02K\n").Count);
        Assert.DoesNotContain("EXCEPTION", o);
    }

    [Fact]
    public void AudienceCollectPlaceActivateAndUnselect()
    {
        // The two J presses unlock collecting. btn_PlaceSlot1 puts the selected person in the
        // first slot. The 31 s wait runs past the 30 s skill, after which the person can be
        // unselected.
        var o = Run(Boot + "click btn_Tab_Audience; wait 0.5; show; key J; key J; wait 1.5; show; click btnCollect; wait 0.5; show; click btnExit; " +
                    "wait 0.3; click btnClickSelect; wait 0.2; show; click btn_PlaceSlot1; wait 0.3; click btnActivateSkill; wait 0.3; show; " +
                    "wait 31; click btnClickUnSelect; wait 0.3; show");
        // While the skill is running, btnClickUnSelect is disabled. After the skill ends,
        // unselecting empties slot 1 and brings back btnClickSelect.
        InOrder(o, "btnCollect (disabled)", "txtRemainingTime: UNLOCK AT LEVEL 2", "txtButtonCollect: Collect x1",
            "crumb_Audience_CollectButton/goSignal: !", "txtRemainingTime: 00:59:5", "PERSON_DISCOVERED", "txtNamePerson: Ringmaster",
            "btn_PlaceSlot1/goBG_Selecting: PLACE HERE", "txtSelectButton: CANCEL", "AUDIENCE_SELECTED", "SKILL_ACTIVATED",
            "btn_PlaceSlot1/goBG_Occuppied: OCCUPIED", "btnClickUnSelect (disabled)", "bgRow_Active: IN A SLOT",
            "txtDescription: <color=green>(30) secs: </color><color=white>x3 tap power", "AUDIENCE_UNSELECTED", "btn_PlaceSlot1/goBG_Empty: EMPTY",
            "btnClickSelect", "txt_PersonName: Ringmaster");
    }
}
