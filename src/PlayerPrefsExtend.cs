using UnityEngine;

/// <summary>
/// Int arrays in PlayerPrefs, one int key per element: key_0, key_1, ...
/// </summary>
public static class PlayerPrefsExtend
{
    public static int[] GetIntArray(string key, int defaultValue, int length)
    {
        int[] values = new int[length];
        for (int i = 0; i < length; i++)
        {
            values[i] = PlayerPrefs.GetInt(key + "_" + i, defaultValue);
        }
        return values;
    }

    public static void SetIntArray(string key, int[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            PlayerPrefs.SetInt(key + "_" + i, values[i]);
        }
    }
}
