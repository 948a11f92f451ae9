/*
 * Sliding-window limiter: shown records the Time.time of each show, and should_show first drops
 * records older than Seconds, then allows an ad while fewer than Times records remain.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

// Shows only if X ads has not been shown the last Y seconds.
public class AdLimiterMaxPerPeriod : AdLimiter {

		// constructor ------------------------------
		public AdLimiterMaxPerPeriod()
		{
		    m_times_per_period = 1;
		    m_seconds_in_period = 1.0f;
		}

		// memberfunctions --------------------------

		public override void parse_parameters(Hashtable param_in)
		{
			// Both values must arrive as boxed doubles; a missing key or another type throws on
			// the cast.
			m_times_per_period = Convert.ToInt32((double)param_in["Times"]);
			m_seconds_in_period = (float)(double)param_in["Seconds"];
		}

		public override bool should_show()
		{
			float now = Time.time;
			float valid_period_start = now - m_seconds_in_period;

			// Example with Times 2 and Seconds 60 at now=100: entries 30, 50 and 70 shrink to 70,
			// so the count is 1 and an ad may show.
			m_last_shown_times.RemoveAll(item => item < valid_period_start);

			return(m_last_shown_times.Count < m_times_per_period);			
		}

		public override bool should_ignore_global()
		{
			return false;
		}

		public override void shown()
		{
			float now = Time.time;
			m_last_shown_times.Add(now);
		}

		// members ----------------------------------
		List<float> m_last_shown_times = new List<float>();
		int m_times_per_period = 1;
		float m_seconds_in_period = 1.0f;
}
