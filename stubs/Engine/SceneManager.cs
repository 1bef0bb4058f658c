// Stand-in for Unity's UnityEngine.SceneManagement and AsyncOperation: scenes are builders the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string toLoad;
        static AsyncOperation toLoadOp;
        static readonly List<(string, AsyncOperation)> additive = new List<(string, AsyncOperation)>();

        /// <summary>Single: at the end of the frame every object not kept by DontDestroyOnLoad is destroyed, then the scene is built.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Known(sceneName)) { toLoad = sceneName; toLoadOp = null; }
        }

        /// <summary>Additive: built beside the others at the start of the next frame, then isDone.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            if (!Known(sceneName)) return op;
            if (mode == LoadSceneMode.Single) { toLoad = sceneName; toLoadOp = op; }
            else additive.Add((sceneName, op));
            return op;
        }

        static bool Known(string name)
        {
            if (scenes.ContainsKey(name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return false;
        }

        /// <summary>Start of a frame: builds the additive scenes asked for last frame.</summary>
        internal static void BuildAdditive()
        {
            var l = additive.ToArray();
            additive.Clear();
            foreach ((string name, AsyncOperation op) in l)
            {
                StandIn.Lifecycle.Build(scenes[name]);
                op.isDone = true;
            }
        }

        /// <summary>End of a frame: a single load replaces the scene.</summary>
        internal static void LoadPending()
        {
            while (toLoad != null)
            {
                string n = toLoad;
                AsyncOperation op = toLoadOp;
                toLoad = null;
                toLoadOp = null;
                StandIn.Lifecycle.DestroyScene();
                StandIn.Lifecycle.Build(scenes[n]);
                if (op != null) op.isDone = true;
            }
        }
    }
}
