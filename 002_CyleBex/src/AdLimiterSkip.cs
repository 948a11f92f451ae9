using System.Collections;
using System;


/*
	Limit that asks it's controlling set to skip ad X out of ever Y instances.
*/
public class AdLimiterSkip : AdLimiter
{

	
		// constructor ------------------------------
		public AdLimiterSkip()
		{
		    // An interval of 1 means no skipping; the counter starts at 1 so the first ad is
		    // allowed.
		    m_interval = 1;
		    m_curr_time = 1;
		}

		// memberfunctions --------------------------

		public override void parse_parameters(Hashtable param_in)
		{
			// The value must be boxed as a double; any other boxed type makes this cast throw.
			m_interval = Convert.ToInt32((double)param_in["Interval"]);
		}

		/// <summary>
		/// Each request held back moves the counter on, so the one that reaches the interval passes.
		/// </summary>
		public override bool should_show()
		{
			if (m_curr_time >= m_interval)
				return true;
			++m_curr_time;
			return false;
		}

		public override bool should_ignore_global()
		{
			return false;
		}

		/// <summary>
		/// Example with Interval 3: held-back requests take the counter 1, 2, 3 and the ad shown at 3
		/// wraps it to 1, so one request in three passes.
		/// </summary>
		public override void shown()
		{
			++m_curr_time;
			if (m_curr_time > m_interval)
			{
				m_curr_time -= m_interval;
			}
		}

		// members ----------------------------------
			int m_curr_time;
			int m_interval;

}
