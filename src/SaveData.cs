/*
 * Stores booleans in PlayerPrefs as ints, 1 for true and 0 for false. On read only 1 counts as
 * true, so a stored 2 reads false.
 */
using UnityEngine;

public static class SaveData   {

    public static bool GetBool(string key, bool defaultValue)
    {
        int value = PlayerPrefs.GetInt(key, (defaultValue) ? 1 : 0);

        return (value == 1) ? true : false;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, (value) ? 1 : 0);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

}
