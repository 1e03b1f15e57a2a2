using UnityEngine;

/// <summary>
/// A bool kept in PlayerPrefs as the int 1 or 0.
/// </summary>
public static class PlayerPrefsX
{
    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }

    public static bool GetBool(string name, bool defaultValue)
    {
        if (!PlayerPrefs.HasKey(name))
        {
            return defaultValue;
        }
        return PlayerPrefs.GetInt(name) == 1;
    }
}
