/*
 * Runs the startup sequence. It initializes the mobile runtime, logs into the back ends and
 * compares the server's required client version with this build. It then loads the game scene
 * additively and waits for the load, for a ready flag and for the welcome popup to close before
 * hiding the loading canvas. Progress is shown as a step counter against TOTAL_STEPS. After boot
 * it records the wall-clock time every 5 seconds and on pause or quit, so a later launch or resume
 * can work out how long the player was away. When re-entered from a prestige, login and the
 * version check are skipped.
 */
using System.Collections;
using GameSparks.Api.Requests;
using PlayFab.ClientModels;
using PlayFab;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EasyMobile;

public class BootGame : MonoBehaviour
{
    /// <summary>
    /// This is the divisor for the progress bar, which fills once this many SetCurrentSteps calls
    /// have run.
    /// </summary>
    public static int TOTAL_STEPS = 26;

    [SerializeField] private GameObject canvasLoading;
    [SerializeField] private TextMeshProUGUI txtDebug;
    [SerializeField] private Image fillLoadingProgress;

    [SerializeField] private GameObject popup_ClientOutDatedNotice;
    [SerializeField] private GameObject popup_WelcomeFromObremex;
    public static int CURRENT_STEPS
    {
        get { return steps; }
    }
    
    /// <summary>
    /// When started as a coroutine, the body runs up to the yield at once, so the counter
    /// increments in the same frame as the StartCoroutine call.
    /// </summary>
    public static IEnumerator SetCurrentSteps(string stepName)
    {
        steps++;
        Debug.Log("BOOT STEP: " + steps +" -> " + stepName);
        yield return null;
    }

    public static bool BootRan = false;
    /// <summary>
    /// Set true from outside this class; DoBootAfterLogin waits on it after the scene finishes
    /// loading.
    /// </summary>
    public static bool ReadyToExecute = false;
    public static bool BootFinished = false;
    public static bool comesFromPrestige = false;

    private bool runOnce = false;
    /// <summary>
    /// The count is static, so it continues across scenes until Awake resets it.
    /// </summary>
    private static int steps = 0;

    private static double timeSinceLastExit = 0L;
    /// <summary>
    /// Seconds between the last saved exit time and the latest CalculateOutTime call; it stays 0
    /// when no exit time was stored.
    /// </summary>
    public static double TimeSinceLastExit => timeSinceLastExit;

    public static string LoadingTextDebug;
    
    private float accumTime = 0f;
    
    private void Awake()
    {
        if (runOnce)
        {
            Destroy(gameObject);
            return;
        }

        popup_WelcomeFromObremex.SetActive(false);
        popup_ClientOutDatedNotice.SetActive(false);
        canvasLoading.SetActive(true);
        
        // Check if game has been initialized
        runOnce = true;

        steps = 0;
        BootFinished = false;
        
        // Initialize and configure runtime if not already done.
        StartCoroutine(SetCurrentSteps("EasyMobile Initialization"));
        if (!RuntimeManager.IsInitialized()) { RuntimeManager.Init(); }
        Application.runInBackground = false;

        ReadyToExecute = false;
        timeSinceLastExit = 0L;
        
        accumTime = 0f;
        
        // COMES FROM PRESTIGE? SAME SESSION -> No need to resolv login again
        if (comesFromPrestige)
        {
            StartCoroutine(DoBootAfterLogin());
            return;
        }
        
        StartCoroutine(SetCurrentSteps("Calculate Out Time"));
        CalculateOutTime();
        DontDestroyOnLoad(this.gameObject);
        
        StartCoroutine(DoBootBeforeLogin());


    }

    private IEnumerator DoBootBeforeLogin()
    {
        // The subscription comes before Login so the result cannot be missed.
        BackEndManager.OnLogin.AddListener(OnLoginGameSpark);
        BackEndManager.Get().Login();
        
        yield break;        
    }

    private void OnLoginGameSpark(bool loginOk)
    {
        if (loginOk)
        {
            BackEndManager.OnGlobalVarsLoaded.AddListener(OnServerVariablesLoaded);
            BackEndManager.Get().GetServerGlobalVariables();
        }
    }

