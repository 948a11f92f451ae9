/*
 * Ad limiter that allows an ad only when more than Seconds have passed since the last shown call,
 * measured with Time.time.
 */
using UnityEngine;
using System.Collections;

// Shows only if X seconds has passed since last
public class AdLimiterTimeout : AdLimiter {

		// constructor ------------------------------
		public AdLimiterTimeout()
		{
		    m_seconds = 1.0f;
		}

		// memberfunctions --------------------------

		public override void parse_parameters(Hashtable param_in)
		{
			m_seconds = (float)(double)param_in["Seconds"];
		}

		public override bool should_show()
		{
			float now = Time.time;
			// The last-shown time starts at 0, so the first check measures game time since
			// startup: with Seconds 30, nothing shows in the first 30 seconds. The comparison is
			// strict, so exactly 30 seconds is still refused.
			return(now - m_last_shown_time > m_seconds);
		}

		public override bool should_ignore_global()
		{
			return false;
		}

		public override void shown()
		{
			m_last_shown_time = Time.time;
		}

		// members ----------------------------------
		float m_last_shown_time = 0;
		float m_seconds = 1.0f;
}
