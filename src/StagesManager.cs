/*
 * Tracks progress through stages and their substages, each stage ending in a boss fight. It
 * derives clown health and gold from the stage number and AllGameSettings. Stage advances made by
 * Initialize, debug skips and boss wins go through IncreaseStages. That method resets the substage
 * to 1, recomputes the substage count, raises OnNewStage unless the advance is offline, and
 * records a new max stage. Boss outcome methods set the fight and blocked flags. State is saved
 * and restored as a ClownStagesSaveObject, and prestige resets everything except the max stage.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


public class StagesManager : MonoBehaviour, ISaveableRoot, IPrestigeResteable
{
    #region Default

    /// <summary>
    /// Set in OnEnable and cleared in OnDestroy, so Get returns null once the component is
    /// destroyed.
    /// </summary>
    private static StagesManager instance;

    public readonly UnityEvent OnNewStage = new UnityEvent();
    public readonly UnityEvent OnMaxStageSurpased = new UnityEvent();

    private int currentStage;
    private int currentSubStage;
    private int totalSubStage;

    private int maxStage;
    /// <summary>
    /// Set by a lost boss fight and stops substage progress until the fight is restarted or won.
    /// </summary>
    private bool isBossBlocked;
    private bool isFightingBoss;

    public static StagesManager Get()
    {
        return instance;
    }

    public int CurrentStage
    {
        get
        {
            return currentStage;
        }
    }

    public int CurrentSubStage
    {
        get
        {
            return currentSubStage;
        }
    }

    public int TotalSubStage
    {
        get
        {
            return totalSubStage;
        }
    }

    public int MaxStage
    {
        get
        {
            return maxStage;
        }
    }

    public bool IsBossBlocked
    {
        get
        {
            return isBossBlocked;
        }
    }

    public bool IsFightingBoss
    {
        get
        {
            return isFightingBoss;
        }
    }
    #endregion

    private void OnEnable()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public bool IsAnyTypeOfBoss()
	{
        return IsCurrentSubstageBoss() || IsCurrentSubStageSuperBoss();
    }

    public bool IsCurrentSubstageBoss()
    {
        return isFightingBoss;
    }


    public bool IsCurrentSubStageSuperBoss()
    {
        return IsSuperBossStage(currentStage) && IsCurrentSubstageBoss();
    }

    public int GetWorldNumber()
	{
        // With SUPER_BOSS_EACH_STAGES at 10, stage 10 is world 1 and stage 11 is world 2, so each
        // world ends on its super boss stage.
        return (int)System.Math.Ceiling((double)currentStage / (double)AllGameSettings.Get()._GENERAL_.SUPER_BOSS_EACH_STAGES);
    }

    public void Initialize()
    {
        currentStage = 0; // IncreaseStages will set this to 1 again
        IncreaseStages(1);
    }

    public void DebugSkipStage()
    {
        IncreaseStages(1);
    }

    private bool IsSubstageBoss()
    {
        return isFightingBoss ;
    }

    private bool IsSuperBossStage(int stage)
	{
        // With a setting of 10, stages 10, 20 and 30 are super boss stages.
        return stage % AllGameSettings.Get()._GENERAL_.SUPER_BOSS_EACH_STAGES == 0;
	}

    public void IncreaseSubStages(int amount)
       
	{
        // While blocked, substage gains are ignored until OnBoss_ClickedToStart or OnBoss_Defeated
        // clears the flag.
        if(isBossBlocked)
		{
            return;
		}

        currentSubStage += amount;


        // Going past the last substage starts the boss: with 5 substages, 5 + 1 = 6 is stepped
        // back to 5 and the fight flag is set.
        if (currentSubStage > totalSubStage)
        {
            currentSubStage--; 
            isFightingBoss = true;
        }
    }

    public void OnBoss_Failed()
	{
        isBossBlocked = true;
        isFightingBoss = false;
        GameEvents.OnBossFailed.Invoke();
	}

    public void OnBoss_Defeated()
	{
        isBossBlocked = false;
        isFightingBoss = false;
        IncreaseStages(1);
	}

    public void OnBoss_ClickedToStart()
	{
        // Clears both flags; the substage is still at its last value, so the next
        // IncreaseSubStages sets the fight flag again.
        isBossBlocked = false;
        isFightingBoss = false;
    }

    public void FinishWorld()
    {
        OnBoss_Defeated();
        GameEvents.OnWorldFinished.Invoke();
    }

    public void IncreaseStages(int amount, bool fromOffline = false)
    {
        currentStage += amount;
        currentSubStage = 1; // We also increased stage so we need to set substage to 1
        totalSubStage = GetSubStagesForStage(CurrentStage);

        // Offline advances skip OnNewStage, but a new max stage still raises OnMaxStageSurpased.
        if (!fromOffline)
        {
            OnNewStage.Invoke();
        }

        if (currentStage > maxStage)
        {
            maxStage = currentStage;
            StatsContainer.Get().MaxLevelReached = maxStage;
            OnMaxStageSurpased.Invoke();
        }
    }

    private int GetSubStagesForStage(int stage)
    {
        // stage / 1000 is integer division, so stage 2500 gives 2 * 5 = 10 bonus substages.
        var bonusSubstages = Mathf.Floor(stage / 1000) * 5;

        var baseSubstages = 5;

        var cfg = AllGameSettings.Get()._STAGES_;
        // Every entry whose Level is at or below the stage overwrites the base, so the last match
        // in array order wins; if none match, the base stays 5.
        for (int i = 0; i < cfg.qtyClowns.Length; i++)
        {
            if (stage >= cfg.qtyClowns[i].Level)
            {
                baseSubstages = cfg.qtyClowns[i].Qty;
            }
        }

        return baseSubstages + (int)bonusSubstages;
    }

    public HugeNumber CalculateGoldForFullStage(int stage)
	{
        // All substages but the last count as regular clowns, and the last is the boss.
        var substagesToPass = GetSubStagesForStage(stage) - 1;

        return CalculateGoldForSubStage(stage, false) * substagesToPass + CalculateGoldForSubStage(stage, true);
    }

    public HugeNumber CalculateGoldForSubStage(int stage, bool isBoss = false)
    {
        double baseMod = 1;
        double clownBaseMod = 1;
        double finalModifier = 1;
        double mediumModifier = 1;

        double bossBaseMod = 3;
        double superBossStageMod = 3;

        // Gold is 0.004 of the boss health for the given stage plus a term from CurrentStage
        // capped at 150, e.g. 0.0002 * 150 = 0.03 from stage 150 upward.
        HugeNumber results = CalculateHealthForBoss(stage) * 0.004 + (HugeNumber)0.0002 * HugeNumber.Min((HugeNumber)CurrentStage, (HugeNumber)150);
        results *= finalModifier;
        results *= mediumModifier;
        // With the other modifiers at 1, a regular substage keeps the base value, a boss gets x3,
        // and a boss on a super boss stage gets x9.
        results *= isBoss ? clownBaseMod : baseMod;
        if (isBoss)
        {
            results *= bossBaseMod;
            if (IsSuperBossStage(stage))
            {
                results *= superBossStageMod;
            }
        }
        return results;

    }

    public HugeNumber TotalHealthForStageWithBoss(int stage)
	{
        var substagesToPass = GetSubStagesForStage(stage) - 1;
        return CalculateHealthForStage(stage) * substagesToPass + CalculateHealthForBoss(stage);
    }

    public HugeNumber CalculateHealthForStage(int stage)
	{
        double healthFloor = AllGameSettings.Get()._CLOWNS_.HEALTH_FLOOR;
        double healthBase1 = AllGameSettings.Get()._CLOWNS_.HEALTH_BASE_1;
        double healthBite2 = AllGameSettings.Get()._CLOWNS_.HEALTH_BASE_2;

        double healthExpStage = AllGameSettings.Get()._CLOWNS_.HEALTH_EXP_STAGE;
        // With HEALTH_EXP_STAGE at 100 and stage 120: floor * base1^100 * base2^20; below the
        // threshold, the second power is base2^0 = 1.
        return (HugeNumber)healthFloor * HugeNumber.Pow(healthBase1, System.Math.Min(stage, healthExpStage)) * HugeNumber.Pow(healthBite2, System.Math.Max(stage - healthExpStage, 0));

    }

    public HugeNumber CalculateHealthForBoss(int stage)
    {

        double superBossMod = IsSuperBossStage(stage) ? 2 : 1;

        // stage / 200 is integer division: stage 450 gives 1.5^2 = 2.25, and stage 600 gives
        // 3.375, which is capped at 3. Super boss stages double the result.
        return ((HugeNumber)AllGameSettings.Get()._CLOWNS_.HEALTH_BOSS_) * CalculateHealthForStage(stage) * System.Math.Min(3, 
            HugeNumber.Pow(1.5f, stage / 200).ToDouble())* superBossMod;
    }

    public object GetSaveObject()
    {
        return new ClownStagesSaveObject()
        {
            Stage = CurrentStage,
            SubStage = currentSubStage,
            MaxStage = maxStage
        };
    }

    public void LoadFromJSONString(string saveString)
    {
        ClownStagesSaveObject saveObject = JsonUtility.FromJson<ClownStagesSaveObject>(saveString);

        // The saved max stage comes first, so landing on the saved stage is no new high.
        maxStage = saveObject.MaxStage;

        currentStage = saveObject.Stage - 1; // Since next method will increase it by 1 again ;p
        IncreaseStages(1, true);

        currentSubStage = 1;
    }

    public void ResetForPrestige()
	{
        // Stage, substage, substage total and boss state reset; max stage stays as it was.
        currentStage = 1;
        currentSubStage = 1;
        // Set directly without IncreaseStages, so neither OnNewStage nor OnMaxStageSurpased fires
        // on prestige.
        totalSubStage = GetSubStagesForStage(currentStage);
        isBossBlocked = false;
        isFightingBoss = false;
    }
}
