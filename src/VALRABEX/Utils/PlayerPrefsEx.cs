/*
 * Wraps PlayerPrefs with typed getters and setters that each take a default; a DateTime is stored
 * as its tick count in an invariant-culture string, and a bool as the int 1 or 0.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace VALRABEX.Utils
{
    public static class PlayerPrefsEx
    {
        public static DateTime GetDateTime(string key, DateTime defaultValue)
        {
            long ticks;
            // A missing key, unparsable text or a tick count outside DateTime's range all fall
            // back to defaultValue, so new DateTime(ticks) cannot throw.
            if (long.TryParse(PlayerPrefs.GetString(key, string.Empty), NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks)
                && ticks >= DateTime.MinValue.Ticks && ticks <= DateTime.MaxValue.Ticks)
            {
                // Only ticks are stored, so the Kind is lost and the value comes back as
                // Unspecified.
                return new DateTime(ticks);
            }

            return defaultValue;
        }

        public static void SetDateTime(string key, DateTime value)
        {
            PlayerPrefs.SetString(key, value.Ticks.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            // Any nonzero stored int reads as true.
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }
}
