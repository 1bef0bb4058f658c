using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's helpers to build scene objects in code as the editor would hold them.
/// </summary>
public static class Kit
{
    const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>A new GameObject under parent.</summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>A new object carrying T.</summary>
    public static T Comp<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        var go = Obj(name, parent, active);
        return Get(go, typeof(T)) as T;
    }

    /// <summary>Sets a serialized field (public or private, searched up the class chain); returns target.</summary>
    public static T Set<T>(T target, string field, object value)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, Inst);
            if (f == null) continue;
            if (value != null && !f.FieldType.IsInstanceOfType(value) && value is IConvertible && !f.FieldType.IsEnum)
                value = Convert.ChangeType(value, f.FieldType);
            f.SetValue(target, value);
            return target;
        }
        throw new ArgumentException("no field " + field + " on " + target.GetType().Name);
    }

    /// <summary>
    /// Each null serialized field of a view type (GameObject or an engine/TMPro component) gets a child
    /// named after the field under c.transform (the GameObject, or a component of the field's type on it).
    /// </summary>
    public static T Fill<T>(T c) where T : Component
    {
        for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(Inst))
            {
                if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) continue;
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                if (!IsView(f.FieldType) || (f.GetValue(c) as UnityEngine.Object) != null) continue;
                var go = Obj(f.Name, c.transform);
                f.SetValue(c, f.FieldType == typeof(GameObject) ? go : (object)Get(go, f.FieldType));
            }
        return c;
    }

    /// <summary>A child with Image and Button, its onClick wired to target.method(args).</summary>
    public static Button Btn(string name, Transform parent, UnityEngine.Object target, string method, params object[] args)
    {
        var go = Obj(name, parent);
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        if (target != null) b.onClick.AddPersistentCall(target, method, args);
        return b;
    }

    /// <summary>A GameObject outside every scene (an asset).</summary>
    public static GameObject Prefab(string name) => StandIn.Host.CreatePrefab(name);

    static bool IsView(Type t)
    {
        if (t == typeof(GameObject)) return true;
        if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract && t != typeof(Collider) && t != typeof(Collider2D)) return false;
        var ns = t.Namespace ?? "";
        return ns.StartsWith("UnityEngine") || ns == "TMPro";
    }

    static Component Get(GameObject go, Type t)
    {
        if (t == typeof(Transform)) return go.transform;
        if (t == typeof(Collider)) t = typeof(BoxCollider);
        if (t == typeof(Collider2D)) t = typeof(BoxCollider2D);
        return go.GetComponent(t) ?? go.AddComponent(t);
    }
}
