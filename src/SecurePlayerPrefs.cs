using UnityEngine;

public static class SecurePlayerPrefs
{
    public static void SetString(string key, string value, string password)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static string GetString(string key, string password)
    {
        // Returns an empty string for a missing key.
        if (PlayerPrefs.HasKey(key))
        {
            string value = PlayerPrefs.GetString(key);

            return value;
        }

        return string.Empty;
    }

    public static string GetString(string key, string defaultValue, string password)
    {
        // Returns defaultValue only when the key is absent; a stored empty string is returned as
        // is.
        if (HasKey(key))
            return GetString(key, password);

        return defaultValue;
    }

    public static bool HasKey(string key)
    {
        bool value = PlayerPrefs.HasKey(key);
        return value;
    }

}
