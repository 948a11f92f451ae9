/*
 * Combines limiters into one decision. should_show allows an ad only if every limiter in this set
 * agrees and, unless one of them ignores the global set, every limiter in global_set agrees too.
 */
using System.Collections.Generic;

public class AdLimiterSet
{
	public AdLimiterSet ()
	{
	}

	public void add_limiter(AdLimiter limiter_in)
	{
		m_list_limiters.Add(limiter_in);
	}

	public bool should_show(AdLimiterSet global_set)
	{
		bool all_ok = true;
		bool ignores_global = false;
		// The loops do not stop at the first refusal, so every limiter's should_show runs, which
		// matters for stateful limiters such as AdLimiterSkip. A null global_set throws unless a
		// limiter ignores the global set.
		foreach (AdLimiter limiter in m_list_limiters)
		{
			if (limiter.should_ignore_global()) ignores_global = true;
			if (!limiter.should_show()) all_ok = false;	
		}

		if (!ignores_global)
		{
		    foreach (AdLimiter limiter in global_set.m_list_limiters)
		    {
			    if (!limiter.should_show()) all_ok = false;	
		    }
		}
		
		return(all_ok);
	}

	public void shown(AdLimiterSet global_set)
	{
		bool ignores_global = false;
		foreach(AdLimiter limiter in m_list_limiters)
		{
			if (limiter.should_ignore_global()) ignores_global = true;
			limiter.shown();
		}
		
		if (!ignores_global)
		{
		    foreach(AdLimiter limiter in global_set.m_list_limiters)
		    {
			    limiter.shown();
		    }
		}
	}

	// Members ------------------------------
	List<AdLimiter> m_list_limiters = new List<AdLimiter>();
};
