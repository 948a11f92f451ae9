using System.Collections;

/// <summary>
/// One rule of an AdLimiterSet. Its parameters are the limiter's entry in the ad profile.
/// </summary>
public abstract class AdLimiter
{
	public abstract void parse_parameters(Hashtable param_in);
	public abstract bool should_show();
	public abstract bool should_ignore_global();
	public abstract void shown();
}
