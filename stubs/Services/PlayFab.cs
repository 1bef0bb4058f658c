// Stand-in for the PlayFab SDK (login and analytics): custom-id login succeeds a frame later; each player event is printed as one log line.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public class PlayFabError
    {
        public string ErrorMessage;
    }

    public static class PlayFabClientAPI
    {
        static bool loggedIn;

        public static bool IsClientLoggedIn() => loggedIn;

        /// <summary>
        /// This stub ignores CreateAccount and never calls errorCallback. PlayFab itself returns an
        /// error when CreateAccount is not true and no account has that custom id.
        /// </summary>
        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var id = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(request.CustomId ?? ""))).Substring(0, 16);
            StandIn.Engine.NextFrame(() =>
            {
                loggedIn = true;
                resultCallback?.Invoke(new LoginResult { PlayFabId = id });
            });
        }

        /// <summary>Prints "[Analytics] NAME {body}" and answers ok on the next frame.</summary>
        public static void WritePlayerEvent(WriteClientPlayerEventRequest request, Action<WriteEventResponse> resultCallback, Action<PlayFabError> errorCallback)
        {
            Debug.Log("[Analytics] " + request.EventName + " " + JsonConvert.SerializeObject(request.Body ?? new Dictionary<string, object>()));
            StandIn.Engine.NextFrame(() => resultCallback?.Invoke(new WriteEventResponse()));
        }
    }
}

namespace PlayFab.ClientModels
{
    public class LoginWithCustomIDRequest
    {
        public string CustomId;
        public bool? CreateAccount;
    }

    public class LoginResult
    {
        public string PlayFabId;
    }

    public class WriteClientPlayerEventRequest
    {
        public string EventName;
        public Dictionary<string, object> Body;
    }

    public class WriteEventResponse { }
}
