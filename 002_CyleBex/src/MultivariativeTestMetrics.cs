using System;
using System.Collections.Generic;
using UnityEngine;

public class MultivariativeTestMetrics
{
	// All multivariative are of the same subtype, to allow 10 total
	// However, since only one type of multivariative test is allowed at a time, this is acceptable
	const string AB_CASE_SUBTYPE_1 = "ABTest";

	//keep a list of multivariative_test/case combos for display purposes
	public static Dictionary<string, string> s_multivariative_test_list = new Dictionary<string, string>();

	/// <summary>
	/// Fired only on first selection, not when a saved case is reloaded at startup.
	/// </summary>
	public static event Action<MetricEventData> on_new_test_started_event = null;

	public static void register_new_test_started(string multivariative_test_name, string case_name)
	{
		if (string.IsNullOrEmpty(multivariative_test_name) || string.IsNullOrEmpty(case_name))
		{
			if (Debug.isDebugBuild)
				Debug.LogWarning("MultivariativeTestMetrics: Unable to register new test");
			return;
		}

		// this will throw an error if try to register multiple test, this is acceptable
		MetricEventData multivariativetestmetrics_event = new MetricEventData(case_name, MultivariativeTestMetrics.AB_CASE_SUBTYPE_1, multivariative_test_name);
		Metrics.track_event(multivariativetestmetrics_event);

		if (on_new_test_started_event != null)
			on_new_test_started_event(multivariativetestmetrics_event);
	}

	public static void register_test(string multivariative_test_name, string case_name)
	{
		if (string.IsNullOrEmpty(multivariative_test_name) || string.IsNullOrEmpty(case_name))
		{
			if (Debug.isDebugBuild)
				Debug.LogWarning("MultivariativeTestMetrics: Unable to register test");
			return;
		}

		// Dictionary.Add throws on a duplicate test name.
		s_multivariative_test_list.Add(multivariative_test_name, case_name);
	}

	public static void output_all_tests_debug()
	{
		if (!Debug.isDebugBuild)
			return;

		foreach (var k in s_multivariative_test_list)
		{
			Debug.Log("AB Test: " + k.Key + ", " + k.Value);
		}
	}
}
