/*
 * Wraps PlayerPrefs for string values. An empty or null key reads as an empty string and is
 * ignored on write, and every write is saved to disk at once.
 */
using UnityEngine;

/// <summary>
/// 本地存储 (PlayerPrefs): 按键存取字符串, 没有时为空串
/// </summary>
public static class LocalStorage
{
    public static string GetString(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return string.Empty;
        }
        return PlayerPrefs.GetString(key, string.Empty);
    }

    public static void SetString(string key, string value)
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        // A null value is stored as an empty string. Save is called on every write, so the value
        // persists even if the game exits abnormally.
        PlayerPrefs.SetString(key, value ?? string.Empty);
        PlayerPrefs.Save();
    }
}
