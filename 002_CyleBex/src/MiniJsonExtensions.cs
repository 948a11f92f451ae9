/*
 * Converts between JSON text and Hashtable and ArrayList trees. from_json parses with
 * System.Text.Json and walks the root element recursively through to_object. to_json hands the
 * table straight to JsonSerializer.
 */
using System.Collections;
using System.Text.Json;

/// <summary>
/// JSON text to and from Hashtable and ArrayList; numbers come back as boxed doubles.
/// </summary>
public static class MiniJsonExtensions
{
	public static string to_json(Hashtable value_table)
	{
		return JsonSerializer.Serialize(value_table);
	}

	public static object from_json(string json)
	{
		return to_object(JsonDocument.Parse(json).RootElement);
	}

	private static object to_object(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty property in element.EnumerateObject())
					table[property.Name] = to_object(property.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in element.EnumerateArray())
					list.Add(to_object(item));
				return list;
			case JsonValueKind.Number:
				// Every number becomes a double, so an integer such as 3 comes back as 3.0.
				return element.GetDouble();
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.True:
			case JsonValueKind.False:
				return element.GetBoolean();
		}
		// Null and Undefined elements map to null.
		return null;
	}
}
