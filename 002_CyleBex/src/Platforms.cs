using UnityEngine;

public static class Platforms
{
	// The engine does not tell an iPad from an iPhone here, so every iOS device counts as an iPhone.
	public static Platform platform
	{
		get { return Application.platform == RuntimePlatform.Android ? Platform.ANDROID : Platform.IOS_IPHONE; }
	}

	// This build is not the Amazon store's, nor its paid unlocked edition.
	public static bool IsAmazon { get { return false; } }
	public static bool IsAmazonUnlocked { get { return false; } }
}
