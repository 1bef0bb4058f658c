/*
 * Boots the game scene. Awake loads boost settings and Timmy configs from Resources, finds the
 * scene managers, then starts a coroutine that sets up each subsystem in a fixed order. Each step
 * is reported to BootGame, after which the coroutine loads the save and waits for offline progress
 * to be calculated. Once the static initialized flag and BootGame.BootFinished are both set,
 * Update ticks the managers every frame and saves on timers. Other code reaches the live component
 * through the static Get. Focus changes are routed into pause handling, which saves on leaving and
 * recalculates offline progress on return.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using Sirenix.OdinInspector;
using DigitalRubyShared;
using UnityEngine.Events;

public class GameInstance : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake only when the boot scene has run; until then Get returns the previous
    /// value or null.
    /// </summary>
    private static GameInstance instance;

    public SpriteAtlas atlas;

    #region Scriptables watchers

    /// <summary>
    /// Loaded from Resources in Awake, replacing any value set in the inspector.
    /// </summary>
    public AllTimmiesSettings AllTimmyConfigs;

    #endregion

    #region Important Managers
    public TimmiesManager ManagerTimmies;
    public FatClownsManager ManagerFatClowns;
    public StagesManager ManagerStages;
    /// <summary>
    /// Parsed in Awake from the JSON text asset at Data/boostSettings, replacing any inspector
    /// value.
    /// </summary>
    public TimmyBoostSettings BoostSettings;
    /// <summary>
    /// Created in Initialize only after every manager is set up, so it is null before then; quit
    /// and pause handling check IsInitialized before saving.
    /// </summary>
    public ASaveGame SaveGame;
    public PoolsManager Pools;

    private OfflineCalculator offlineCalculator;
    public ToysManager ToysController;
    private EffectorsController effectorsController;
    public AchievementsManager achievementsManager;
    #endregion

    #region Helpers
    /// <summary>
    /// Static so IsInitialized can be asked without an instance; true only from the end of save
    /// loading until OnDestroy or the next Awake.
    /// </summary>
    private static bool initialized = false;
    #endregion

    public static GameInstance Get()
	{
        return instance;
	}

	public static bool IsInitialized()
	{
        return initialized;
	}

	private void Awake()
	{
        // Without a prior boot nothing is set up: instance stays unassigned and the coroutine
        // never starts, so Update keeps returning early.
        if (!BootGame.BootRan) {
            return; //boot scene hasn't ran
        }
        initialized = false;

        instance = this;

        UnityEngine.Debug.Log("[GameInstance] Initialize all Managers");

        var boostSettingsText = Resources.Load<TextAsset>("Data/boostSettings");
        BoostSettings = JsonUtility.FromJson<TimmyBoostSettings>(boostSettingsText.text);

        AllTimmyConfigs = Resources.Load<AllTimmiesSettings>("AllTimmiesSettings");
        
        

        ManagerTimmies = FindObjectOfType<TimmiesManager>();
        ManagerFatClowns = FindObjectOfType<FatClownsManager>();
        ManagerStages = FindObjectOfType<StagesManager>();
        Pools = FindObjectOfType<PoolsManager>();
        achievementsManager = FindObjectOfType<AchievementsManager>();
        effectorsController = FindObjectOfType<EffectorsController>();
        PlayerFinances.Get().Initialize();

        // The remaining setup runs as a coroutine so each step can yield to BootGame's step
        // reporting.
        StartCoroutine(Initialize());
    }

    private void OnDestroy()
	{
        // The flag is static and outlives this component, so it must be cleared here, for example
        // when prestige reloads the boot scene.
        initialized = false;
        GlobalEventsCleaner.CleanAllEvents();
	}

	IEnumerator Initialize()
    {
        yield return BootGame.SetCurrentSteps("Ads Initialize");
        AdsManager.Get().Initialize();
        yield return BootGame.SetCurrentSteps("Tutorials Manager");
        TutorialsManager.Get().Initialize();
        yield return BootGame.SetCurrentSteps("Atlas Cacher");
        AtlasCacher.Initialize(atlas);

        UnityEngine.Debug.Log("[GameInstance] Initialize all Managers");

        yield return BootGame.SetCurrentSteps("Effectors Controller");
        BootGame.LoadingTextDebug = "Effectors Controller";
        // Effectors are initialized before toys because ToysController.Initialize later receives
        // this controller.
        effectorsController.Initialize();

        yield return BootGame.SetCurrentSteps("Timmies Manager");
        // Yields what the Timmy manager's Initialize returns, so the stages step waits for it.
        yield return ManagerTimmies.Initialize(AllTimmyConfigs);
        yield return BootGame.SetCurrentSteps("Stages Manager");
        // Stages come before worlds and fat clowns, which both receive ManagerStages.
        ManagerStages.Initialize();
        yield return BootGame.SetCurrentSteps("Worlds Manager");
        WorldsManager.Get().Initialize(ManagerStages);
        yield return BootGame.SetCurrentSteps("FatClowns Manager");
        ManagerFatClowns.Initialize(ManagerStages);
        yield return BootGame.SetCurrentSteps("Prestige Manager");
        PrestigeManager.Get().Initialize();

        yield return BootGame.SetCurrentSteps("Toys Manager");
        // Unlike the other managers, the toys manager is looked up here rather than in Awake.
        ToysController = FindObjectOfType<ToysManager>();
        ToysController.Initialize(effectorsController);

        yield return BootGame.SetCurrentSteps("Audience Manager");
        AudienceManager.Get().Initialize();

        yield return BootGame.SetCurrentSteps("Achievements Manager");
        achievementsManager.Initialize();

        yield return BootGame.SetCurrentSteps("Dambos Manager");
        DambosManager.Get().Initialize();

        yield return BootGame.SetCurrentSteps("Unlocks Manager");
        UnlocksManager.Get().Initialize();

        yield return BootGame.SetCurrentSteps("SuperBoosts Manager");
        SuperBoostsManager.Get().Initialize();

        yield return BootGame.SetCurrentSteps("BreadCrumbs Manager");
        SignalBreadCrumbsManager.Get().Initialize();

        yield return BootGame.SetCurrentSteps("Game Inited");

        // Raised before the save is loaded, so listeners see initialized managers but no saved
        // state yet.
        GameEvents.GameInstanceInitialized.Invoke();

        yield return BootGame.SetCurrentSteps("Loading Game");
        BootGame.LoadingTextDebug = "Loading Game";

        SaveGame = new SaveGameLocal(this); // Select save method
        SaveGame.Load();
        // Polls IsLoading each frame, so loading may finish over several frames.
        yield return new WaitWhile(() => SaveGame.IsLoading()); // Wait for data to be loaded

        GameEvents.GameLoaded.Invoke();

        // From here on Update may tick once BootFinished is also set, and quit and pause saves are
        // allowed.
        initialized = true;

        ManagerTimmies.Tick();

        yield return BootGame.SetCurrentSteps("Sub Panels Initialize");
        yield return BottomSubPanels.Get().InitializeAll();

        yield return BootGame.SetCurrentSteps("Offline Calculation");
        offlineCalculator = new OfflineCalculator(this);
        offlineCalculator.CalculateOnWelcomeBack();

        // The listener sets this captured local, and the WaitUntil below resumes the coroutine
        // once OfflineCalculated has been raised.
        bool wasOfflineCalculated = false;
        GameEvents.OfflineCalculated.AddListener((b) =>
        {
            wasOfflineCalculated = true;
        });
        yield return new WaitUntil(() => wasOfflineCalculated);

        UnityEngine.Debug.Log("[GameInstance] Finish Initialize");
        BootGame.LoadingTextDebug = "Finishing";
        // A fixed two-second pause before music starts.
        yield return new WaitForSeconds(2f);

        yield return BootGame.SetCurrentSteps("Starting Music");
        CircusSoundManager.Get().StartMusic();

        BootGame.ReadyToExecute = true;

        offlineCalculator.ShowPopUp();

        yield return BootGame.SetCurrentSteps("Show Tutorial");

        TutorialsManager.Get().ShowTutorial("tutStartGame", false);

        // Pushes all data once at startup, in addition to the 10-second cadence in Update.
        OnLineEvents.SaveAllData.Invoke();

        GSPlayerStatLogger.LogEventIncreaseValue(GSPlayerStatLogger.EPlayerStatLogType.gameStarted);
        yield return BootGame.SetCurrentSteps("Ending");
        AnalyticsManager.Get().LogEvent("GAME_INITED", null);
    }

    private void Update()
    {
        // Nothing ticks or saves until loading has finished and BootGame reports boot as finished.
        if(!initialized || !BootGame.BootFinished)
		{
            return;
		}

        AdsManager.Get().Tick();
        SignalBreadCrumbsManager.Get().Tick();

        ManagerTimmies.Tick();
        EffectorsController.Get().Tick();
        ToysController.Tick();
        AudienceManager.Get().Tick();
        SuperBoostsManager.Get().Tick();
        ManagerFatClowns.Tick();

        // A local save runs once more than 5 seconds have accumulated. The timer is reset to 0, so
        // the overshoot is dropped rather than carried over.
        saveTimer += Time.deltaTime;
        if (saveTimer > 5)
        {
            saveTimer = 0;
            SaveGame.Save();
        }

        // SaveAllData is raised at 10 seconds or more, a separate timer from the local save.
        cloudSaveTimer += Time.deltaTime;
        if(cloudSaveTimer >= 10)
		{
            cloudSaveTimer = 0;
            OnLineEvents.SaveAllData.Invoke();
		}
    }

	#region Pause Logic EXPERIMENTAL
	private void OnApplicationQuit()
	{
        // Nothing is saved before the save has loaded.
        if (IsInitialized()) SaveGame.Save();
	}

    //gets called only when game is ready
	public void OnCustom_ApplicationPause(bool pauseStatus)
	{
		if (!IsInitialized())
		{
            return; //game is not loaded - skip this
		}

        // isPaused makes each transition run once, so repeated focus-loss calls do not save or log
        // twice.
        if (pauseStatus && !isPaused)
		{
            isPaused = true;
            AnalyticsManager.Get().LogEvent("PAUSE_OUT", null);
            SaveGame.Save();
        }
        else if(!pauseStatus && isPaused)
		{
            isPaused = false;
            AnalyticsManager.Get().LogEvent("PAUSE_BACK", null);
            // When returning from an ad, open popups are kept and no offline popup is shown; the
            // ad manager is notified instead, but offline progress is still recalculated.
            if (!AdsManager.Get().IsShowingAd)
            {
                PopUpsManager.Get().CloseAll();
                offlineCalculator.CalculateOnWelcomeBack();
                offlineCalculator.ShowPopUp();
            }
            else
            {
                AdsManager.Get().OnCameBackFromPauseAd();
                offlineCalculator.CalculateOnWelcomeBack();
            }
        }
        
	}

    public void Simulate_SkipHours(float hours)
	{
        var timeOfDayNow = new System.TimeSpan(System.DateTime.Now.Ticks);
        // Backdates the stored leave time: skipping 2 hours writes the current seconds value minus
        // 7200.
        double totalseconds = timeOfDayNow.TotalSeconds - hours * 60 * 60;

        PlayerPrefs.SetString("byeTime", totalseconds.ToString());
        // BootGame recomputes the time away from byeTime before offline progress is recalculated;
        // no popup is shown here.
        BootGame.CalculateOutTime();
        offlineCalculator.CalculateOnWelcomeBack();
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        // Losing focus counts as pausing and regaining it as resuming.
        OnCustom_ApplicationPause(!hasFocus);
    }

	#endregion
	private bool isPaused = false;
    private float saveTimer;
    private float cloudSaveTimer;
}
