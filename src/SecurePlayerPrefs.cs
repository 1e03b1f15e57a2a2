/*
 * Saves strings and integers in Unity PlayerPrefs under the MD5 hex digest of the caller's key,
 * with each value encrypted by DESEncryption using a caller-supplied password. Integers are stored
 * as their decimal text, so they share the string storage format. Reads hash the key the same way,
 * check that it exists, then decrypt. Absent keys give an empty string, zero, or the supplied
 * default.
 */
using System.Text;


public static class SecurePlayerPrefs
{
    public static void SetString (string key, string value, string password)
    {
        DESEncryption encryption = new DESEncryption ();
        // Only the hashed key is written, so HasKey and the getters must hash the same way to find
        // the entry.
        string md5key   = GenerateMD5 (key);
        string cryptvalue = encryption.Encrypt (value, password);
        UnityEngine.PlayerPrefs.SetString (md5key, cryptvalue);
    }

    public static string GetString (string key, string password)
    {
        string md5key = GenerateMD5 (key);
        if (UnityEngine.PlayerPrefs.HasKey (md5key))
        {
            DESEncryption encryption = new DESEncryption ();
            string cryptvalue = UnityEngine.PlayerPrefs.GetString (md5key);
            string decrypted;
            encryption.TryDecrypt (cryptvalue, password, out decrypted);
            return decrypted;
        }
        else
        {
            return string.Empty;
        }
    }

    public static void SetInt (string key, int value_int, string password)
    {
        string value = value_int.ToString ();
        
        DESEncryption encryption = new DESEncryption ();
        string md5key = GenerateMD5 (key);
        string cryptvalue = encryption.Encrypt (value, password);
        UnityEngine.PlayerPrefs.SetString (md5key, cryptvalue);
    }

    public static int GetInt (string key, string password)
    {
        string md5key = GenerateMD5 (key);
        if (UnityEngine.PlayerPrefs.HasKey (md5key))
        {
            DESEncryption encryption = new DESEncryption ();
            string cryptvalue = UnityEngine.PlayerPrefs.GetString (md5key);
            string decrypted;
            encryption.TryDecrypt (cryptvalue, password, out decrypted);

            // int.Parse throws a FormatException if the decrypted text is not a decimal integer.
            return int.Parse (decrypted);
        }
        else
        {
            return 0;
        }
    }

    public static string GetString (string key, string defaultValue, string password)
    {
        // Presence is checked first so that a missing key returns defaultValue rather than the
        // empty string the two-argument overload gives.
        if (HasKey (key))
        {
            return GetString (key, password);
        }
        else
        {
            return defaultValue;
        }
    }

    public static bool HasKey (string key)
    {
        string md5key = GenerateMD5 (key);
        bool hasKey = UnityEngine.PlayerPrefs.HasKey (md5key);

        return hasKey;
    }

    static string GenerateMD5(string text)
    {
        var md5 = System.Security.Cryptography.MD5.Create();
        byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(text);
        byte[] hash = md5.ComputeHash(inputBytes);

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // Each hash byte becomes two uppercase hex digits, for example 10 gives "0A", so the
            // 16-byte digest yields a 32-character key.
            sb.Append(hash[i].ToString("X2"));
        }

        return sb.ToString();
    }
}
