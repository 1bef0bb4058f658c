// Stand-in for Odin Inspector (Sirenix.OdinInspector, Sirenix.Utilities): editor attributes (no effect at run time) and the ForEach extension.
using System;
using System.Collections.Generic;

namespace Sirenix.OdinInspector
{
    /// <summary>Shows a method as a button in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute(string name) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ListDrawerSettingsAttribute : Attribute
    {
        public int NumberOfItemsPerPage;
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DictionaryDrawerSettings : Attribute
    {
        public string KeyLabel;
        public string ValueLabel;
    }
}

namespace Sirenix.Utilities
{
    public static class LinqExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
        }
    }
}
