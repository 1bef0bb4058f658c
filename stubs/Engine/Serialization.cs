// Stand-in for Unity's serialization: which fields are serialized, Instantiate's copy, never-null serializable fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class Serial
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> serializable = new Dictionary<Type, bool>();

        /// <summary>The fields Unity serializes: public or [SerializeField]; not static, const, readonly or [NonSerialized]; of a serializable type.</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out FieldInfo[] r)) return r;
            var l = new List<FieldInfo>();
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
                        l.Add(f);
            return fields[type] = l.ToArray();
        }

        internal static bool IsSerializable(Type t)
        {
            if (serializable.TryGetValue(t, out bool r)) return r;
            if (t.IsArray) r = t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            else if (IsList(t)) r = IsElement(t.GetGenericArguments()[0]);
            else r = IsElement(t);
            return serializable[t] = r;
        }
        static bool IsElement(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsClassOrStruct(t);
        /// <summary>A [Serializable] class or struct of the game, a plug-in or the engine (not of the runtime library).</summary>
        internal static bool IsClassOrStruct(Type t) => (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !t.IsInterface && !t.IsGenericTypeDefinition
            && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && !t.IsPrimitive && !t.IsEnum;
        /// <summary>A new instance (field initializers run); without a parameterless constructor, an uninitialized one, as Unity makes.</summary>
        internal static object New(Type t) => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        internal static bool IsClass(Type t) => !t.IsValueType && IsClassOrStruct(t);
    }

    internal static class Cloner
    {
        /// <summary>Unity's serializer leaves no null serializable class, string, array or list in a serialized field.</summary>
        internal static void FillNulls(object o, int depth = 0)
        {
            // Recursion stops past depth 7 here, below Unity's serialization depth limit of 10, so
            // classes nested deeper than that keep their nulls.
            if (o == null || depth > 7) return;
            foreach (FieldInfo f in Serial.Fields(o.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(o);
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (Serial.IsList(t) || Serial.IsClass(t)) v = Serial.New(t);
                    else continue;
                    f.SetValue(o, v);
                }
                if (Serial.IsClass(t)) FillNulls(v, depth + 1);
                else if (v is IList l && !(v is string))
                    foreach (object e in l) if (e != null && Serial.IsClass(e.GetType())) FillNulls(e, depth + 1);
            }
        }

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                var m = new Dictionary<object, object> { [so] = copy };
                CopyFields(so, copy, m);
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            bool wasBuilding = Lifecycle.building > 0;
            Lifecycle.building++;
            GameObject root;
            try
            {
                root = Make(src, map);
                foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
                    if (p.Key is Component c && !(c is Transform)) CopyFields(c, p.Value, map);
                root.name = src.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, false);
            }
            finally { Lifecycle.building--; }
            if (!wasBuilding) Lifecycle.Build(() => { });
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject Make(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag };
            if (!src.activeSelf) go.SetActive(false);
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            if (st is RectTransform) { go.AddComponent<RectTransform>(); t = go.transform; }
            map[st] = t;
            CopyFields(st, t, map);
            foreach (Component c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = nc;
                go.AddCloned(nc);
            }
            foreach (Transform ch in st.children)
            {
                GameObject cg = Make(ch.go, map);
                cg.transform.parentT = t;
                t.children.Add(cg.transform);
                Lifecycle.roots.Remove(cg);
            }
            return go;
        }

        /// <summary>Copies the serialized fields of a into b (same type).</summary>
        internal static void CopyFields(object a, object b, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Serial.Fields(a.GetType())) f.SetValue(b, Copy(f.FieldType, f.GetValue(a), map, 0));
        }

        static object Copy(Type t, object v, Dictionary<object, object> map, int depth)
        {
            if (v is Object uo) return map.TryGetValue(uo, out object m) ? m : uo;
            if (v == null)
            {
                if (t == typeof(string)) return "";
                if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
                if (Serial.IsList(t) || (Serial.IsClass(t) && depth < 7)) { object n = Serial.New(t); FillNulls(n, depth + 1); return n; }
                return null;
            }
            if (v is string || t.IsPrimitive || t.IsEnum) return v;
            if (v is Array arr)
            {
                Type et = t.GetElementType();
                Array na = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(Copy(et, arr.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (Serial.IsList(t))
            {
                Type et = t.GetGenericArguments()[0];
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(Copy(et, e, map, depth + 1));
                return nl;
            }
            if (v is UnityEventBase ev) return ev.CloneFor(map);
            // Past depth 7, a nested class value is copied as null here, where Unity would still
            // follow it up to its limit of 10.
            if (depth >= 7) return null;
            object c = Serial.New(v.GetType());
            foreach (FieldInfo f in Serial.Fields(v.GetType())) f.SetValue(c, Copy(f.FieldType, f.GetValue(v), map, depth + 1));
            return c;
        }
    }
}
