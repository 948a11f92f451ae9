using System;
using UnityEngine;

public static class DeviceUtilities
{
	/// <summary>
	/// The advertiser ID is the device's own and known from start-up, so a subscriber hears it at once.
	/// </summary>
	public static event Action<string> OnAdvertiserIDObtained
	{
		add { value(SystemInfo.deviceUniqueIdentifier); }
		remove { }
	}
}
