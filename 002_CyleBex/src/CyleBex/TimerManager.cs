/*
 * Keeps countdowns by name. add_date_timer stores the end date in UTC, either in PlayerPrefs under
 * a prefixed key or in a dictionary that lives only as long as the process. get_time_remaining
 * reads it back and subtracts the current UTC time, flooring the result at zero, and clear_timer
 * removes a name from both stores.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace CyleBex
{
    /// <summary>
    /// Named timers running to a date; a saved one is kept in PlayerPrefs across launches.
    /// </summary>
    public static class TimerManager
    {
        const string PREF_PREFIX = "TimerManager::";
        static Dictionary<string, DateTime> s_unsaved_timers = new Dictionary<string, DateTime>();

        public static void add_date_timer(string name, DateTime end_date, bool save)
        {
            // A saved timer is written as a round-trip string; it leaves any unsaved timer of that
            // name in place, but lookups read the saved one first.
            if (save)
                PlayerPrefs.SetString(PREF_PREFIX + name, end_date.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture));
            else
                s_unsaved_timers[name] = end_date.ToUniversalTime();
        }

        public static void clear_timer(string name)
        {
            s_unsaved_timers.Remove(name);
            PlayerPrefs.DeleteKey(PREF_PREFIX + name);
        }

        public static TimeSpan get_time_remaining(string name)
        {
            DateTime end_date;
            if (PlayerPrefs.HasKey(PREF_PREFIX + name))
                end_date = DateTime.Parse(PlayerPrefs.GetString(PREF_PREFIX + name), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            else if (!s_unsaved_timers.TryGetValue(name, out end_date))
                return TimeSpan.Zero;
            // An end date ten minutes ago gives minus ten minutes, which is returned as zero, the
            // same as an unknown name.
            TimeSpan remaining = end_date - DateTime.UtcNow;
            return remaining > TimeSpan.Zero ? remaining : TimeSpan.Zero;
        }
    }
}
