/*
 * Builds the game scene in a fixed order. First comes GameInstance with its atlas and its manager
 * children, then the world. After that the game canvas gets the top bar, diamond text, skill
 * slots, currency, tutorials, loading overlay and pop-ups manager. Only then does
 * GameSceneUI.Build add the bottom tabs and panels. The order matters where a later step finds
 * what an earlier one made: GameSceneUI looks up managers with FindObjectOfType and the "PopUps"
 * child by name, and the damage text is placed inside the Timmies panel after that panel exists.
 * Private fields are filled by name through Kit.Set, and public ones are assigned directly.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// GameScene as the editor holds it: the managers, the world (GameSceneWorld.cs) and the game canvas
/// with the top bar, currency, tutorials, skill slots and popups root; the tabs, panels and popups
/// themselves come from GameSceneUI.
/// </summary>
public static partial class GameScene
{
    public static void Build()
    {
        var game = Kit.Comp<GameInstance>("GameInstance");
        game.atlas = Resources.Load<SpriteAtlas>("Atlas/GameAtlas");
        // The managers are children of the GameInstance object, so they live and die with it.
        var managers = game.transform;
        Kit.Comp<StagesManager>("StagesManager", managers);
        Kit.Comp<EffectorsController>("EffectorsController", managers);
        Kit.Comp<ToysManager>("ToysManager", managers);
        Kit.Comp<AchievementsManager>("AchievementsManager", managers);
        Kit.Comp<AudienceManager>("AudienceManager", managers);
        Kit.Comp<PrestigeManager>("PrestigeManager", managers);
        Kit.Comp<SuperBoostsManager>("SuperBoostsManager", managers);
        Kit.Comp<SignalBreadCrumbsManager>("SignalBreadCrumbsManager", managers);
        Kit.Comp<DebugInGameCheats>("DebugInGameCheats", managers);
        BuildWorld();

        var canvas = Kit.Comp<Canvas>("GameCanvas").transform;
        TopBar(canvas);
        Kit.Comp<TextMeshProUGUI>("txt_Diamonds", canvas).gameObject.AddComponent<UIText_Diamonds>();
        SkillSlots(canvas);
        Currency(canvas);
        Tutorials(canvas);
        var overlay = Kit.Comp<BlackLoadingOverlay>("BlackLoadingOverlay", canvas);
        // The false flag builds the overlay canvas switched off, just as the tab roots are built
        // off with the same flag.
        Kit.Comp<Canvas>("CanvasOverlay", overlay.transform, false);
        var popUps = Kit.Comp<PopUpsManager>("PopUpsManager", canvas);
        // The container is named "PopUps", and GameSceneUI.Build finds it by that exact name for
        // the options pop-up, so the two strings must stay equal.
        Kit.Set(popUps, "container", Kit.Obj("PopUps", canvas));

        // Runs after the managers and the pop-ups container exist, because it finds ToysManager
        // and DebugInGameCheats with FindObjectOfType and the container with Transform.Find.
        GameSceneUI.Build(canvas);

        // Damage per second reads the Timmies, so it lives in the Timmies panel, shown once they are ready.
        var dps = Kit.Comp<TextMeshProUGUI>("txt_DmgPerSecond", canvas.GetComponentInChildren<SubPanel_Timmies>(true).transform);
        Kit.Set(dps.gameObject.AddComponent<UIText_TotalDmgPerSecond>(), "txtField", dps);
    }

    static void TopBar(Transform canvas)
    {
        // The stage info, boss timer and boss buttons all sit under StagesInfoContainer, so
        // switching that container off hides them together.
        var bar = Kit.Comp<UI_TopBar>("UI_TopBar", canvas);
        bar.StagesInfoContainer = Kit.Obj("StagesInfoContainer", bar.transform);
        var info = bar.StagesInfoContainer.transform;
        bar.txt_Stage = Kit.Comp<TextMeshProUGUI>("txt_Stage", info);
        bar.fill_health = Kit.Comp<Image>("fill_health", info);
        bar.txt_SubStageDamage = Kit.Comp<TextMeshProUGUI>("txt_SubStageDamage", info);
        var sub = Kit.Obj("goSubStagesContainer", info);
        // goSubStagesContainer is the one bar field set by name rather than assigned directly.
        Kit.Set(bar, "goSubStagesContainer", sub);
        bar.txt_SubStagesProgress = Kit.Comp<TextMeshProUGUI>("txt_SubStagesProgress", sub.transform);
        bar.goContainerTimer = Kit.Obj("goContainerTimer", info);
        bar.txtBossTimer = Kit.Comp<TextMeshProUGUI>("txtBossTimer", bar.goContainerTimer.transform);
        bar.fill_BossTimer = Kit.Comp<Image>("fill_BossTimer", bar.goContainerTimer.transform);
        // UI_TopBar adds its own listeners to the boss buttons.
        bar.btnLeaveBoss = Kit.Btn("btnLeaveBoss", info, null, null);
        bar.btnGoBoss = Kit.Btn("btnGoBoss", info, null, null);
        // The money text is a direct child of the bar and sits outside StagesInfoContainer, so it
        // stays visible when that container is hidden.
        bar.txt_Money = Kit.Comp<TextMeshProUGUI>("txt_Money", bar.transform);
    }

    /// <summary>
    /// Builds six skill slots, named SkillSlot1 to SkillSlot6. Each slot has its own activate
    /// button wired to its OnClick and a locked overlay with a text. The list goes to the back
    /// panel in creation order, so index 0 is SkillSlot1.
    /// </summary>
    static void SkillSlots(Transform canvas)
    {
        var back = Kit.Comp<UIBackPanel>("UIBackPanel", canvas);
        var slots = new List<UISlotAudienceSkill>();
        for (int i = 0; i < 6; i++)
        {
            var slot = Kit.Comp<UISlotAudienceSkill>("SkillSlot" + (i + 1), back.transform);
            Kit.Set(slot, "btnActivateSkill", Kit.Btn("btnActivateSkill", slot.transform, slot, "OnClick"));
            var locked = Kit.Obj("go_Locked", slot.transform);
            Kit.Set(slot, "go_Locked", locked);
            Kit.Set(slot, "txtLocked", Kit.Comp<TextMeshProUGUI>("txtLocked", locked.transform));
            // Kit.Fill runs after the named fields are set and returns the slot itself, which is
            // what the list stores.
            slots.Add(Kit.Fill(slot));
        }
        Kit.Set(back, "visualSkillSlots", slots);
    }

    static void Currency(Transform canvas)
    {
        var top = Kit.Comp<CanvasCurrencyTop>("CanvasCurrencyTop", canvas);
        var counter = Kit.Comp<TopAnimatedCurrencyContainer>("DiamondsCounter", top.transform);
        var box = Kit.Obj("container", counter.transform);
        Kit.Set(counter, "container", box);
        Kit.Set(counter, "txtDiamondsQty", Kit.Comp<TextMeshProUGUI>("txtDiamondsQty", box.transform));
        // The fly target stays put while the counter's container slides in.
        counter.tCurrencyTargetFlyPosition = Kit.Obj("tCurrencyTargetFlyPosition", counter.transform).transform;
        // The target's world position is set with position, not localPosition, so it lands at (3,
        // 7, 0) whatever the counter's own offset is.
        counter.tCurrencyTargetFlyPosition.position = new Vector3(3, 7, 0);
        Kit.Set(top, "diamondsContainer", counter);
        // GameSceneUI.RegisterPrefabs registers a prefab under this same path, so the two strings
        // must match.
        Kit.Set(top, "prefabFlyingCurrency", Resources.Load<FlyingCurrency>("Prefabs/FlyingCurrency"));
        Kit.Fill(top);
    }

    static void Tutorials(Transform canvas)
    {
        var tut = Kit.Comp<TutorialsManager>("TutorialsManager", canvas);
        var text = Resources.Load<TextAsset>("Data/tutorials");
        // The manager receives the raw text asset as its config, while the same text is parsed
        // again below to lay out children.
        Kit.Set(tut, "jsonConfigTutorial", text);
        var box = Kit.Obj("goContainer", tut.transform);
        Kit.Set(tut, "goContainer", box);
        Kit.Set(tut, "goOverlayBG", Kit.Comp<Image>("goOverlayBG", box.transform).gameObject);
        var dialog = Kit.Obj("goDialog", box.transform);
        Kit.Set(tut, "goDialog", dialog);
        Kit.Set(tut, "txtDialogTutorial", Kit.Comp<TextMeshProUGUI>("txtDialogTutorial", dialog.transform));
        Kit.Btn("btn_Continue", dialog.transform, tut, "OnClickContinue");
        var left = Kit.Obj("tAvatarRef_Left", box.transform).transform;
        // The avatar anchors sit in box's local space at (-7, -4) and (-3, -4): the same height, 4
        // units apart on x.
        left.localPosition = new Vector3(-7, -4, 0);
        var right = Kit.Obj("tAvatarRef_Right", box.transform).transform;
        right.localPosition = new Vector3(-3, -4, 0);
        Kit.Set(tut, "tAvatarRef_Left", left);
        Kit.Set(tut, "tAvatarRef_Right", right);
        // One object per tutorial ID and one avatar per avatar ID, named as the tutorials data names them.
        var data = JsonUtility.FromJson<DataTutorials>(text.text).allTutorials;
        var byName = Kit.Obj("tutorialByNameContainer", box.transform);
        // One child per tutorial entry, named by its ID, with no Distinct applied.
        foreach (var t in data) Kit.Obj(t.ID, byName.transform);
        var avatars = Kit.Obj("tutorialAvatarsContainer", box.transform);
        // Distinct keeps one Image per avatar ID even when tutorials share an avatar. For example,
        // three tutorials with avatars X, X and Y give two images, named X and Y.
        foreach (var id in data.Select(t => t.AvatarID).Distinct()) Kit.Comp<Image>(id, avatars.transform);
        Kit.Set(tut, "tutorialByNameContainer", byName);
        Kit.Set(tut, "tutorialAvatarsContainer", avatars);
    }
}
