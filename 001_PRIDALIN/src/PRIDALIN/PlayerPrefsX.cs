using UnityEngine;
using System;
using System.Globalization;
using System.Text;

namespace PRIDALIN
{
    /// <summary>
    /// PlayerPrefs under the key given, each value kept as its text. A Get returns false when the
    /// key is missing or its text is not a value of that type.
    /// </summary>
    public static class PlayerPrefsX
    {
        /// <summary>
        /// PlayerPrefs is ready as soon as the engine runs; there is nothing more to prepare.
        /// </summary>
        public static void Init()
        {
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }

        public static bool GetInt(string key, out int value)
        {
            value = 0;
            if (!PlayerPrefs.HasKey(key))
            {
                return false;
            }
            return int.TryParse(PlayerPrefs.GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static bool GetString(string key, out string value)
        {
            value = null;
            if (!PlayerPrefs.HasKey(key))
            {
                return false;
            }
            value = PlayerPrefs.GetString(key);
            return true;
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public static string DecodeFrom64(string encodedData)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(encodedData.Trim()));
        }
    }
}
