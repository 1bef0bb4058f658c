/*
 * Builds the boot scene's objects in code. A BootGame driver gets a loading canvas holding the
 * debug text, the progress fill and two popups; a BackEndManager and a CircusSoundManager are
 * built as separate roots. Each created object or component goes to its owner through Kit.Set
 * under the owner's field name, so every string has to match the field it fills. Popup buttons are
 * wired by BtnOn, which puts the logic component on the button and registers a persistent call to
 * a method named by string.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// BootScene as the editor holds it: the boot driver with its loading canvas and popups, the back end
/// and the sound manager (all three keep themselves with DontDestroyOnLoad).
/// </summary>
public static class BootScene
{
    public static void Build()
    {
        var boot = Kit.Comp<BootGame>("BootGame");
        // The canvas is a child of the boot object, so the loading UI and both popups share the
        // boot object's lifetime.
        var canvas = Kit.Comp<Canvas>("CanvasLoading", boot.transform);
        Kit.Set(boot, "canvasLoading", canvas.gameObject);
        Kit.Set(boot, "txtDebug", Kit.Comp<TextMeshProUGUI>("txtDebug", canvas.transform));
        Kit.Set(boot, "fillLoadingProgress", Kit.Comp<Image>("fillLoadingProgress", canvas.transform));

        var outdated = Kit.Obj("popup_ClientOutDatedNotice", canvas.transform);
        Kit.Comp<TextMeshProUGUI>("txtNotice", outdated.transform).text = "A new version is available. Please update the game.";
        BtnOn<btn_GoToStore>("btn_GoToStore", outdated.transform, "OnClick");
        Kit.Set(boot, "popup_ClientOutDatedNotice", outdated);

        var welcome = Kit.Obj("popup_WelcomeFromObremex", canvas.transform);
        Kit.Comp<TextMeshProUGUI>("txtWelcome", welcome.transform).text = "Welcome to the circus! Join our community.";
        // Three buttons with the same name go under the welcome popup. Each carries its own
        // btn_GoToCommunity and is told apart only by the communityType value set on it.
        foreach (var type in new[] { ECommunityType.Discord, ECommunityType.Facebook, ECommunityType.Reddit })
            Kit.Set(BtnOn<btn_GoToCommunity>("btn_GoToCommunity", welcome.transform, "OnClick"), "communityType", type);
        // The done button is handed the whole welcome popup as its allContainer.
        Kit.Set(BtnOn<btn_BootWelcomeDone>("btn_BootWelcomeDone", welcome.transform, "OnClick"), "allContainer", welcome);
        Kit.Set(boot, "popup_WelcomeFromObremex", welcome);

        var backEnd = Kit.Comp<BackEndManager>("BackEndManager");
        Kit.Set(backEnd, "gameSparkUnity", Kit.Comp<GameSparksUnity>("GameSparksUnity", backEnd.transform));

        var sound = Kit.Comp<CircusSoundManager>("CircusSoundManager");
        // Lengths are in seconds: the music is an 8 s start, a 32 s loop and a 6 s end.
        Kit.Set(sound, "clipBGMusic_Start", Clip("bg_music_start", 8f));
        Kit.Set(sound, "clipBGMusic_Loop", Clip("bg_music_loop", 32f));
        Kit.Set(sound, "clipBGMusic_End", Clip("bg_music_end", 6f));
        // Arrays hold interchangeable variants of one sound, two each here.
        Kit.Set(sound, "clownSwapSounds", new[] { Clip("sfx_clown_swap_1", 0.5f), Clip("sfx_clown_swap_2", 0.5f) });
        Kit.Set(sound, "clownLaughSounds", new[] { Clip("sfx_clown_laugh_1", 1.5f), Clip("sfx_clown_laugh_2", 1.5f) });
        Kit.Set(sound, "clipSFXSimpleClaps", Clip("sfx_claps", 2f));
        Kit.Set(sound, "clipSFX_HostTap", Clip("sfx_host_tap", 0.2f));
        Kit.Set(sound, "clipSFX_CoinsDrop", Clip("sfx_coins_drop", 1f));
        Kit.Set(sound, "clipSFX_TabAndButtons", Clip("sfx_tab", 0.2f));
        Kit.Set(sound, "clipSFX_CashIn", Clip("sfx_cash_in", 1f));
        Kit.Set(sound, "clip_DrumsRolls_Start", Clip("sfx_drums_roll", 3f));
        Kit.Set(sound, "clip_DrumsRolls_Finishes", new[] { Clip("sfx_drums_finish_1", 1f), Clip("sfx_drums_finish_2", 1f) });
    }

    /// <summary>A button object carrying T, its onClick wired to T's method (as the editor wires it).</summary>
    public static T BtnOn<T>(string name, Transform parent, string method) where T : Component
    {
        // Null target and method are passed, so the click wiring comes only from the persistent
        // call below.
        var b = Kit.Btn(name, parent, null, null);
        var c = b.gameObject.AddComponent<T>();
        // The call targets the component just added, so the named method must exist on T. Because
        // it is a string, renaming that method breaks this wiring without a compile error.
        b.onClick.AddPersistentCall(c, method);
        return c;
    }

    /// <summary>A silent clip of the given length (the game's sound files are not here).</summary>
    static AudioClip Clip(string name, float seconds) => new AudioClip { name = name, length = seconds };
}
