// Stand-in for the GameSparks SDK and its game server: device login, and LogEvent requests answered a frame later
// by a local server whose data is stubs/Services/GameServerData.json (copied to the output as GameServerData.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using GameSparks.Api.Responses;
using GameSparks.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>The SDK's scene component; requests are answered once it is initialized.</summary>
public class GameSparksUnity : MonoBehaviour
{
    public void Initialize()
    {
        GameSparks.GameServer.Connected = true;
    }
}

namespace GameSparks
{
    /// <summary>The stand-in game server.</summary>
    internal static class GameServer
    {
        internal static bool Connected;

        /// <summary>Answers the request on the next frame, as a network answer would come.</summary>
        internal static void Answer<T>(Action<T> callback, Func<T> answer) where T : GSTypedResponse, new()
        {
            StandIn.Engine.NextFrame(() =>
            {
                var r = Connected ? answer() : new T { Errors = new GSData(new Dictionary<string, object> { { "error", "timeout" } }) };
                callback?.Invoke(r);
            });
        }

        /// <summary>The user id of this device (24 hex digits, from SystemInfo.deviceUniqueIdentifier).</summary>
        internal static string UserId()
        {
            var hash = MD5.HashData(Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier));
            return Convert.ToHexString(hash).Substring(0, 24).ToLowerInvariant();
        }

        internal static LogEventResponse LogEvent(string key, Dictionary<string, object> attributes)
        {
            // Only GET_GLOBAL_VARS returns data here; every other event is logged and answered
            // with empty ScriptData. On GameSparks, an event's ScriptData is whatever its cloud
            // code sets.
            if (key != "GET_GLOBAL_VARS")
            {
                Debug.Log("[GameServer] event " + key + " " + JsonConvert.SerializeObject(attributes));
                return new LogEventResponse { ScriptData = new GSData(new Dictionary<string, object>()) };
            }
            var data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameServerData.json")));
            if (StandIn.Settings.ServerClientVersion.HasValue)
                data["SERVER_VARS"]["CLIENT_VERSION"] = StandIn.Settings.ServerClientVersion.Value;
            return new LogEventResponse { ScriptData = (GSData)GSData.From(data) };
        }
    }
}

namespace GameSparks.Core
{
    /// <summary>Server data: nested objects are GSData.</summary>
    public class GSData
    {
        readonly Dictionary<string, object> data;

        public GSData(IDictionary<string, object> data) { this.data = new Dictionary<string, object>(data); }

        public IDictionary<string, object> BaseData => data;

        public string JSON => JsonConvert.SerializeObject(Plain(this));

        static object Plain(object v) =>
            v is GSData g ? g.data.ToDictionary(kv => kv.Key, kv => Plain(kv.Value))
            : v is List<object> l ? l.Select(Plain).ToList()
            : v;

        internal static object From(JToken t) =>
            t is JObject o ? new GSData(o.Properties().ToDictionary(p => p.Name, p => From(p.Value)))
            : t is JArray a ? a.Select(From).ToList()
            : ((JValue)t).Value;
    }
}

namespace GameSparks.Api.Responses
{
    public class GSTypedResponse
    {
        public GSData Errors { get; internal set; }
        public bool HasErrors => Errors != null;
    }

    public class AuthenticationResponse : GSTypedResponse
    {
        public string UserId { get; internal set; }
    }

    public class LogEventResponse : GSTypedResponse
    {
        public GSData ScriptData { get; internal set; }
    }
}

namespace GameSparks.Api.Requests
{
    public class DeviceAuthenticationRequest
    {
        public void Send(Action<AuthenticationResponse> callback)
        {
            GameServer.Answer(callback, () => new AuthenticationResponse { UserId = GameServer.UserId() });
        }
    }

    public class LogEventRequest
    {
        string eventKey;
        readonly Dictionary<string, object> attributes = new Dictionary<string, object>();

        public LogEventRequest SetEventKey(string eventKey) { this.eventKey = eventKey; return this; }

        public LogEventRequest SetEventAttribute(string name, string value) { attributes[name] = value; return this; }

        public LogEventRequest SetEventAttribute(string name, long value) { attributes[name] = value; return this; }

        public void Send(Action<LogEventResponse> callback)
        {
            GameServer.Answer(callback, () => GameServer.LogEvent(eventKey, attributes));
        }
    }
}
