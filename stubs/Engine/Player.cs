// Stand-in for the Unity player: settings, the host's scenes and assets, the frame loop and the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace StandIn
{
    /// <summary>
    /// Runs the game headless from text commands: options fill Settings, the first scene loads, and
    /// each command advances frames of a fixed 1/30 s through Engine.Frame, which stands in for
    /// Unity's player loop and feeds touches, clicks and keys in as code that runs near the start
    /// of a frame.
    /// </summary>
    public static class Settings
    {
        /// <summary>--data DIR (default ./data); Application.persistentDataPath.</summary>
        public static string DataFolder;
        /// <summary>--seed N: UnityEngine.Random's seed (default from the clock).</summary>
        public static int? Seed;
        /// <summary>--server-version N: overrides CLIENT_VERSION of the game server's data.</summary>
        public static int? ServerClientVersion;
        /// <summary>--no-ads: no ad is available.</summary>
        public static bool AdsAvailable = true;
        internal static string Folder => Path.GetFullPath(DataFolder ?? "data");
    }

    public static class Host
    {
        /// <summary>build() creates the scene's objects; their lifecycle runs once it returns.</summary>
        public static void RegisterScene(string name, Action build) { SceneManager.scenes[name] = build; }
        /// <summary>A GameObject outside every scene (an asset): no lifecycle, not found; children parented under it are assets too.</summary>
        public static GameObject CreatePrefab(string name) => new GameObject(name, true);
        /// <summary>Resources.Load/LoadAll find it at path (a GameObject also as any of its root's components).</summary>
        public static void RegisterResource(string path, UnityEngine.Object asset) { Resources.registered[path.Trim('/')] = asset; }
    }

    public static class Engine
    {
        /// <summary>Raised every frame after all Update calls, before LateUpdate.</summary>
        public static event Action OnFrame;
        static readonly List<Action> next = new List<Action>();
        /// <summary>Runs a at the start of the next frame.</summary>
        public static void NextFrame(Action a) { next.Add(a); }

        /// <summary>One frame; input runs first, as the frame's touches, keys and clicks.</summary>
        internal static void Frame(Action input = null)
        {
            Time.frames++;
            Time.now += Time.deltaTime;
            Action[] l = next.ToArray();
            next.Clear();
            foreach (Action a in l) Guard(a);
            SceneManager.BuildAdditive();
            if (input != null) Guard(input);
            Lifecycle.Phase(0);
            // With 0.02 s steps and 1/30 s frames this runs 1, 2, 2 fixed steps over each three
            // frames (frame 1 reaches 0.033 and fits one step ending at 0.02).
            while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-6)
            {
                Time.fixedNow += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Lifecycle.Phase(1);
                Physics.Step(Time.fixedDeltaTime);
                Physics2D.Step(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            Lifecycle.Phase(2);
            Coroutines.Step();
            Invokes.Step();
            if (OnFrame != null) Guard(OnFrame);
            Lifecycle.Phase(3);
            Lifecycle.FlushDestroyed();
            SceneManager.LoadPending();
            Input.keysDown.Clear();
        }

        internal static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Lifecycle.LogException(e); }
        }
    }

    public interface IShownText { string ShownText { get; } }

    public static class Player
    {
        public const float FrameStep = 1f / 30f;

        /// <summary>Options --data DIR, --seed N, --server-version N, --no-ads; then commands from the file (last other argument) or stdin.</summary>
        public static int Run(string[] args, string firstScene)
        {
            string file = null;
            for (int i = 0; i < args.Length; i++)
                switch (args[i])
                {
                    case "--data": Settings.DataFolder = args[++i]; break;
                    case "--seed": Settings.Seed = int.Parse(args[++i], CultureInfo.InvariantCulture); break;
                    case "--server-version": Settings.ServerClientVersion = int.Parse(args[++i], CultureInfo.InvariantCulture); break;
                    case "--no-ads": Settings.AdsAvailable = false; break;
                    default: file = args[i]; break;
                }
            UnityEngine.Random.rng = null;
            TextReader input = file != null ? new StreamReader(file) : Console.In;
            SceneManager.LoadScene(firstScene);
            SceneManager.LoadPending();
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line == "quit") break;
                if (!Command(line)) Console.WriteLine("unknown: " + line);
            }
            Quit();
            return 0;
        }

        static void Quit()
        {
            Lifecycle.Broadcast(h => h.Quit);
            Lifecycle.DestroyScene(true);
            PlayerPrefs.Save();
        }

        static bool Command(string line)
        {
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            float f;
            switch (w[0])
            {
                case "wait" when w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out f):
                    // Time is only simulated, so "wait 1" runs 30 frames at once; a wait below
                    // half a frame step runs none.
                    for (int n = (int)Math.Round(f / FrameStep); n > 0; n--) Engine.Frame();
                    return true;
                case "tap" when w.Length == 1:
                    Tap(new Vector2(Screen.width / 2f, Screen.height / 2f));
                    return true;
                case "tap" when w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out f)
                                && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
                    Tap(new Vector2(f, y));
                    return true;
                case "tap" when w.Length <= 3:
                    {
                        GameObject go = Nth(Lifecycle.Walk(true).Where(g => g.activeInHierarchy && g.name == w[1]), w);
                        Camera cam = Camera.main;
                        if (go == null) Console.WriteLine("no object: " + w[1]);
                        else if (cam == null) Console.WriteLine("no camera");
                        else Tap(cam.WorldToScreenPoint(go.transform.position));
                        return true;
                    }
                case "click" when w.Length <= 3 && w.Length > 1:
                    {
                        Button b = Nth(Buttons().Where(x => x.name == w[1] || Lifecycle.PathOf(x.gameObject).EndsWith("/" + w[1])), w);
                        if (b == null) Console.WriteLine("no button: " + w[1]);
                        else if (!b.interactable) Console.WriteLine("disabled: " + Lifecycle.PathOf(b.gameObject));
                        else Engine.Frame(() => b.onClick.Invoke());
                        return true;
                    }
                case "key" when w.Length == 2:
                    if (!Enum.IsDefined(typeof(KeyCode), w[1]) || !Enum.TryParse(w[1], out KeyCode k)) return false;
                    Engine.Frame(() => Input.keysDown.Add(k));
                    return true;
                case "pause" when w.Length == 1:
                    Lifecycle.Broadcast(h => h.Pause, true);
                    Lifecycle.Broadcast(h => h.Focus, false);
                    return true;
                case "resume" when w.Length == 1:
                    Lifecycle.Broadcast(h => h.Pause, false);
                    Lifecycle.Broadcast(h => h.Focus, true);
                    return true;
                case "show" when w.Length == 1:
                    Show();
                    return true;
            }
            return false;
        }

        static T Nth<T>(IEnumerable<T> items, string[] w) where T : class
        {
            int n = w.Length == 3 && int.TryParse(w[2], out int k) ? k : 1;
            return n >= 1 ? items.Skip(n - 1).FirstOrDefault() : null;
        }

        static IEnumerable<Button> Buttons() =>
            Lifecycle.Walk(true).Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Button>()).Where(b => b.enabled);

        /// <summary>Touch down this frame (EasyTouch's touch start), up the next.</summary>
        static void Tap(Vector2 p)
        {
            Engine.Frame(() => Touch("RaiseTouchStart", p));
            Engine.Frame(() => Touch("RaiseTouchUp", p));
        }

        static void Touch(string method, Vector2 p)
        {
            // Taps reach the game only through the touch library's static raise methods, found by
            // reflection; if that type or method is missing, a tap does nothing and prints
            // nothing.
            Type t = typeof(Player).Assembly.GetType("HedgehogTeam.EasyTouch.EasyTouch");
            MethodInfo m = t?.GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Vector2) }, null);
            if (m == null) return;
            try { m.Invoke(null, new object[] { p }); }
            catch (TargetInvocationException e) { Lifecycle.LogException(e); }
        }

        /// <summary>Every active text as "path: text" (line breaks as \n), every active button as "[button] path".</summary>
        static void Show()
        {
            foreach (GameObject go in Lifecycle.Walk(true).ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.comps)
                {
                    if (c.destroyed || (c is Behaviour b && !b.enabled)) continue;
                    if (c is IShownText t)
                        Console.WriteLine(Lifecycle.PathOf(go) + ": " + (t.ShownText ?? "").Replace("\r", "").Replace("\n", "\\n"));
                    else if (c is Button btn)
                        Console.WriteLine("[button] " + Lifecycle.PathOf(go) + (btn.interactable ? "" : " (disabled)"));
                }
            }
        }
    }
}
