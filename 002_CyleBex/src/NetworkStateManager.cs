/*
 * Counts as connected whenever reachability is anything but NotReachable.
 */
using UnityEngine;

public static class NetworkStateManager
{
	public static bool isConnected
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}
}
