/*
 * Loads AppIDs.json once, into a name-to-id map, when the class is first used. get_string_id looks
 * an enum member up by its name and turns empty into null, and has_string_id tests that result.
 * The named properties are shorthands for single members.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The services' ids, by ValidAppIDs name, from AppIDs.json; an id missing or empty there is no id (null).
/// </summary>
public static class AppIDs
{
	/// <summary>
	/// The file must sit under Application.dataPath and hold one flat JSON object of strings;
	/// otherwise the first use of AppIDs throws a TypeInitializationException.
	/// </summary>
	static Dictionary<string, string> s_ids = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(Application.dataPath, "AppIDs.json")));

	public static bool has_string_id(ValidAppIDs id)
	{
		return get_string_id(id) != null;
	}

	public static string get_string_id(ValidAppIDs id)
	{
		string value;
		// Keys are the enum member's name as written, so ValidAppIDs.TapjoyID reads the "TapjoyID"
		// entry.
		return s_ids.TryGetValue(id.ToString(), out value) && value != string.Empty ? value : null;
	}

	/// <summary>
	/// Each property returns get_string_id for the member of the same name, so it is null whenever
	/// that id is absent.
	/// </summary>
	public static string AdColonyAppID { get { return get_string_id(ValidAppIDs.AdColonyAppID); } }
	public static string AdColonyV4VZoneID { get { return get_string_id(ValidAppIDs.AdColonyV4VZoneID); } }
	public static string ChartboostID { get { return get_string_id(ValidAppIDs.ChartboostID); } }
	public static string ChartboostSignature { get { return get_string_id(ValidAppIDs.ChartboostSignature); } }
	public static string InMobiInterstitialID { get { return get_string_id(ValidAppIDs.InMobiInterstitialID); } }
	public static string InMobiBannerID { get { return get_string_id(ValidAppIDs.InMobiBannerID); } }
	public static string PlayhavenSecret { get { return get_string_id(ValidAppIDs.PlayhavenSecret); } }
	public static string PlayhavenID { get { return get_string_id(ValidAppIDs.PlayhavenID); } }
	public static string TapjoyID { get { return get_string_id(ValidAppIDs.TapjoyID); } }
	public static string TapjoySecretKey { get { return get_string_id(ValidAppIDs.TapjoySecretKey); } }
	public static string LeanPlumID { get { return get_string_id(ValidAppIDs.LeanPlumID); } }
	public static string LeanPlumDevelopmentKey { get { return get_string_id(ValidAppIDs.LeanPlumDevelopmentKey); } }
	public static string LeanPlumProductionKey { get { return get_string_id(ValidAppIDs.LeanPlumProductionKey); } }
}
