// Stand-in for Unity's JsonUtility (Unity's serialization rules, the JSON work done by Newtonsoft.Json); also reads the Resources JSON assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>Serialized fields only (public or [SerializeField]); keys missing from the JSON keep the new instance's values.</summary>
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;
            object o = StandIn.Serial.New(type);
            StandIn.Json.Populate(o, StandIn.Json.Parse(json), false);
            StandIn.Cloner.FillNulls(o);
            return o;
        }
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return StandIn.Json.ToToken(obj, obj.GetType()).ToString(prettyPrint ? Formatting.Indented : Formatting.None);
        }
    }
}

namespace StandIn
{
    internal static class Json
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static JObject Parse(string json)
        {
            try { return JObject.Parse(json); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }

        /// <summary>A class by full name (global-namespace game classes by their plain name), from any loaded or referenced assembly.</summary>
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if ((t = a.GetType(name)) != null) return types[name] = t;
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null)
                foreach (AssemblyName r in entry.GetReferencedAssemblies())
                    try { if ((t = Assembly.Load(r).GetType(name)) != null) return types[name] = t; } catch (Exception) { }
            return types[name] = null;
        }

        /// <summary>Sets o's serialized fields from j; assets: a UnityEngine.Object field takes a Resources path or placeholder name.</summary>
        internal static void Populate(object o, JObject j, bool assets)
        {
            foreach (FieldInfo f in Serial.Fields(o.GetType()))
                if (j.TryGetValue(f.Name, out JToken tok))
                    try { f.SetValue(o, Convert(tok, f.FieldType, assets)); }
                    catch (Exception e) when (!(e is TargetInvocationException)) { Debug.LogError("JSON field " + o.GetType().Name + "." + f.Name + ": " + e.Message); }
        }

        static object Convert(JToken tok, Type t, bool assets)
        {
            if (tok.Type == JTokenType.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            // FromJson passes assets as false, so Object fields read as null there; with assets
            // true, a string is handed to Resources.Reference, a lookup Unity's JsonUtility does
            // not make.
            if (typeof(Object).IsAssignableFrom(t)) return assets && tok.Type == JTokenType.String ? Resources.Reference((string)tok, t) : null;
            if (t == typeof(string)) return tok.Type == JTokenType.String ? (string)tok : tok.ToString(Formatting.None);
            if (t.IsEnum) return tok.Type == JTokenType.String ? Enum.Parse(t, (string)tok, true) : Enum.ToObject(t, (long)tok);
            if (t.IsPrimitive) return tok.ToObject(t);
            if (t.IsArray || Serial.IsList(t))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = new List<object>();
                if (tok is JArray arr) foreach (JToken e in arr) items.Add(Convert(e, et, assets));
                if (t.IsArray)
                {
                    Array a = Array.CreateInstance(et, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var l = (IList)Activator.CreateInstance(t);
                foreach (object e in items) l.Add(e);
                return l;
            }
            if (tok is JObject jo && Serial.IsClassOrStruct(t))
            {
                object n = Serial.New(t);
                Populate(n, jo, assets);
                return n;
            }
            return tok.ToObject(t);
        }

        internal static JToken ToToken(object v, Type t)
        {
            if (typeof(Object).IsAssignableFrom(t)) return new JObject { ["instanceID"] = v is Object uo ? uo.GetInstanceID() : 0 };
            if (v == null)
            {
                if (t == typeof(string)) return new JValue("");
                if (t.IsArray || Serial.IsList(t)) return new JArray();
                if (Serial.IsClass(t)) return ToToken(Serial.New(t), t);
                return JValue.CreateNull();
            }
            if (v is string s) return new JValue(s);
            if (t.IsEnum) return new JValue(System.Convert.ToInt64(v));
            if (v is float || v is double || v is bool || v is long || v is ulong) return new JValue(v);
            if (t.IsPrimitive) return new JValue(System.Convert.ToInt64(v));
            if (v is IList list)
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var a = new JArray();
                foreach (object e in list) a.Add(ToToken(e, et));
                return a;
            }
            var o = new JObject();
            foreach (FieldInfo f in Serial.Fields(v.GetType())) o[f.Name] = ToToken(f.GetValue(v), f.FieldType);
            return o;
        }
    }
}
