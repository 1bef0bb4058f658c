/*
 * Handles prestige. A stage threshold from AllGameSettings gates it. Performing it turns stage
 * progress into prestige coins, resets finances, Timmies and stages, saves, and reloads the boot
 * scene so the game sets itself up again.
 */
using UnityEngine;


public class PrestigeManager: WMonoSingleton<PrestigeManager>
{
    public void Initialize()
    {
    }

    public bool CanPrestige()
    {
       return GameInstance.Get().ManagerStages.CurrentStage >= AllGameSettings.Get()._GENERAL_.PRESTIGE_UNLOCK_LEVEL;
    }

    public void DoPrestige()
    {
        AnalyticsManager.Get().LogEvent("PRESTIGE_DONE", null);

        // Coins are computed before the stage reset, because CalculateCurrentCoins reads the
        // current stage.
        PlayerFinances.Get().PrestigeCoins += CalculateCurrentCoins();
        PlayerFinances.Get().ResetForPrestige();
        GameInstance.Get().ManagerTimmies.ResetForPrestige();
        GameInstance.Get().ManagerStages.ResetForPrestige();

        GameInstance.Get().SaveGame.Save();
        OnLineEvents.SaveAllData.Invoke();

        GSPlayerStatLogger.LogEventIncreaseValue(GSPlayerStatLogger.EPlayerStatLogType.prestiges);

        StatsContainer.Get().PrestigesDone++;


        // Saved again after the prestige counter has been increased.
        GameInstance.Get().SaveGame.Save();
        CircusSoundManager.Get().StopMusic();

        //reboot
        BootGame.comesFromPrestige = true;
        // Loading BootScene tears down this scene; GameInstance.OnDestroy then clears its static
        // initialized flag.
        UnityEngine.SceneManagement.SceneManager.LoadScene("BootScene");
    }

    public HugeNumber CalculateCurrentCoins()
	{
        // With an unlock level of 100 and stage 125: 125 - 90 = 35, divided by 10 and floored
        // gives 3, and 3^1.7 is about 6.47 before Ceiling. Stages below the unlock level minus 10
        // clamp to 0.
        double relativeStage = (GameInstance.Get().ManagerStages.CurrentStage - (AllGameSettings.Get()._GENERAL_.PRESTIGE_UNLOCK_LEVEL - 10)) / 10;
        relativeStage = System.Math.Max(0, relativeStage);
        relativeStage = System.Math.Floor(relativeStage);
        var baseCal = (HugeNumber) System.Math.Pow(relativeStage, 1.7);

        baseCal.Ceiling();
        return baseCal;
    }
}
