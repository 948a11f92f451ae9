/*
 * Collects optional key/value parameters from script callers and sends them with each tracked
 * metric event. Per-instance parameters are cleared after each event unless add_param asked to
 * keep them. Static setters store level and coin balance in a shared dictionary that advance_state
 * passes to ABTestManager.
 */
using UnityEngine;
using System.Collections.Generic;


public class MetricsJavascriptInformationConverter
{
		private Dictionary<string, string> optional_params = new Dictionary<string, string>();
		private bool m_clear_params_after_event = true;

		//global params are added to all events sent out
		private static Dictionary<string, object> s_global_params = new Dictionary<string, object>();
		private static string PLAYER_LEVEL_KEY = "Level";
		private static string COIN_BALANCE_KEY = "CoinBalance";

		public static void advance_state(string new_state)
		{
			ABTestManager.advance_to_state(new_state, s_global_params);
		}

		private static string s_machine_name = "";
		public static string machine_name { set
		{
			s_machine_name = value;
		} }

		public static int coin_balance { set
		{
			s_global_params[COIN_BALANCE_KEY] = value;
		} }

		public static int player_level { set
		{
			s_global_params[PLAYER_LEVEL_KEY] = value;
			// The cast keeps only the low byte, so a level above 255 wraps: 300 becomes 44.
			Metrics.set_global_event_level((byte)value);
		} }

		public void add_param(string key, string val)
		{
			// The first value for a key is kept; a later add with the same key is ignored until
			// the parameters are cleared.
			if (!optional_params.ContainsKey(key))
				optional_params.Add(key, val);
		}

		public void add_param(string key, string val, bool clear_params_after_event)
		{
			if (!optional_params.ContainsKey(key))
				optional_params.Add(key, val);

			// The flag stays in effect for every later event of this instance until another call
			// with a flag changes it.
			m_clear_params_after_event = clear_params_after_event;
		}

		public void clear_params()
		{
			optional_params.Clear();
		}

		public void track_event(string name, string st1, string st2, string st3, int val)
		{
			Metrics.track_event(new MetricEventData(name, st1, st2, st3, val, optional_params));

			if (m_clear_params_after_event)
				optional_params.Clear();
		}

		public void track_event(string name, string st1, string st2, string st3)
		{
			Metrics.track_event(new MetricEventData(name, st1, st2, st3, optional_params));

			if (m_clear_params_after_event)
				optional_params.Clear();
		}

		/// <summary>
		/// The -1 default is never used by a four-string call, because overload resolution prefers
		/// the four-argument form below.
		/// </summary>
		public void send_events_multi(string name, string st1, string st2, string st3, int val = -1)
		{
			track_event(name, st1, st2, st3, val);
		}

		public void send_events_multi(string name, string st1, string st2, string st3)
		{
			track_event(name, st1, st2, st3);
		}
}
