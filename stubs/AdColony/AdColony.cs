// Stands in for the AdColony SDK: rewarded videos (V4VC) in the zones it was configured with.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
	// What one completed video pays.
	public const int V4VC_AMOUNT = 10;

	public static event Action<bool, string, int> OnV4VCResult;
	static List<string> s_zones = new List<string>();

	public static void Configure(string app_version, string app_id, params string[] zone_ids)
	{
		if (!string.IsNullOrEmpty(app_id)) s_zones.AddRange(zone_ids);
	}

	// False when the zone has no video; otherwise the video plays to its end and the result follows.
	public static bool ShowV4VC(bool popup, string zone_id)
	{
		if (string.IsNullOrEmpty(zone_id) || !s_zones.Contains(zone_id)) return false;
		Debug.Log("AdColony: video played in zone " + zone_id);
		OnV4VCResult?.Invoke(true, "coins", V4VC_AMOUNT);
		return true;
	}
}
