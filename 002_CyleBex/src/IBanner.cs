/// <summary>
/// An adapter that shows a banner; enable returns false when no banner could be created.
/// </summary>
public interface IBanner
{
	bool enable(int refresh_frequency_in_sec, AdSystemBannerPosition position, string params_in);
	void disable();
	void show();
	void hide();
	void next();
}
