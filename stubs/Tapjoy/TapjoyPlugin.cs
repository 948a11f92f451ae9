// Stands in for the Tapjoy SDK's Unity plugin: connect, the offer wall and the points balance.
using System;
using UnityEngine;

public static class TapjoyPlugin
{
	public static event Action<int> getTapPointsSucceeded;
	public static event Action<TapjoyViewType> viewClosed;
	public static event Action showOffersFailed;

	internal static bool s_connected;
	static int s_points;

	public static void RequestTapjoyConnect(string app_id, string secret_key)
	{
		s_connected = !string.IsNullOrEmpty(app_id) && !string.IsNullOrEmpty(secret_key);
	}

	// The wall earns nothing by itself: points come from offers completed outside the game (CreditTapPoints).
	public static void ShowOffers()
	{
		if (!s_connected) { showOffersFailed?.Invoke(); return; }
		Debug.Log("Tapjoy: offer wall shown");
		CloseView(TapjoyViewType.OFFERWALL);
	}

	public static void GetTapPoints() { getTapPointsSucceeded?.Invoke(s_points); }
	public static int QueryTapPoints() { return s_points; }
	public static void SpendTapPoints(int points) { s_points -= points; }

	// Points earned on Tapjoy's side: a completed offer or video.
	public static void CreditTapPoints(int points) { s_points += points; }

	internal static void CloseView(TapjoyViewType type) { viewClosed?.Invoke(type); }
}
