/*
 * Wraps PlayerPrefs so that each value is stored as the Base64 output of DESEncryption under the
 * given password, while keys stay in plain text.
 */
using UnityEngine;

public static class SecurePlayerPrefs
{
    private static readonly IEncryption encryption = new DESEncryption();

    public static void SetString(string key, string value, string password)
    {
        PlayerPrefs.SetString(key, encryption.Encrypt(value, password));
    }

    public static string GetString(string key, string password)
    {
        // Returns an empty string for a missing key or one that does not decrypt.
        if (PlayerPrefs.HasKey(key))
        {
            string value;
            encryption.TryDecrypt(PlayerPrefs.GetString(key), password, out value);

            return value;
        }

        return string.Empty;
    }

    public static string GetString(string key, string defaultValue, string password)
    {
        // defaultValue is returned only for a missing key; a key that exists but fails to decrypt
        // still yields the empty string.
        if (HasKey(key))
            return GetString(key, password);

        return defaultValue;
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

}
