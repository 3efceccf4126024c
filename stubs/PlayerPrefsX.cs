// Stand-in for the community PlayerPrefsX script, written from its callers: bool arrays stored
// through PlayerPrefs as a string of 0s and 1s; an unset key gives an empty array.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool[] GetBoolArray(string key) => PlayerPrefs.GetString(key, "").Select(c => c == '1').ToArray();

    public static void SetBoolArray(string key, bool[] value) =>
        PlayerPrefs.SetString(key, new string(value.Select(b => b ? '1' : '0').ToArray()));
}
