// Stand-in for SRF (StompyRobot's extensions): IList<T>.Random() and Transform.ResetLocal().
using System.Collections.Generic;
using UnityEngine;

namespace SRF
{
    public static class SRFIListExtensions
    {
        /// <summary>A random element (UnityEngine.Random).</summary>
        public static T Random<T>(this IList<T> list) => list[UnityEngine.Random.Range(0, list.Count)];
    }

    public static class SRFTransformExtensions
    {
        public static void ResetLocal(this Transform t)
        {
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }
    }
}
