/*
 * Formats numbers as short UI strings: a float cut to a maximum length, and seconds as mm:ss.
 */
using System;
using UnityEngine;

public class StringParser : MonoBehaviour
{
    public static string GetPercentString(int maxLenght, float f)
    {
        string str = f.ToString();

        if (str.Length > maxLenght)
        {
            str = str.Substring(0, maxLenght);
        }

        // Truncation can leave a dangling point: 12.5 cut to 3 characters gives "12.", which then
        // becomes "12".
        if (str[str.Length - 1] == '.')
        {
            str = str.Substring(0, str.Length - 1);
        }
        return str;
    }

    public static string GetPercentString(float f)
    {
        return GetPercentString(3, f);
    }

    public static string GetTimeString(float t)
    {
        TimeSpan timeSpan = TimeSpan.FromSeconds(t);
        // Only the minutes and seconds components are shown, so 3725 seconds gives "02:05".
        return string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
    }

}
