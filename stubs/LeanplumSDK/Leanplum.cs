// Stands in for the Leanplum SDK (A/B tests and analytics): keeps what it is told and gives a started session its variables' values.
using System;
using System.Collections.Generic;

namespace LeanplumSDK
{
	public static class Leanplum
	{
		public static bool HasStarted { get; private set; }
		public static string AppVersion, DeviceId, AppId, AccessKey;
		public static bool DevelopmentMode;
		public static IDictionary<string, object> StartAttributes;
		public static string State;
		public static IDictionary<string, object> StateParameters;
		public static bool StatePaused;
		public static readonly List<(string Event, double Value, string Info, IDictionary<string, object> Parameters)> Events = new List<(string, double, string, IDictionary<string, object>)>();

		// The values the service holds for the app's variables, as its dashboard (or a test) sets them; a started session reads them.
		public static readonly Dictionary<string, object> Variables = new Dictionary<string, object>();

		public static event Action VariablesChangedAndNoDownloadsPending;
		public static event Action<bool> Started;

		public static void SetAppVersion(string version) { AppVersion = version; }
		public static void SetDeviceId(string device_id) { DeviceId = device_id; }
		public static void SetAppIdForDevelopmentMode(string app_id, string key) { AppId = app_id; AccessKey = key; DevelopmentMode = true; }
		public static void SetAppIdForProductionMode(string app_id, string key) { AppId = app_id; AccessKey = key; DevelopmentMode = false; }

		/// <summary>
		/// Unlike the real SDK, whose start reaches the service and answers later, this stub starts
		/// at once and raises Started with true, then VariablesChangedAndNoDownloadsPending, before
		/// it returns.
		/// </summary>
		public static void Start(IDictionary<string, object> attributes)
		{
			StartAttributes = attributes;
			HasStarted = true;
			if (Started != null) Started(true);
			if (VariablesChangedAndNoDownloadsPending != null) VariablesChangedAndNoDownloadsPending();
		}

		public static void Track(string name) { Track(name, 0, null, null); }
		public static void Track(string name, string info) { Track(name, 0, info, null); }
		public static void Track(string name, IDictionary<string, object> parameters) { Track(name, 0, null, parameters); }
		public static void Track(string name, double value) { Track(name, value, null, null); }
		public static void Track(string name, double value, IDictionary<string, object> parameters) { Track(name, value, null, parameters); }
		public static void Track(string name, double value, string info) { Track(name, value, info, null); }
		/// <summary>
		/// This only records the event in Events, whereas the real SDK sends tracked events to the
		/// Leanplum service.
		/// </summary>
		public static void Track(string name, double value, string info, IDictionary<string, object> parameters)
		{
			Events.Add((name, value, info, parameters));
		}

		public static void AdvanceTo(string state) { AdvanceTo(state, null, null); }
		public static void AdvanceTo(string state, IDictionary<string, object> parameters) { AdvanceTo(state, null, parameters); }
		public static void AdvanceTo(string state, string info) { AdvanceTo(state, info, null); }
		public static void AdvanceTo(string state, string info, IDictionary<string, object> parameters)
		{
			State = state;
			StateParameters = parameters == null ? null : new Dictionary<string, object>(parameters);
			StatePaused = false;
		}

		public static void PauseState() { StatePaused = true; }
		public static void ResumeState() { StatePaused = false; }
	}
}
