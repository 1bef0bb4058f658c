// Stand-in for Unity's Resources: JSON assets and text files under <bin>/Resources, plus the prefabs the host registers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<(Type, string), Object> placeholders = new Dictionary<(Type, string), Object>();
        static Dictionary<string, string> files;

        /// <summary>Resources path (no extension, '/' separated) to file, for every file under Resources/.</summary>
        static Dictionary<string, string> Files
        {
            get
            {
                if (files != null) return files;
                files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                string root = Path.Combine(AppContext.BaseDirectory, "Resources");
                if (Directory.Exists(root))
                    foreach (string f in Directory.GetFiles(root, "*", SearchOption.AllDirectories).OrderBy(x => x, StringComparer.Ordinal))
                    {
                        string ext = Path.GetExtension(f).ToLowerInvariant();
                        // Only .json and .txt files are found here. Unity's Resources folder also
                        // holds prefabs, textures, audio and other assets, which this stub has
                        // only when the host adds them to registered.
                        if (ext != ".json" && ext != ".txt") continue;
                        string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
                        files[rel.Substring(0, rel.Length - ext.Length)] = f;
                    }
                return files;
            }
        }

        static string Norm(string path) => (path ?? "").Replace('\\', '/').Trim('/');

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            Object o = Get(Norm(path));
            return As(o, type);
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type type)
        {
            string folder = Norm(path);
            var r = new List<Object>();
            foreach (string p in Files.Keys.Concat(registered.Keys).Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(x => x, StringComparer.Ordinal))
                if (folder == "" || p.StartsWith(folder + "/", StringComparison.OrdinalIgnoreCase))
                {
                    Object o = As(Get(p), type);
                    if (o != null) r.Add(o);
                }
            return r.ToArray();
        }

        /// <summary>
        /// Does nothing here, whereas Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// Returns an operation that is already done, whereas in Unity it finishes on a later
        /// frame.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };

        static Object As(Object o, Type type)
        {
            if (o == null) return null;
            if (type.IsInstanceOfType(o)) return o;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        /// <summary>The one instance for a path: registered by the host, or read from its file.</summary>
        static Object Get(string path)
        {
            if (registered.TryGetValue(path, out Object r)) return r;
            if (loaded.TryGetValue(path, out Object o)) return o;
            if (!Files.TryGetValue(path, out string file)) return null;
            string text = File.ReadAllText(file);
            JObject json = null;
            if (file.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
                try { json = JObject.Parse(text); } catch (Newtonsoft.Json.JsonException) { }
            string typeName = json?["$type"]?.ToString();
            if (typeName == null) return loaded[path] = new TextAsset(text) { name = Path.GetFileNameWithoutExtension(file) };
            Type t = StandIn.Json.FindType(typeName);
            if (t == null || !typeof(Object).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
            {
                Debug.LogError("Resources: unknown asset type " + typeName + " in " + path);
                return loaded[path] = null;
            }
            var so = (Object)Activator.CreateInstance(t, true);
            so.name = path.Substring(path.LastIndexOf('/') + 1);
            loaded[path] = so;
            StandIn.Json.Populate(so, json, true);
            StandIn.Cloner.FillNulls(so);
            return so;
        }

        /// <summary>An asset reference in a JSON asset: a Resources path, or a placeholder named so for art and sound.</summary>
        internal static Object Reference(string value, Type type)
        {
            if (value == null) return null;
            // Sprites, textures and audio clips named in JSON are blank placeholders, kept one per
            // type and name and carrying the reference as their name, instead of loaded art.
            if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(AudioClip))
            {
                if (!placeholders.TryGetValue((type, value), out Object p))
                {
                    p = type == typeof(Sprite) ? new Sprite { name = value } : type == typeof(AudioClip) ? new AudioClip { name = value } : (Object)new Texture2D { name = value };
                    placeholders[(type, value)] = p;
                }
                return p;
            }
            Object o = Load(value, type);
            if (o == null) Debug.LogError("Resources: no " + type.Name + " at " + value);
            return o;
        }
    }
}
