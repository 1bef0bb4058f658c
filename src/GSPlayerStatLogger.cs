using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;

/// <summary>
/// Raises the player's lifetime stats on the game server.
/// </summary>
public static class GSPlayerStatLogger
{
    public enum EPlayerStatLogType
    {
        gameStarted,
        prestiges,
        adsWatched
    }

    /// <summary>
    /// Sends INCREASE_PLAYER_STAT with the stat's name under "STAT"; the server adds one to it.
    /// </summary>
    public static void LogEventIncreaseValue(EPlayerStatLogType statType)
    {
        var request = new LogEventRequest();
        request.SetEventKey("INCREASE_PLAYER_STAT");
        request.SetEventAttribute("STAT", statType.ToString());
        request.Send((LogEventResponse response) =>
        {
            if (response.HasErrors)
                Debug.LogError("[GAMESPARK ERROR] stat " + statType + "\n" + response.Errors.JSON);
        });
    }
}
