/*
 * Keeps dates in PlayerPrefs as text written with DateTime.ToString and read back with
 * DateTime.Parse, and measures the seconds elapsed since a stored date.
 */
using System;
using UnityEngine;

public class DateTimeSaver
{
	public static DateTime GetDateTime(string _name, DateTime _defaultValue)
	{
		return DateTime.Parse(GetString(_name, _defaultValue.ToString()));
	}

	public static void SetDateTime(string _name, DateTime _value)
	{
		SetString(_name, _value.ToString());
	}

	public static string GetString(string _name, string _defaultValue = "")
	{
		if (!PlayerPrefs.HasKey(_name))
		{
			SetString(_name, _defaultValue);
		}

		return PlayerPrefs.GetString(string.Format("{0}", _name), _defaultValue);
	}

	public static void SetString(string _name, string _value)
	{
		PlayerPrefs.SetString(string.Format("{0}", _name), _value);
		PlayerPrefs.Save();
	}

	public static int GetDifferenceInSeconds(string _name)
	{
		DateTime timeOld = GetDateTime(_name, DateTime.Today);
		TimeSpan difference = DateTime.Now.Subtract(timeOld);
		Debug.Log("difference " + difference.ToString());
		// Adds the components up into whole seconds: 1 day 2 h 3 min 4 s gives 86400 + 7200 + 180
		// + 4 = 93784. A missing key counts from today's midnight.
		return difference.Seconds + difference.Minutes * 60 + difference.Hours * 60 * 60 + difference.Days * 60 * 60 * 24;
	}
}
