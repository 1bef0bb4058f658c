/*
 * Runs the clown sequence for the stage system. Initialize creates the shared FatClownData, finds
 * the LootHat and subscribes to stage, boss, load, completion and hat events. SpawnClown fills the
 * data from StagesManager and hands it to the actor. The actor's OnCompleted drives
 * OnClownCompleted, which pays gold, advances substages and spawns the next clown. The owner must
 * call Tick every frame to run the boss countdown, which is paused while the loot hat is shown.
 */
using System;

using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using Number = System.String;
using GameSparks.Core;
using Debug = UnityEngine.Debug;


public class FatClownsManager : MonoBehaviour
{
    private FatClownData clownData;
    
    public FatClownData ClownData => clownData;

    public FatClownActor CurrentClown;
    public LootHat hatController;
    private bool hatIsPresent = false;
    
    private float bossTimer;
    public float BossTimer => bossTimer;
    
    public float GetTimeToBeatBoss()
    {
        return AllGameSettings.Get()._CLOWNS_.TIME_TO_BEAT_BOSS;
    }

    public void Initialize(StagesManager stagesManager)
    {
        clownData = new FatClownData();
        
        StagesManager.Get().OnNewStage.AddListener(this.OnNextStage);

        hatController = FindObjectOfType<LootHat>();
        hatController.Initialize(stagesManager);
        
        GameEvents.OnGoBossClicked.AddListener(this.OnBoss_FlightClicked);
        GameEvents.OnBossCancelClicked.AddListener(this.OnBoss_CancelClicked);
        // GameLoaded and OnNewStage share the same handler, so both spawn a fresh clown.
        GameEvents.GameLoaded.AddListener(this.OnNextStage); //Spawn the first clown when game loads
        CurrentClown.OnCompleted.AddListener(this.OnClownCompleted);
        GameEvents.OnLootHatFinished.AddListener(OnHatRewardTaken);
    }

    private void OnNextStage()
    {
        SpawnClown();
    }

    private void OnBoss_CancelClicked()
    {
        FailBoss();
    }

    /// <summary>
    /// AutoKill ends the boss without gold. Its later OnCompleted enters the no-gold branch of
    /// OnClownCompleted, which advances a substage and spawns again.
    /// </summary>
    private void FailBoss()
    {
        StagesManager.Get().OnBoss_Failed();
        CurrentClown.AutoKill();
        TutorialsManager.Get().ShowTutorial("tutBossFailed", false);
    }

    private void OnBoss_FlightClicked()
    {
        // Acts only while the boss is blocked. The current clown is then auto-killed so the boss
        // clown can be spawned.
        if (StagesManager.Get().IsBossBlocked) 
        {
            StagesManager.Get().OnBoss_ClickedToStart();
            CurrentClown.AutoKill();
        }
    }
    
    
    
    private void SpawnClown()
    {
        SetupDataForNewClown();

        CurrentClown.InitializeWithData(clownData);

        if (StagesManager.Get().IsFightingBoss)
        {
            // The boss timer restarts from the configured limit at each boss spawn.
            bossTimer = GetTimeToBeatBoss();
            GameEvents.OnBossStarted.Invoke();
            CircusSoundManager.Get().PlaySFX_ClownLaugh();
        }
    }

    public void Tick()
    {
        if (StagesManager.Get().IsFightingBoss && !hatIsPresent)
        {
            // The timer uses Time.deltaTime, so Tick must run once per frame.
            bossTimer -= Time.deltaTime;
            var timeExpired = bossTimer <= 0f;

            if (timeExpired)
            {
                var eventParams = new Dictionary<string, object>()
                {
                    {"STAGE", StagesManager.Get().CurrentStage},
                };

                AnalyticsManager.Get().LogEvent("BOSS_FAILED", eventParams);

                FailBoss();
            }
        }
        
        if (hatIsPresent)
        {
            // Called every frame while the hat is shown, so the clown stays at zero scale.
            CurrentClown.StayOut();
        }

    }


