using System.Collections.Generic;

/// <summary>
/// One analytics event: its name, up to three sub types, an optional value and its own parameters.
/// </summary>
public class MetricEventData
{
	public string m_name;
	public string[] m_sub_types;
	public int? m_value;
	public Dictionary<string, string> m_params;

	public MetricEventData(string name, string st1, string st2)
		: this(name, st1, st2, new Dictionary<string, string>())
	{
	}

	public MetricEventData(string name, string st1, string st2, Dictionary<string, string> parameters)
		: this(name, st1, st2, string.Empty, parameters)
	{
	}

	public MetricEventData(string name, string st1, string st2, string st3, Dictionary<string, string> parameters)
	{
		m_name = name;
		m_sub_types = new string[] { st1, st2, st3 };
		m_params = parameters;
	}

	public MetricEventData(string name, string st1, string st2, string st3, int value, Dictionary<string, string> parameters)
		: this(name, st1, st2, st3, parameters)
	{
		m_value = value;
	}
}
