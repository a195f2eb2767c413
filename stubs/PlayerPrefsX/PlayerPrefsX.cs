// Stand-in for the PlayerPrefsX array helper: stores an array in PlayerPrefs as one joined string.
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
    const char Separator = '|';

    public static bool SetIntArray(string key, int[] values)
    {
        if (values == null) return false;
        string[] parts = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            parts[i] = values[i].ToString(CultureInfo.InvariantCulture);
        }
        PlayerPrefs.SetString(key, string.Join(Separator, parts));
        return true;
    }

    // An array of defaultSize filled with defaultValue when the key was never saved.
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            int[] defaults = new int[defaultSize];
            for (int i = 0; i < defaultSize; i++) defaults[i] = defaultValue;
            return defaults;
        }
        string joined = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(joined)) return new int[0];
        string[] parts = joined.Split(Separator);
        int[] values = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            values[i] = int.Parse(parts[i], CultureInfo.InvariantCulture);
        }
        return values;
    }

    // Values must not contain '|'; nothing in the game reads string arrays back.
    public static bool SetStringArray(string key, string[] values)
    {
        if (values == null) return false;
        PlayerPrefs.SetString(key, string.Join(Separator, values));
        return true;
    }
}
