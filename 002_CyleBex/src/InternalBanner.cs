using System;

/// <summary>
/// The studio's own cross-promotion banner; touching it names the app it advertises.
/// </summary>
public class InternalBanner
{
	public static event Action<AppType> OnTouchedBannerEvent;
}
