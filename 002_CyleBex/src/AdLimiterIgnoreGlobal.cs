/*
 * Ad limiter that always allows an ad; because should_ignore_global returns true, its AdLimiterSet
 * skips the global set both when checking and when recording a show.
 */
using UnityEngine;
using System.Collections;

// Always show
public class AdLimiterIgnoreGlobal : AdLimiter {

		// constructor ------------------------------
		public AdLimiterIgnoreGlobal()
		{
		}

		// memberfunctions --------------------------

		public override void parse_parameters(Hashtable param_in)
		{
		}

		public override bool should_show()
		{
			return(true);			
		}

		public override bool should_ignore_global()
		{
			return true;
		}

		public override void shown()
		{
		}
}
