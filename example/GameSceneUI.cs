/*
 * Builds the bottom-tab UI under the game canvas. There are five tabs, and each tab root and its
 * button share one BottomPanelType asset loaded from Resources. A panel script is put on each
 * tab's content object, along with its rows container, buttons and breadcrumbs. The options
 * pop-up, the left notifications and the audience-skill notice come after the tabs. Row prefabs
 * come from static fields that RegisterPrefabs in GameSceneUIPrefabs.cs fills, so without that
 * call the panels get null prefabs. Buttons are wired either by a persistent call to a named
 * method or, through BtnWith, by a script that adds its own listener.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's UI part of GameScene: the bottom tabs with their panels, breadcrumbs and buttons, the left notifications,
/// the audience skill notice and the scene pop-ups, as the editor's scene would hold them.
/// </summary>
public static partial class GameSceneUI
{
    public static void Build(Transform gameCanvas)
    {
        // Tab roots go under "Tabs" and their buttons under "TabButtons", both in creation order:
        // Timmies, Toys, Audience, Player, Store.
        var panels = Kit.Comp<BottomSubPanels>("BottomSubPanels", gameCanvas).transform;
        var tabs = Kit.Obj("Tabs", panels).transform;
        var buttons = Kit.Obj("TabButtons", panels).transform;
        TimmiesPanel(Tab(tabs, buttons, "Timmies", ESignalBreadCrumb_Type.PanelTimmies));
        ToysPanel(Tab(tabs, buttons, "Toys", ESignalBreadCrumb_Type.PanelToys));
        AudiencePanel(Tab(tabs, buttons, "Audience", ESignalBreadCrumb_Type.PanelAudience));
        PlayerPanel(Tab(tabs, buttons, "Player", ESignalBreadCrumb_Type.PanelPlayer));
        // A null breadcrumb makes Tab skip Crumb, so the Store button has no signal.
        StorePanel(Tab(tabs, buttons, "Store", null));

        Kit.Comp<PopUpsEventListener>("PopUpsEventListener", gameCanvas);
        // Transform.Find returns null when no direct child has this name, so this relies on
        // GameScene having already made the "PopUps" child.
        OptionsPopUp(gameCanvas.Find("PopUps"));

        var left = Kit.Comp<UILeftNotifications>("UILeftNotifications", gameCanvas);
        Kit.Set(left, "tContainerIcons", Kit.Obj("Icons", left.transform).transform);
        Kit.Set(left, "prefabIcon", leftIcon);
        Kit.Set(left, "config", Resources.Load<AllLeftNotificationConfigs>("UI/LeftNotifications"));
        // The debug gift button targets whichever DebugInGameCheats FindObjectOfType returns;
        // GameScene makes one among its managers.
        Kit.Btn("btn_DebugGift", gameCanvas, Object.FindObjectOfType<DebugInGameCheats>(), "ShowLeftNotification");

        var notice = Kit.Comp<UIAudienceSkillActivated_Notif>("UIAudienceSkillActivated_Notif", gameCanvas);
        var box = Kit.Obj("goContainer", notice.transform);
        Kit.Set(notice, "goContainer", box);
        Kit.Set(notice, "txtDescription", Txt("txtDescription", box.transform));
    }

    /// <summary>A tab (BottomTab, hidden below) and its tab button; returns the tab's content object.</summary>
    static Transform Tab(Transform tabs, Transform buttons, string name, ESignalBreadCrumb_Type? crumb)
    {
        // The same asset instance is set on both the tab and its button below.
        var type = Resources.Load<BottomPanelType>("Tabs/" + name);
        // The false flag builds the tab root inactive, at 1080 by 1100.
        var rect = Kit.Comp<RectTransform>("Tab_" + name, tabs, false);
        rect.sizeDelta = new Vector2(1080, 1100);
        var tab = rect.gameObject.AddComponent<BottomTab>();
        var content = Kit.Obj("Content", rect);
        Kit.Set(tab, "panelType", type);
        Kit.Set(tab, "contentContainer", content);
        // The title is the upper-cased tab name, so "Timmies" gives "TIMMIES".
        Txt("txtTitle", rect, name.ToUpper());
        Kit.Btn("btn_CloseTab", rect, tab, "CloseFromButton");

        var b = BtnWith<BottomTabButton>("btn_Tab_" + name, buttons);
        // BtnWith adds no listener, so this persistent call is the button's only click wiring.
        b.GetComponent<Button>().onClick.AddPersistentCall(b, "OnClicked");
        Kit.Set(b, "panelType", type);
        // The "OPEN" marker starts inactive.
        Kit.Set(b, "selectedExpandedTab", Mark("selectedExpandedTab", b.transform, "OPEN", false));
        Kit.Set(b, "imgIcon", Kit.Comp<Image>("imgIcon", b.transform));
        if (crumb != null) Crumb(b.transform, crumb.Value);
        return content.transform;
    }

    /// <summary>A breadcrumb: its signal ("!") shows while SignalBreadCrumbsManager flags the type.</summary>
    static void Crumb(Transform parent, ESignalBreadCrumb_Type type)
    {
        // Objects are named from the enum value, so PanelToys gives "crumb_PanelToys".
        var s = Kit.Comp<SignalBreadCrumb>("crumb_" + type, parent);
        Kit.Set(s, "signalType", type);
        // The "!" signal starts inactive.
        Kit.Set(s, "goSignal", Mark("goSignal", s.transform, "!", false));
    }

    static void TimmiesPanel(Transform content)
    {
        // The panel script sits on the tab's content object, which is how GameScene later finds
        // SubPanel_Timmies under the canvas.
        var p = content.gameObject.AddComponent<SubPanel_Timmies>();
        // timmyRow is null unless RegisterPrefabs ran before this.
        p.PrefabOneTimmyRow = timmyRow;
        p.content_Container = Kit.Obj("Rows", content).transform;
        QtyButton<BuyQuantity>("btn_BuyQty", content);
        Help(content, PopUpHelp.HELP_TIMMIES);
    }

    /// <summary>A quantity button: its click switches the quantity shown on its label.</summary>
    static void QtyButton<T>(string name, Transform content) where T : Component
    {
        // T is the quantity script, BuyQuantity or ToyBuyQty_Btn. It has to provide
        // OnClick_SwitchQty and a txtButtonLabel field.
        var qty = BtnWith<T>(name, content);
        qty.GetComponent<Button>().onClick.AddPersistentCall(qty, "OnClick_SwitchQty");
        Kit.Set(qty, "txtButtonLabel", Txt("txtButtonLabel", qty.transform));
    }

    static void ToysPanel(Transform content)
    {
        var p = content.gameObject.AddComponent<SubPanel_Toys>();
        p.PrefabOneToyRow = toyRow;
        p.content_Container = Kit.Obj("Rows", content).transform;
        Kit.Set(p, "txtPrestigeCurrency", Txt("txtPrestigeCurrency", content));
        // The button calls DiscoverNextToy on the ToysManager found in the scene, and its cost
        // text is a child of the button.
        var discover = Kit.Btn("btn_DiscoverToy", content, Object.FindObjectOfType<ToysManager>(), "DiscoverNextToy");
        Kit.Set(p, "txtDiscoverCost", Txt("txtDiscoverCost", discover.transform));
        QtyButton<ToyBuyQty_Btn>("btn_ToysQty", content);
        Help(content, PopUpHelp.HELP_TOYS);
    }

    static void AudiencePanel(Transform content)
    {
        var p = content.gameObject.AddComponent<UISubPanel_Audience>();
        var collect = Kit.Btn("btnCollect", content, p, "OnCollectClick");
        Kit.Set(p, "btnCollect", collect);
        Kit.Set(p, "txtButtonCollect", Txt("txtButtonCollect", collect.transform));
        // The collect button's breadcrumb is its child, so it shows on the button.
        Crumb(collect.transform, ESignalBreadCrumb_Type.Audience_CollectButton);
        Kit.Set(p, "txtRemainingTime", Txt("txtRemainingTime", content));
        Kit.Set(p, "prefabRow", audienceRow);
        var slots = Kit.Obj("tcont_SelectedAudience", content).transform;
        Kit.Set(p, "tcont_SelectedAudience", slots);
        // The loop runs 1 to 6 so the names read btn_PlaceSlot1 to btn_PlaceSlot6. Each slot gets
        // three background markers and a locked overlay, all created active.
        for (int i = 1; i <= 6; i++)
        {
            var s = BtnWith<UISlotSelectedAudience>("btn_PlaceSlot" + i, slots);
            s.GetComponent<Button>().onClick.AddPersistentCall(s, "OnClick");
            Kit.Set(s, "goBG_Empty", Mark("goBG_Empty", s.transform, "EMPTY"));
            Kit.Set(s, "goBG_Selecting", Mark("goBG_Selecting", s.transform, "PLACE HERE"));
            Kit.Set(s, "goBG_Occuppied", Mark("goBG_Occuppied", s.transform, "OCCUPIED"));
            var locked = Mark("go_Locked", s.transform, "LOCKED");
            Kit.Set(s, "go_Locked", locked);
            Kit.Set(s, "txtLocked", Txt("txtLocked", locked.transform));
            Kit.Fill(s);
        }
        // The rows container is made after the slots, so it ends up as content's last child.
        Kit.Set(p, "content_Container", Kit.Obj("Rows", content).transform);
    }

    static void PlayerPanel(Transform content)
    {
        var p = content.gameObject.AddComponent<UISubPanel_Player>();
        Kit.Set(p, "prefabRowSuperBoost", superBoostRow);
        Kit.Set(p, "tContainer_SuperBoosts", Kit.Obj("SuperBoosts", content).transform);
        Kit.Set(p, "txtDiamonds", Txt("txtDiamonds", content));

        var m = Kit.Comp<UIMarketingPowerRow>("MarketingPowerRow", content);
        Kit.Set(m, "btnViewAds", Kit.Btn("btnViewAds", m.transform, m, "OnClickViewAd"));
        var locked = Mark("goDiamondLocked", m.transform, "LOCKED");
        Kit.Set(m, "goDiamondLocked", locked);
        Kit.Set(m, "txtDiamondsTimer", Txt("txtDiamondsTimer", locked.transform));
        // One hour row per step in the settings' ADSPOWER_MAX_STEPS, with 1-based names. A value
        // of 0 gives an empty array and no rows.
        var hours = new UIAdPowerHourRow[AllGameSettings.Get()._SUPER_BOOSTS_.ADSPOWER_MAX_STEPS];
        for (int i = 0; i < hours.Length; i++)
        {
            hours[i] = Kit.Comp<UIAdPowerHourRow>("HourRow" + (i + 1), m.transform);
            Kit.Set(hours[i], "goIconDone", Mark("goIconDone", hours[i].transform, "DONE"));
        }
        Kit.Set(m, "hourRows", hours);
        Kit.Fill(m);

        BtnWith<BtnOpenStats>("btn_OpenStats", content);
        // The breadcrumbs are children of the achievements and prestige open buttons.
        Crumb(BtnWith<BtnOpenAchievement>("btn_OpenAchievements", content).transform, ESignalBreadCrumb_Type.Achievements_OpenButton);
        Crumb(BtnWith<BtnOpenPrestigeScreen>("btn_OpenPrestige", content).transform, ESignalBreadCrumb_Type.Prestige_OpenButton);
        BtnWith<UIBtn_OpenOptions>("btn_OpenOptions", content);
    }

    static void StorePanel(Transform content)
    {
        var p = content.gameObject.AddComponent<UISubPanel_Store>();
        // Only an empty container and the button prefab are handed over; no diamond buttons are
        // made here.
        Kit.Set(p, "container_DiamondBuyButtons", Kit.Obj("DiamondButtons", content).transform);
        Kit.Set(p, "prefab_BtnDiamondBuy", buyDiamondsBtn);
    }
}