    void OnServerVariablesLoaded()
    {
        // This is to prevent players of older versions who cannot upgrade store to enter the game
        // this is mainly caused by the out-date store in China.
        // this can also be extended to any countries it has block access to the store.
        if (BackEndManager.SERVER_VARIABLES.CLIENT_VERSION <= ClientVariables.CLIENT_VERSION)
        {
            popup_ClientOutDatedNotice.SetActive(false);
            StartCoroutine(DoBootAfterLogin());
        }
        else
        {
            AnalyticsManager.Get().LogEvent("POPUP_CLIENT_OUTDATED");
            popup_ClientOutDatedNotice.SetActive(true);
        }
    }
    
    private IEnumerator DoBootAfterLogin()
    {
        AnalyticsManager.Get().LogEvent("BOOTING_GAME");
        
        // Starts true so the prestige path does not wait. It is set false below when the popup is
        // shown, and the welcome button sets it back.
        bool popUpClosed = true;
        
        // The listener is attached to the button's static event, so a click releases the popup
        // wait further down.
        btn_BootWelcomeDone.OnClicked.AddListener(() =>
        {
            popUpClosed = true;
        });

        if (comesFromPrestige == false)
        {
            popup_WelcomeFromObremex.SetActive(true);
            popUpClosed = false;
        }

        popup_WelcomeFromObremex.SetActive(!popUpClosed);
        
        canvasLoading.SetActive(true);
        BootRan = true;
        
        StartCoroutine(SetCurrentSteps("Loading Game Scene"));
        AsyncOperation asyncOp = null;
        // The additive load keeps this boot scene and its canvas alive alongside GameScene.
        asyncOp = SceneManager.LoadSceneAsync("GameScene", LoadSceneMode.Additive);

        yield return new WaitUntil(() => asyncOp.isDone);

        // The waits happen in order: scene loaded, then ReadyToExecute raised elsewhere, then the
        // welcome popup closed.
        yield return new WaitUntil(() => ReadyToExecute);

        yield return new WaitWhile(() => !popUpClosed);


        BootFinished = true;


        popup_WelcomeFromObremex.SetActive(false);
        canvasLoading.SetActive(false);
    }


    private void Update()
    {
        if (!BootFinished)
        {
            txtDebug.text = "step " + CURRENT_STEPS;
            // For example, 13 steps out of 26 fills the bar halfway.
            fillLoadingProgress.fillAmount = CURRENT_STEPS / (float)TOTAL_STEPS;
            
            return;
        }


        if (GameInstance.IsInitialized())
        {
            accumTime += Time.deltaTime;
            // The exit time is saved every 5 seconds, so an abrupt kill still leaves a recent
            // timestamp.
            if (accumTime >= 5f)
            {
                SaveTime();
                accumTime = 0f;
            }
        }
    }

    private void OnApplicationQuit()
    {
        // Quitting is handled as a pause, which saves the time.
        OnApplicationPause(true);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (!GameInstance.IsInitialized())
            return;
        
        if (pauseStatus)
        {
            GameInstance.Get().OnCustom_ApplicationPause(pauseStatus);
            SaveTime();
        }
        else
        {
            // On resume, the away time is updated before the game instance is notified.
            CalculateOutTime();

            GameInstance.Get().OnCustom_ApplicationPause(pauseStatus);
        }
    }

    public static void CalculateOutTime()
    {
        string strlastTime = PlayerPrefs.GetString("byeTime", "");
        if (string.IsNullOrEmpty(strlastTime) == false)
        {
            // Ticks since year 1 are converted to seconds, the same format SaveTime writes. For
            // example, a stored 1000 with now at 1090 gives 90.
            System.TimeSpan myTimeTicks = new System.TimeSpan(System.DateTime.Now.Ticks);
            double myTimeSeconds = myTimeTicks.TotalSeconds;
            double lastTimeSeconds = double.Parse(strlastTime);
            timeSinceLastExit = myTimeSeconds - lastTimeSeconds;
            // Deleting the key means each stored time is used once.
            PlayerPrefs.DeleteKey("byeTime");
        }
    }

    private void SaveTime()
    {
        System.TimeSpan myTimeTicks = new System.TimeSpan(System.DateTime.Now.Ticks);
        double myTimeSeconds = myTimeTicks.TotalSeconds;
        // The time is stored as a string because PlayerPrefs has no double setter.
        string strMyTime = myTimeSeconds.ToString();

        PlayerPrefs.SetString("byeTime", strMyTime);
    }
}
