// Stand-in for PlayerPrefsX, the PlayerPrefs extension script: bools and arrays stored in PlayerPrefs.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);
    public static bool GetBool(string key) => PlayerPrefs.GetInt(key) == 1;
    /// <summary>
    /// Arrays are stored here as comma-separated text; the PlayerPrefsX script packs them into
    /// Base64 strings.
    /// </summary>
    public static void SetIntArray(string key, int[] values) => PlayerPrefs.SetString(key, string.Join(",", values));
    public static int[] GetIntArray(string key) => PlayerPrefs.GetString(key).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
    public static void SetBoolArray(string key, bool[] values) => SetIntArray(key, values.Select(b => b ? 1 : 0).ToArray());
    public static bool[] GetBoolArray(string key) => GetIntArray(key).Select(i => i == 1).ToArray();
}
