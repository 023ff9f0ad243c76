// Replacement for PlayerPrefsX (outside code), written from its callers in GameManager.cs: arrays
// and bools kept through PlayerPrefs, so that HasKey(key) holds once one was set.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetIntArray(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
    }

    // An array never saved comes back as size copies of the default.
    public static int[] GetIntArray(string key, int defaultValue, int size)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return Enumerable.Repeat(defaultValue, size).ToArray();
        }
        return PlayerPrefs.GetString(key).Split(',').Select(int.Parse).ToArray();
    }

    public static void SetBoolArray(string key, bool[] values)
    {
        SetIntArray(key, values.Select(Convert.ToInt32).ToArray());
    }

    public static bool[] GetBoolArray(string key, bool defaultValue, int size)
    {
        return GetIntArray(key, Convert.ToInt32(defaultValue), size).Select(Convert.ToBoolean).ToArray();
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, Convert.ToInt32(value));
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, Convert.ToInt32(defaultValue)) == 1;
    }
}
