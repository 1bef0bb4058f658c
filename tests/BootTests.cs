/*
 * Runs the example game as a separate process from scripted commands and checks the order of what
 * it prints. The first test covers a normal boot: login, server variables, loading the game scene,
 * the welcome popup and its three community links, then the first stage. The second passes an
 * extra argument to the game and expects the client-outdated notice and store link to stop the
 * boot before the game scene loads.
 */
using Xunit;

/// <summary>The boot job (issue 8), typed into the started example.</summary>
public class BootTests
{
    [Fact]
    public void BootLogsInLoadsTheGameAndEndsWithTheWelcomePopup()
    {
        // Each "; " becomes a line on the game's input. The three btn_GoToCommunity clicks,
        // numbered 1 to 3, must open the chat, social and forum links in that order, as InOrder
        // checks below.
        var o = GameProcess.Run("wait 2; show; wait 6; show; click btn_GoToCommunity 1; click btn_GoToCommunity 2; " +
                                "click btn_GoToCommunity 3; click btn_BootWelcomeDone; wait 1; show");
        Assert.Contains("[BackEndManager] Playfab Logged In", o);
        var rest = GameProcess.InOrder(o, "DeviceAuthenticationRequest.UserId:", "Sending ask for Server Vars", "Loading Game Scene",
            "txtDebug: step ", "BOOT STEP: 26 -> Ending", "popup_WelcomeFromObremex/btn_BootWelcomeDone",
            "OpenURL: https://community.example/chat", "OpenURL: https://community.example/social",
            "OpenURL: https://community.example/forum", "txt_Stage: Stage: 1");
        // rest is only the output printed after "txt_Stage: Stage: 1", so the loading canvas may
        // appear earlier but must not appear once the first stage is shown.
        Assert.DoesNotContain("BootGame/CanvasLoading", rest);
        Assert.DoesNotContain("EXCEPTION", o);
    }

    [Fact]
    public void OutdatedClientSeesTheNoticeAndTheStoreLink()
    {
        // "--server-version 4" is appended after the data folder and seed arguments that
        // GameProcess.Run always passes.
        var o = GameProcess.Run("wait 5; show; click btn_GoToStore; wait 1", extraArgs: "--server-version 4");
        GameProcess.InOrder(o, "POPUP_CLIENT_OUTDATED", "popup_ClientOutDatedNotice/btn_GoToStore",
            "TAP_GO_STORE_UPDATE", "OpenURL: https://store.example/apps/sample-game");
        // The notice must end the boot, so the game scene is never loaded.
        Assert.DoesNotContain("Loading Game Scene", o);
    }
}
