using System;
using UnityEngine;

/// <summary>
/// Small helpers shared by the scripts.
/// </summary>
public static class ToolBox
{
    /// <summary>
    /// Makes a JSON text fit for JsonUtility: no byte order mark or outer blanks, and a bare array
    /// wrapped as the "achievements" field (JsonUtility needs an object at the root).
    /// </summary>
    public static string CleanJson(string json)
    {
        json = json.Trim('\uFEFF', ' ', '\t', '\r', '\n');
        return json.StartsWith("[") ? "{\"achievements\":" + json + "}" : json;
    }

    /// <summary>Hours, minutes and seconds, e.g. 3725 gives "01:02:05"; below zero shows zero.</summary>
    public static string SecondsToTime(double seconds)
    {
        long total = (long)Math.Max(0, seconds);
        return (total / 3600).ToString("00") + ":" + (total % 3600 / 60).ToString("00") + ":" + (total % 60).ToString("00");
    }

    /// <summary>Minutes and seconds, e.g. 125 gives "02:05"; below zero shows zero.</summary>
    public static string SecondsToTimeMinutes(double seconds)
    {
        long total = (long)Math.Max(0, seconds);
        return (total / 60).ToString("00") + ":" + (total % 60).ToString("00");
    }

    public static Vector3 GetClone(this Vector3 vector)
    {
        return new Vector3(vector.x, vector.y, vector.z);
    }
}
