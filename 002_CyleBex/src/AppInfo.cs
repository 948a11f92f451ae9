using System;

/// <summary>
/// What the app knows of itself.
/// </summary>
public class AppInfo
{
	public static readonly AppInfo Instance = new AppInfo();

	public readonly Version Version = new Version(1, 0);
}