    public void OnClownCompleted()
    {
        // Auto-killed clowns still count as kills and move to the next substage, but grant no gold
        // and raise no kill event.
        if (!CurrentClown.ShouldGiveGold)
        {
            StatsContainer.Get().ClownsKilled++;
            StagesManager.Get().IncreaseSubStages(1);
            SpawnClown();
            return;
        }
        
        HugeNumber moneyToGrant = clownData.MoneyToGrant;
        // The gold is the base gold times the clown-gold effector, the all-gold effector and the
        // golden multiplier. For example, 100 × 2 × 1.5 × 1 = 300.
        moneyToGrant = moneyToGrant * EffectorsController.Get().GetValue(EEffectorMathsType.AllClownsGold);
        moneyToGrant = moneyToGrant * EffectorsController.Get().GetValue(EEffectorMathsType.AllGold);
        moneyToGrant = moneyToGrant * CurrentClown.GoldMultiplier;
        
        ClownCoinsLauncher.Get().LaunchCoins(moneyToGrant);
        StatsContainer.Get().ClownsKilled++;
        
        bool superBoss = StagesManager.Get().IsCurrentSubStageSuperBoss();
        bool isBoss = StagesManager.Get().IsCurrentSubstageBoss();
                
        
        // A super boss at the highest reached stage brings up the loot hat and stops timmy
        // launches. AutoKill then removes the clown, and its completion comes back through the
        // no-gold branch.
        if (superBoss && StagesManager.Get().MaxStage == StagesManager.Get().CurrentStage)
        {
            hatIsPresent = true;
            StatsContainer.Get().BossClownsKilled++;
            GameEvents.OnClownKilled.Invoke(false,false);
            GameInstance.Get().ManagerTimmies.LaunchEnabled = false;
            hatController.Show();
            CurrentClown.AutoKill();
            return;
        }
        else if (isBoss || superBoss)
        {
            StatsContainer.Get().BossClownsKilled++;
            GameEvents.OnClownKilled.Invoke(true,false);
            StagesManager.Get().OnBoss_Defeated();
            
            var eventParams = new Dictionary<string, object>()
            {
                {"STAGE", StagesManager.Get().CurrentStage},
                {"TOTAL_BOSS_KILLED", StatsContainer.Get().BossClownsKilled}
            };
            
            AnalyticsManager.Get().LogEvent("CLOWN_BOSS_KILLED", eventParams);
            SpawnClown();

            return;
        }
        
        GameEvents.OnClownKilled.Invoke(false,false);
        StagesManager.Get().IncreaseSubStages(1);
        SpawnClown();
    }
    
    
    private void SetupDataForNewClown()
    {
        int currentStage = StagesManager.Get().CurrentStage;

        // Health is reset before the new target is set, so the ratio is computed against the
        // previous target, which still gives 0.
        clownData.CurrentHealth = new HugeNumber(0);
        clownData.IsBoss = StagesManager.Get().IsCurrentSubstageBoss();

        HugeNumber newClownHealth = StagesManager.Get().CalculateHealthForStage(currentStage);
        
        if(clownData.IsBoss == true)
        {
            newClownHealth = StagesManager.Get().CalculateHealthForBoss(currentStage);
        }
        clownData.TargetHealth = newClownHealth;
        // The boss flag is passed so that boss gold can differ from normal substage gold.
        clownData.MoneyToGrant = StagesManager.Get().CalculateGoldForSubStage(currentStage, clownData.IsBoss);
        
       
    }

    /// <summary>
    /// Hides the hat and re-enables launches. FinishWorld runs before SpawnClown, so the new clown
    /// uses the post-world stage data.
    /// </summary>
    public void OnHatRewardTaken()
    {
        
        hatIsPresent = false;
        GameInstance.Get().ManagerTimmies.LaunchEnabled = true;

        StagesManager.Get().FinishWorld();

        SpawnClown();
        
        TelonController.Get().Hide();
        CircusSoundManager.Get().StartMusic();
    }
}
