using System.Collections.Generic;

/// <summary>
/// Sends the game's analytics events to the A/B service, each with the player's level.
/// </summary>
public static class Metrics
{
	static byte s_global_event_level = 0;

	public static void set_global_event_level(byte level)
	{
		s_global_event_level = level;
	}

	public static void track_event(MetricEventData event_data)
	{
		// Copied at once: senders clear their parameters right after this call.
		var parameters = new Dictionary<string, object>();
		parameters["Level"] = s_global_event_level;
		for (int i = 0; i < event_data.m_sub_types.Length; i++)
			parameters["st" + (i + 1)] = event_data.m_sub_types[i];
		foreach (var param in event_data.m_params)
			parameters[param.Key] = param.Value;

		if (event_data.m_value.HasValue)
			ABTestManager.track_event(event_data.m_name, event_data.m_value.Value, parameters);
		else
			ABTestManager.track_event(event_data.m_name, parameters);
	}
}
