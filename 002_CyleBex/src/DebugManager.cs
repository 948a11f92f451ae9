/// <summary>
/// Process-wide log level that any code may read or set.
/// </summary>
public static class DebugManager
{
	public static LogLevel LogLevel { get; set; }
}
