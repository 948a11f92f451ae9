/*
 * Ad limiter that allows an ad only while NetworkStateManager.isConnected is true; it reads no
 * parameters, keeps no state, and leaves the global limiters in force.
 */
using UnityEngine;
using System.Collections;

// Shows only while connected to the internet
public class AdLimiterHasInternet : AdLimiter {

		// constructor ------------------------------
		public AdLimiterHasInternet()
		{
		}

		// memberfunctions --------------------------

		public override void parse_parameters(Hashtable param_in)
		{
		}

		public override bool should_show()
		{
			return(NetworkStateManager.isConnected);			
		}

		public override bool should_ignore_global()
		{
			return false;
		}

		public override void shown()
		{
		}
}
