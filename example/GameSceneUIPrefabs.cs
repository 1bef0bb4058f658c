/*
 * Builds prefab objects in code for the scripts that spawn them. Two are registered under
 * Resources paths, six are kept in static fields that GameSceneUI.Build reads, and the pop-ups are
 * registered as "PopUps/<type>". Most builders create a root with Root, add named children and
 * hand them to the script by field name, then call Kit.Fill or FillIn. FillIn moves only what Fill
 * adds under a chosen parent, such as a row's container or a pop-up's box. The achievement row is
 * not kept in a field; PopUps builds it and passes it to the achievements pop-up.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The UI prefabs the scripts instantiate (rows, icons, flying diamonds, money texts) and the pop-ups PopUpsManager
/// loads from Resources, as the editor's prefab assets would hold them.
/// </summary>
public static partial class GameSceneUI
{
    /// <summary>
    /// These are set once by RegisterPrefabs and stay null before that call.
    /// </summary>
    static OneTimmy_Row timmyRow;
    static OneToy_Row toyRow;
    static OneAudience_Row audienceRow;
    static UIRowDiamondSuperBoost superBoostRow;
    static UIBtn_BuyDiamonds buyDiamondsBtn;
    static UIOneLeftNotificationIcon leftIcon;

    public static void RegisterPrefabs()
    {
        StandIn.Host.RegisterResource("Prefabs/EffectMoneyText", MoneyText().gameObject);
        // "Prefabs/FlyingCurrency" is the path GameScene.Currency loads for the flying diamond.
        StandIn.Host.RegisterResource("Prefabs/FlyingCurrency", Diamond().gameObject);
        timmyRow = TimmyRow();
        toyRow = ToyRow();
        audienceRow = AudienceRow();
        superBoostRow = SuperBoostRow();
        buyDiamondsBtn = BuyDiamondsBtn();
        leftIcon = LeftIcon();
        // Only pop-ups with no parent are registered here; the options pop-up is built later
        // inside the scene by OptionsPopUp.
        PopUps();
    }

    #region helpers

    static TextMeshProUGUI Txt(string name, Transform parent, string text = "")
    {
        // The text defaults to an empty string, so a Txt called without text starts blank.
        var t = Kit.Comp<TextMeshProUGUI>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>A state object with a label, so `show` tells when the scripts turn it on.</summary>
    static GameObject Mark(string name, Transform parent, string text, bool active = true)
    {
        var go = Txt(name, parent, text).gameObject;
        // Marks are active by default; callers pass false for the ones that start hidden.
        go.SetActive(active);
        return go;
    }

    static T Root<T>(string name) where T : Component => Kit.Prefab(name).AddComponent<T>();

    /// <summary>Kit.Fill, with the new children moved under the given parent.</summary>
    static T FillIn<T>(T c, Transform under) where T : Component
    {
        // The snapshot of existing children means only the objects Fill creates get moved.
        // Children made earlier, such as TimmyRow's container, stay where they are.
        var old = new List<Transform>();
        foreach (Transform t in c.transform) old.Add(t);
        Kit.Fill(c);
        var added = new List<Transform>();
        // The new children are collected into a list first, because reparenting while iterating
        // c.transform would change the collection being walked.
        foreach (Transform t in c.transform) if (!old.Contains(t)) added.Add(t);
        // Passing false keeps each child's local position, rotation and scale rather than its
        // world placement.
        foreach (var t in added) t.SetParent(under, false);
        return c;
    }

    /// <summary>A button whose behaviour comes from a script adding its own listener (BtnBehavior and the like).</summary>
    static T BtnWith<T>(string name, Transform parent) where T : Component => Kit.Btn(name, parent, null, null).gameObject.AddComponent<T>();

    static Button Help(Transform parent, string key)
    {
        // The key gives both the button name and helpToOpen, and it matches the "help_" + key
        // texts in the help pop-up.
        var h = BtnWith<HelpButton>("btn_Help_" + key, parent);
        Kit.Set(h, "helpToOpen", key);
        var b = h.GetComponent<Button>();
        b.onClick.AddPersistentCall(h, "OnClick");
        return b;
    }

    #endregion

    #region rows and icons

    static EffectMoneyText MoneyText()
    {
        // Fill runs first, then the three named values are set: elevation 1.5 at speed 2, and a
        // fade curve rising linearly from 0 at time 0 to 1 at time 1.
        var m = Kit.Fill(Root<EffectMoneyText>("EffectMoneyText"));
        Kit.Set(m, "amountElevation", 1.5f);
        Kit.Set(m, "elevationSpeed", 2f);
        Kit.Set(m, "fadeOutCurve", AnimationCurve.Linear(0, 0, 1, 1));
        return m;
    }

    static FlyingCurrency Diamond()
    {
        var f = Root<FlyingCurrency>("FlyingCurrency");
        // The body is handed to the script as rigid, with gravity off.
        var body = f.gameObject.AddComponent<Rigidbody>();
        body.useGravity = false;
        Kit.Set(f, "rigid", body);
        return Kit.Fill(f);
    }

    static OneTimmy_Row TimmyRow()
    {
        var r = Root<OneTimmy_Row>("OneTimmy_Row");
        // The assignment sets r.container and gives its transform to c in one step.
        var c = (r.container = Kit.Obj("container", r.transform)).transform;
        r.btn_Buy = Kit.Btn("btn_Buy", c, r, "OnClick_Buy");
        r.txt_CurrentCostBuy = Txt("txt_CurrentCostBuy", r.btn_Buy.transform);
        r.btn_Upgrade = Kit.Btn("btn_Upgrade", c, r, "OnClick_Buy");
        r.btn_Upgrade_Text = Txt("btn_Upgrade_Text", r.btn_Upgrade.transform);
        r.txt_CurrentCostUpgrade = Txt("txt_CurrentCostUpgrade", r.btn_Upgrade.transform);
        Kit.Btn("btn_Details", c, r, "OnClick_ViewDetails");
        r.container_NotifBoost = Kit.Obj("container_NotifBoost", c).transform;
        r.txt_BoostAmount = Txt("txt_BoostAmount", r.container_NotifBoost);
        // The badge sits on the buy button: the row never hides it itself once the Timmy is bought.
        Kit.Set(r, "goNewNotif", Mark("goNewNotif", r.btn_Buy.transform, "NEW", false));
        // FillIn puts whatever Fill adds into the container, beside the buttons.
        return FillIn(r, c);
    }

    static OneToy_Row ToyRow()
    {
        var r = Root<OneToy_Row>("OneToy_Row");
        // The locked and unlocked containers are both created active.
        Kit.Set(r, "container_Locked", Mark("container_Locked", r.transform, "LOCKED"));
        var u = Kit.Obj("container_Unlocked", r.transform);
        Kit.Set(r, "container_Unlocked", u);
        r.btn_Upgrade = Kit.Btn("btn_Upgrade", u.transform, r, "OnClick_Upgrade");
        r.btn_Upgrade_Qty_Text = Txt("btn_Upgrade_Qty_Text", r.btn_Upgrade.transform);
        r.btn_Upgrade_Effect_Text = Txt("btn_Upgrade_Effect_Text", r.btn_Upgrade.transform);
        r.txt_CurrentCost = Txt("txt_CurrentCost", u.transform);
        r.txt_CurrentPower = Txt("txt_CurrentPower", u.transform);
        return Kit.Fill(r);
    }

    static OneAudience_Row AudienceRow()
    {
        var r = Root<OneAudience_Row>("OneAudience_Row");
        Kit.Set(r, "container_Locked", Mark("container_Locked", r.transform, "LOCKED"));
        var u = Kit.Obj("container_Unlocked", r.transform).transform;
        Kit.Set(r, "container_Unlocked", u.gameObject);
        r.btnClickSelect = Kit.Btn("btnClickSelect", u, r, "OnClickSelect");
        // The select button starts labelled "SELECT".
        Kit.Set(r, "txtSelectButton", Txt("txtSelectButton", r.btnClickSelect.transform, "SELECT"));
        r.btnClickUnSelect = Kit.Btn("btnClickUnSelect", u, r, "OnClickUnSelect");
        r.txt_PersonSkillActive = Txt("txt_PersonSkillActive", u);
        r.txt_PersonSkillPassive = Txt("txt_PersonSkillPassive", u);
        Kit.Set(r, "bgRow_Active", Mark("bgRow_Active", u, "IN A SLOT"));
        Kit.Set(r, "bgRow_Passive", Kit.Obj("bgRow_Passive", u));
        // The same atlas path GameScene loads is read again here to fetch the two select sprites
        // by name.
        var atlas = Resources.Load<UnityEngine.U2D.SpriteAtlas>("Atlas/GameAtlas");
        Kit.Set(r, "sprite_Btn_Select", atlas.GetSprite("btn_select"));
        Kit.Set(r, "sprite_Btn_Selecting", atlas.GetSprite("btn_selecting"));
        return Kit.Fill(r);
    }

    static OneAchievementRow AchievementRow()
    {
        var r = Root<OneAchievementRow>("OneAchievementRow");
        r.btnCollect = Kit.Btn("btnCollect", r.transform, r, "OnClickCollect");
        r.txtDiamondsAmount = Txt("txtDiamondsAmount", r.btnCollect.transform);
        r.goCompleted = Mark("goCompleted", r.transform, "COMPLETED");
        // The progress bar is filled on its own before the row, and the row keeps it as
        // progressFill.
        r.progressFill = Kit.Fill(Kit.Comp<UIProgressBar>("progressFill", r.transform));
        return Kit.Fill(r);
    }

    static UIRowDiamondSuperBoost SuperBoostRow()
    {
        var r = Root<UIRowDiamondSuperBoost>("UIRowDiamondSuperBoost");
        var b = Kit.Btn("btnBuy", r.transform, r, "OnBuyClick");
        Kit.Set(r, "btnBuy", b);
        Kit.Set(r, "txtDiamondCost", Txt("txtDiamondCost", b.transform));
        return Kit.Fill(r);
    }

    static UIBtn_BuyDiamonds BuyDiamondsBtn()
    {
        // This prefab has no children, only an Image, a Button and the script.
        var go = Kit.Prefab("UIBtn_BuyDiamonds");
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        return Kit.Fill(go.AddComponent<UIBtn_BuyDiamonds>());
    }

    static UIOneLeftNotificationIcon LeftIcon()
    {
        var go = Kit.Prefab("UIOneLeftNotificationIcon");
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        var i = go.AddComponent<UIOneLeftNotificationIcon>();
        // The icon's own button calls its OnClick.
        b.onClick.AddPersistentCall(i, "OnClick");
        var crumb = Kit.Obj("goBreadCrumb", go.transform);
        Kit.Set(i, "goBreadCrumb", crumb);
        Kit.Set(i, "txtBreadCrumbValue", Txt("txtBreadCrumbValue", crumb.transform));
        Kit.Set(i, "imgNotificationIcon", Txt("imgNotificationIcon", go.transform, "GIFT").gameObject.AddComponent<Image>());
        return i;
    }

    #endregion

    #region pop-ups

    /// <summary>
    /// A pop-up root (APopUp of the type, its container and title, and the logic T beside it). With no parent it is
    /// a prefab registered as Resources "PopUps/&lt;type&gt;"; under a parent it is a scene pop-up with its container off.
    /// </summary>
    static T PopUp<T>(EPopUp_Type type, string title, Transform parent = null) where T : Component
    {
        // The name is built from the enum value, so Prestige gives "PopUp_Prestige".
        string name = "PopUp_" + type;
        var go = parent == null ? Kit.Prefab(name) : Kit.Obj(name, parent);
        var p = go.AddComponent<APopUp>();
        // The container is built active for a prefab (no parent) and inactive for a scene pop-up.
        var box = Kit.Obj("container", go.transform, parent == null);
        Kit.Set(p, "container", box);
        Kit.Set(p, "type", type);
        Txt("txtTitle", box.transform, title);
        if (parent == null) StandIn.Host.RegisterResource("PopUps/" + type, go);
        // For T equal to APopUp the existing APopUp is returned. Otherwise T is added on the same
        // root, so Box can find the container from either component.
        return typeof(T) == typeof(APopUp) ? p as T : go.AddComponent<T>();
    }

    /// <summary>
    /// Transform.Find searches only direct children, so this needs the logic component on the
    /// pop-up root.
    /// </summary>
    static Transform Box(Component popUp) => popUp.transform.Find("container");

    /// <summary>Fills the remaining view fields inside the container and adds the close button.</summary>
    static void Close(Component popUp)
    {
        // FillIn moves what Fill creates into the box, then the close button is added there as
        // well.
        FillIn(popUp, Box(popUp));
        BtnWith<PopUpCloseButton>("btn_Close", Box(popUp));
    }

    /// <summary>
    /// Wires a button in the logic's container to a method of that same logic component.
    /// </summary>
    static Button Btn(string name, Component logic, string method) => Kit.Btn(name, Box(logic), logic, method);

    static void PopUps()
    {
        var prestige = PopUp<PopUpDoPrestige>(EPopUp_Type.Prestige, "PRESTIGE");
        // The prestige button is created with no listener here.
        Kit.Set(prestige, "btnPrestige", Kit.Btn("btnPrestige", Box(prestige), null, null));
        Kit.Set(prestige, "goLockedText", Txt("goLockedText", Box(prestige)).gameObject);
        Help(Box(prestige), PopUpHelp.HELP_PRESTIGE);
        Close(prestige);

        var achievements = PopUp<PopUpAchievements>(EPopUp_Type.AchievementsList, "ACHIEVEMENTS");
        Kit.Set(achievements, "prefabRow", AchievementRow());
        Kit.Set(achievements, "contentT", Kit.Obj("Rows", Box(achievements)).transform);
        Close(achievements);

        var stats = PopUp<PopUpLogic_GameStats>(EPopUp_Type.ShowStats, "STATS");
        Kit.Set(stats, "prefabRow", Kit.Fill(Root<GameStat_Row>("GameStat_Row")));
        Kit.Set(stats, "tRowsContainer", Kit.Obj("Rows", Box(stats)).transform);
        Close(stats);

        var help = PopUp<PopUpHelp>(EPopUp_Type.HelpPopUp, "HELP");
        var helps = Kit.Obj("allChildrenHelps", Box(help)).transform;
        Kit.Set(help, "allChildrenHelps", helps);
        // Each text is named "help_" + key, so a Help button built with the same key points to it.
        Txt("help_" + PopUpHelp.HELP_TIMMIES, helps, "Buy artists and level them up; every few levels a boost multiplies their power.");
        Txt("help_" + PopUpHelp.HELP_TOYS, helps, "Discover toys with prestige coins; each toy raises an effect as it levels up.");
        Txt("help_" + PopUpHelp.HELP_PRESTIGE, helps, "Prestige restarts the show and gives prestige coins for the stage reached.");
        Close(help);

        var details = PopUp<PopUpLogic_TimmyDetails>(EPopUp_Type.ArtistDetails, "ARTIST");
        Kit.Set(details, "txtNextBoost", Txt("txtNextBoost", Box(details), "NEXT BOOST AT"));
        Close(details);

        var back = PopUp<PopUpWelcomeBack>(EPopUp_Type.WelcomeBack, "WELCOME BACK");
        Kit.Set(back, "btnAdsMultiplier", Btn("btnAdsMultiplier", back, "OnClickAdMultiply"));
        Kit.Set(back, "goX2Text", Txt("goX2Text", Box(back), "x2!"));
        Close(back);

        var toy = PopUp<PopUpToyDiscovered>(EPopUp_Type.ToyDiscovered, "NEW TOY");
        Kit.Set(toy, "btnOpenBox", Btn("btnOpenBox", toy, "OnClickBox").gameObject);
        Btn("btnExit", toy, "OnClickExit");
        Kit.Set(toy, "animDiscovery", toy.gameObject.AddComponent<Animation>());
        // The toy and audience discovery pop-ups use FillIn without Close, so they get no close
        // button and are left through btnExit.
        FillIn(toy, Box(toy));

        var person = PopUp<AudiencePersonDiscovered>(EPopUp_Type.AudiencePersonDiscovered, "NEW AUDIENCE");
        Btn("btnExit", person, "OnClickExit");
        Kit.Set(person, "animDiscovery", person.gameObject.AddComponent<Animation>());
        FillIn(person, Box(person));

        var dambo = PopUp<PopUpDamboAds>(EPopUp_Type.DamboAdsOffer, "WATCH AN AD?");
        var money = Mark("goOfferMoney", Box(dambo), "MONEY");
        var diamonds = Mark("goOfferDiamonds", Box(dambo), "DIAMONDS");
        Kit.Set(dambo, "goOfferMoney", money);
        Kit.Set(dambo, "goOfferDiamonds", diamonds);
        Kit.Set(dambo, "txtRewardValue_Money", Txt("txtRewardValue_Money", money.transform));
        Kit.Set(dambo, "txtRewardValue_Diamonds", Txt("txtRewardValue_Diamonds", diamonds.transform));
        var accept = Btn("goBtn_AcceptOffer", dambo, "OnAcceptClick");
        // The accept and reject buttons also carry the accept and cancel button scripts, besides
        // their persistent calls.
        accept.gameObject.AddComponent<PopUpAcceptButton>();
        var reject = Btn("goBtn_RejectOffer", dambo, "OnCancel");
        reject.gameObject.AddComponent<PopUpCancelButton>();
        Kit.Set(dambo, "goBtn_AcceptOffer", accept.gameObject);
        Kit.Set(dambo, "goBtn_RejectOffer", reject.gameObject);
        // The finish button is a third offer button, wired to OnClicked_AcceptGif.
        Kit.Set(dambo, "goBtn_FinishOffer", Btn("goBtn_FinishOffer", dambo, "OnClicked_AcceptGif").gameObject);

        var hat = PopUp<PopUpLogic_LootHat>(EPopUp_Type.LootHatReward, "SUPER BOSS HELPED!");
        var ok = Btn("btnAccept", hat, "OnClickRewardAccepted");
        ok.gameObject.AddComponent<PopUpAcceptButton>();
        Kit.Set(hat, "btnAccept", ok);
        // The reward marker starts active with the text "5 DIAMONDS".
        Kit.Set(hat, "goReward", Mark("goReward", Box(hat), "5 DIAMONDS"));
        FillIn(hat, Box(hat));

        // PopUp returns the APopUp itself for this Abstract type, and Close gives it a close
        // button.
        Close(PopUp<APopUp>(EPopUp_Type.Abstract, "POPUP"));
    }

    /// <summary>The options pop-up, a scene pop-up: its buttons call the live sound manager.</summary>
    static void OptionsPopUp(Transform popUps)
    {
        var options = PopUp<PopUpOptions>(EPopUp_Type.Options, "OPTIONS", popUps);
        // The buttons are wired to whatever instance Get returns when this pop-up is built, which
        // is after BootScene made the sound manager.
        var sound = CircusSoundManager.Get();
        Kit.Btn("btn_ToggleMusic", Box(options), sound, "ToggleMuteMusic");
        Kit.Btn("btn_ToggleSound", Box(options), sound, "ToggleSFXMuted");
        Close(options);
    }

    #endregion
}
