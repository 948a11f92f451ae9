using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Dates kept in PlayerPrefs under a key, to the second.
/// </summary>
public static class TimeUtility
{
	const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

	public static DateTime get_date_from_key(string key, DateTime default_date)
	{
		if (!PlayerPrefs.HasKey(key))
			return default_date;
		return DateTime.ParseExact(PlayerPrefs.GetString(key), DATE_FORMAT, CultureInfo.InvariantCulture);
	}

	public static void save_date_with_key(string key, DateTime date)
	{
		PlayerPrefs.SetString(key, date.ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
	}

	public static void update_legacy_timestamps()
	{
		update_legacy_logoff_timestamp(string.Empty);
	}

	/// <summary>
	/// Older versions kept the logoff time as month, day, hour and minute keys without a year. They become
	/// the prefix's "logoff_time" (unless that already exists) and are deleted, so this runs once.
	/// </summary>
	public static void update_legacy_logoff_timestamp(string prefix)
	{
		if (!PlayerPrefs.HasKey(prefix + "logoff_month"))
			return;
		DateTime now = DateTime.Now;
		DateTime date = new DateTime(now.Year, PlayerPrefs.GetInt(prefix + "logoff_month"), PlayerPrefs.GetInt(prefix + "logoff_day"),
			PlayerPrefs.GetInt(prefix + "logoff_hour"), PlayerPrefs.GetInt(prefix + "logoff_minute"), 0);
		// A date after now was last year's.
		if (date > now)
			date = date.AddYears(-1);
		if (!PlayerPrefs.HasKey(prefix + "logoff_time"))
			save_date_with_key(prefix + "logoff_time", date);
		foreach (string part in new string[] { "month", "day", "hour", "minute" })
			PlayerPrefs.DeleteKey(prefix + "logoff_" + part);
	}
}
