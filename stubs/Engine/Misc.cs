// Stand-in for Unity's Time, Debug, Application, SystemInfo, Input, KeyCode, Screen, the script attributes and small components.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Time moves by a fixed frame step set by the player loop; logging, URL opening and audio
    /// print to stdout, the screen is a fixed 1080 by 1920, and the device id persists in the data
    /// folder.
    /// </summary>
    public static class Time
    {
        /// <summary>Game time as a double (frames times the player's frame step).</summary>
        internal static double now;
        internal static int frames;
        /// <summary>
        /// Unlike Unity, this stays at the frame's time inside fixed steps instead of giving the
        /// fixed-step time.
        /// </summary>
        public static float time => (float)now;
        /// <summary>Physics time: steps of fixedDeltaTime up to the frame's time.</summary>
        internal static double fixedNow;
        internal static bool inFixedStep;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : StandIn.Player.FrameStep;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount => frames;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message?.ToString() ?? "Null"); }
        public static void LogWarning(object message) { Console.WriteLine("WARNING: " + message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
    }

    public static class Application
    {
        public static string version => "1.0";
        public static bool runInBackground { get; set; }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class SystemInfo
    {
        static string id;
        /// <summary>Kept in &lt;DataFolder&gt;/device_id.txt (a new Guid when missing).</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id != null) return id;
                string f = Path.Combine(StandIn.Settings.Folder, "device_id.txt");
                if (File.Exists(f)) id = File.ReadAllText(f).Trim();
                if (string.IsNullOrEmpty(id))
                {
                    id = Guid.NewGuid().ToString("N");
                    Directory.CreateDirectory(StandIn.Settings.Folder);
                    File.WriteAllText(f, id);
                }
                return id;
            }
        }
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public enum KeyCode
    {
        None,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    /// <summary>Nothing is animated: Play only says it played.</summary>
    public class Animation : Behaviour
    {
        public bool Play() => true;
        public bool Play(string animation) => true;
    }

    /// <summary>Nothing is animated.</summary>
    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }

    /// <summary>Placeholder clip: no samples, a settable length (60 s by default).</summary>
    public class AudioClip : Object
    {
        /// <summary>
        /// Settable here, while Unity's AudioClip.length is read-only and comes from the clip's
        /// samples.
        /// </summary>
        public float length { get; set; } = 60f;
    }

    /// <summary>No sound device here: the player prints what is played and stopped.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f, spatialBlend;
        [NonSerialized] bool playing;
        public void Play() { playing = true; Console.WriteLine("AUDIO: play " + clip?.name + (loop ? " (loop)" : "")); }
        public void Stop() { if (playing) Console.WriteLine("AUDIO: stop " + clip?.name); playing = false; }
    }
}
