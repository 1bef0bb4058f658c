/*
 * Works out what the player earned while away and reports it. CalculateOnWelcomeBack starts a
 * coroutine that turns the capped time away and the current damage per second into a damage total.
 * That damage clears whole stages on the live stage manager. Whatever is left becomes gold for the
 * partly cleared stage, and the total is paid out. The results stay in stagesAdvanced,
 * totalGoldEarned and damageDealtToDisplay, which ShowPopupRoutine reads five frames after
 * ShowPopUp is called, so the calculation must be started first and finish within that wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OfflineCalculator 
{
    private GameInstance gameInstance;
    private int stagesAdvanced;
    private HugeNumber totalGoldEarned;
    private HugeNumber damageDealtToDisplay;

    public OfflineCalculator(GameInstance gameInstance)
    {
        this.gameInstance = gameInstance;
    }

    public void ShowPopUp()
    {
        CoroutinesRunner.Get().StartCoroutine(ShowPopupRoutine());
    }

    private IEnumerator ShowPopupRoutine()
    {
        //wait for calcs
        for (int i = 0; i < 5; i++)
        {
            // Five empty frames; DoWelcomeBack waits one frame and then runs to its end without
            // yielding again.
            yield return null;
        }

        // The popup is only shown when offline gold was earned; nothing is shown for a zero
        // result. Checked after the wait, since on resume the calculation is still running.
        if (!totalGoldEarned.IsZero())
            GameEvents.ShowOfflinePopUp.Invoke(stagesAdvanced,totalGoldEarned, damageDealtToDisplay);
        else
            Debug.Log("[OfflineCalculator] No AFK Money");
    }

    public void CalculateOnWelcomeBack()
    {
        CoroutinesRunner.Get().StartCoroutine(DoWelcomeBack());
    }

    private IEnumerator DoWelcomeBack()
    {
        yield return null;

        // Reset first so that an early exit below leaves zero gold and ShowPopupRoutine shows
        // nothing.
        totalGoldEarned = HugeNumber.Zero();

        if (BootGame.TimeSinceLastExit == 0)
        {
            GameEvents.OfflineCalculated.Invoke(false);
            yield break;
        }

        if (gameInstance.ManagerTimmies.DmgPerSecond.IsZero())
        {
            GameEvents.OfflineCalculated.Invoke(false);
            yield break;
        }

        double timeSinceAway = BootGame.TimeSinceLastExit;
        // Offline time counts for at most one hour.
        if (timeSinceAway > 3600)
            timeSinceAway = 3600;

        HugeNumber damageDealt = gameInstance.ManagerTimmies.DmgPerSecond * timeSinceAway;
        // Example: 100 dps away for two hours is capped to 3600 s, giving 360000, and a divisor of
        // 10 leaves 36000.
        damageDealt /= AllGameSettings.Get()._GENERAL_.OFFLINE_DIVISOR;

        damageDealtToDisplay = damageDealt;

        var stageManager = gameInstance.ManagerStages;


        int stageNo = stageManager.CurrentStage;
        HugeNumber totalStageHealth = stageManager.TotalHealthForStageWithBoss(stageNo);


        stagesAdvanced = 0;


        //see if we could beat the boss with our dps
        float t = GameInstance.Get().ManagerFatClowns.GetTimeToBeatBoss();
        HugeNumber dmg = HugeNumber.GetCloneOf(GameInstance.Get().ManagerTimmies.DmgPerSecond);
        HugeNumber dmgInTime = t * dmg;
        HugeNumber boosHP = stageManager.CalculateHealthForBoss(stageNo);
        // A stage is only cleared offline if the current dps would beat its boss within the boss
        // time limit; dmgInTime stays fixed while boss health is recomputed for each new stage.
        bool youCanBeatBoss = dmgInTime.BiggerOrEqualsThan(boosHP);

        // Stops at the max stage, at a boss too strong for the current dps, or when the leftover
        // damage no longer covers a whole stage including its boss.
        while (stageManager.CurrentStage < stageManager.MaxStage && youCanBeatBoss && damageDealt.BiggerOrEqualsThan(totalStageHealth))
        {
            stagesAdvanced++;
            damageDealt -= totalStageHealth;
            stageManager.IncreaseStages(1, false);


            stageNo = stageManager.CurrentStage;
            totalStageHealth = stageManager.TotalHealthForStageWithBoss(stageNo);

            totalGoldEarned += stageManager.CalculateGoldForFullStage(stageNo);


            //see if we can beat the new boss
            boosHP = stageManager.CalculateHealthForBoss(stageNo);
            youCanBeatBoss = dmgInTime.BiggerOrEqualsThan(boosHP);
        }

        HugeNumber singleBarHealth = stageManager.CalculateHealthForStage(stageNo);
        HugeNumber goldOfFullStage = stageManager.CalculateGoldForSubStage(stageNo, false);
        // Leftover damage as a multiple of one bar's health: 150 left against 100 health gives
        // 1.5, which earns 1.5 times the sub-stage gold.
        HugeNumber currentProcent = damageDealt / singleBarHealth;
        HugeNumber goldForCurrentStage = goldOfFullStage * currentProcent;

        // Gold for the partial stage is capped at 3600 times one sub-stage's gold.
        HugeNumber goldLimit = goldOfFullStage * 3600;
        if (goldForCurrentStage.BiggerThan(goldLimit))
            goldForCurrentStage = goldLimit;


        totalGoldEarned += goldForCurrentStage;


        PlayerFinances.Get().AddMoney(totalGoldEarned);

        GameEvents.OfflineCalculated.Invoke(true);
    }
}
