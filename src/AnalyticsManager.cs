/*
 * Sends named gameplay events to PlayFab as player events, tagging each with the GameSparks user
 * ID and the app version. Events are dropped silently while PlayFab is not logged in or while
 * BlockRequests is set.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class AnalyticPlayerStatsObject
{

}

public class AnalyticsManager
{
    private static AnalyticsManager instance;

    public static bool BlockRequests = false;
    
    public static AnalyticsManager Get()
    {
        if (instance == null)
        {
            instance = new AnalyticsManager();
        }

        return instance;
    }

    public void LogEvent(string ID, System.Collections.Generic.Dictionary<string, object> data = null)
    {
        if (!PlayFabClientAPI.IsClientLoggedIn() || BlockRequests)
            return;
        
        if (data == null)
            data = new System.Collections.Generic.Dictionary<string, object>();
        
        // These keys are added to the caller's own dictionary, and Dictionary.Add throws if it
        // already holds "GS_ID" or "Version".
        data.Add("GS_ID", BackEndManager.Get().GSUserID);
        data.Add("Version", Application.version);

        var request = new WriteClientPlayerEventRequest
        {
            Body = data,
            EventName = ID
        };

        PlayFabClientAPI.WritePlayerEvent(request, result => { }, error =>
        {
            Debug.LogError("Playfab LogEvent Error: " + error.ErrorMessage);
        });
    }
}
