/*
 * Logs the device into two back ends at once, GameSparks and PlayFab, both keyed on the device's
 * unique identifier. It can then fetch server-side variables. Results flow out through static
 * events: OnLogin carries the GameSparks outcome, and OnGlobalVarsLoaded fires once the server
 * variables and game settings are parsed. Callers subscribe to OnLogin before calling Login, then
 * call GetServerGlobalVariables when it reports success, as the boot sequence does.
 */
using System.Collections;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Events;
using LoginResult = PlayFab.ClientModels.LoginResult;

public class BackEndManager : MonoBehaviour
{
    private static BackEndManager instance;

    [SerializeField] private GameSparksUnity gameSparkUnity;

    /// <summary>
    /// Raised with true on successful GameSparks device authentication and false otherwise. A
    /// failed attempt also sends a new request, which raises the event again when it answers. The
    /// PlayFab outcome is not reported here.
    /// </summary>
    public static readonly UnityEventBool OnLogin = new UnityEventBool();
    public static readonly UnityEvent OnGlobalVarsLoaded = new UnityEvent();

    private string gsUserID = "";

    private bool hasRan = false;

    public string GSUserID => gsUserID;
    
    private static ServerVariables _SERVER_VARIABLES;
    public static ServerVariables SERVER_VARIABLES => _SERVER_VARIABLES;
    
    public static BackEndManager Get()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<BackEndManager>();
        }

        return instance;
    }

    private void Awake()
    {
        if (hasRan)
        {
            // Destroy this object.
            Destroy(gameObject);
            return;
        }

        hasRan = true;
        DontDestroyOnLoad(gameObject);
    }

    public void Login()
    {
        var genID = SystemInfo.deviceUniqueIdentifier;
        
        
        gameSparkUnity.Initialize();

        // The GameSparks request is deferred one frame by the coroutine, after Initialize on the
        // line above. The PlayFab login starts immediately.
        StartCoroutine(DelayedLoginGameSpark());
        
        // Login in playfab
        PlayfabLogin();
    }

    private void PlayfabLogin()
    {
        string uniqueID = SystemInfo.deviceUniqueIdentifier;
        var request = new LoginWithCustomIDRequest
        {
            CustomId = uniqueID,
            CreateAccount = true
        };

        // CreateAccount makes the first login from a device register a new PlayFab account.
        PlayFabClientAPI.LoginWithCustomID(request, loginResult => {
            
            Debug.Log("[BackEndManager] Playfab Logged In");
        
        }, playfabError => {
            
            // Every error reissues the same login immediately, repeating until a call succeeds.
            Debug.Log("[BackEndManager] Playfab ERROR LOGIN: \n" + playfabError.ErrorMessage);
            
            // Lets retry
            PlayfabLogin();

        });
    }

    private IEnumerator DelayedLoginGameSpark()
    {
        yield return null;
        
        var request = new DeviceAuthenticationRequest();
        request.Send(OnLoginResponse);
        
    }

    private void OnLoginResponse(AuthenticationResponse response)
    {
        Debug.Log("[LOGIN GAMESPARK] DeviceAuthenticationRequest.HasErrors:" + response.HasErrors);
        
        if (response.HasErrors)
        {
            Debug.LogError("[LOGIN GAMESPARK] ERROR:" + response.Errors.JSON);
            Debug.LogError("[LOGIN GAMESPARK] RETRYING");

            var r = new DeviceAuthenticationRequest();
            r.Send(OnLoginResponse);
        }

        Debug.Log("[LOGIN] DeviceAuthenticationRequest.UserId:" + response.UserId);

        // The user ID is stored even when the response has errors.
        gsUserID = response.UserId;
        
        BackEndManager.OnLogin.Invoke(!response.HasErrors);
    }
    
    // Used to sync specific data to server
    public void GetServerGlobalVariables()
    {
        Debug.Log("[GAMESPARK] Sending ask for Server Vars");
        var request = new LogEventRequest();
        request.SetEventKey("GET_GLOBAL_VARS");
        
        request.Send((LogEventResponse r) =>
        {
            // On error no event is raised, so listeners waiting on OnGlobalVarsLoaded keep
            // waiting.
            if (r.HasErrors)
            {
                Debug.LogError("[GAMESPARK ERROR]\n" + r.Errors.JSON);
                
                RaiseCriticalConnectionError();
                
                return;
            }
            
            // Both payloads must be present as GSData under these keys. Server variables are
            // stored before the settings are initialized, and only then is the event raised.
            _SERVER_VARIABLES =  JsonUtility.FromJson<ServerVariables>((r.ScriptData.BaseData["SERVER_VARS"] as GSData).JSON);
            AllGameSettings.Initialize((r.ScriptData.BaseData["GAME_SETTINGS"] as GSData).JSON);

            OnGlobalVarsLoaded.Invoke();
        });
    }

    void RaiseCriticalConnectionError()
    {
        
    }
}
