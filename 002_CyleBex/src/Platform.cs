/// <summary>
/// Target platforms; Android is a second name for the ANDROID value.
/// </summary>
public enum Platform
{
	ANDROID,
	IOS_IPHONE,
	IOS_IPAD,
	Android = ANDROID
}
