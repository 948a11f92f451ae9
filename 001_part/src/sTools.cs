/*
 * Provides static helpers: setting render queues, reading and writing typed PlayerPrefs with
 * defaults for missing keys, cycling and incrementing integer prefs, and formatting numbers as
 * text.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class sTools : MonoBehaviour
{
	public sTools ()
	{
	}
	
	/// <summary>
	/// Enumerating a transform visits only its direct children, so deeper descendants are not
	/// changed. Children without a renderer or material are skipped. The object itself is set last.
	/// </summary>
	public static void SetRenderQueue (GameObject go, bool applyToChildren, int queue)
	{
		if (applyToChildren) {
			Transform child;
			IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator (go.transform);
			while (enumerator.MoveNext()) {
				object current = enumerator.Current;
				if (!(current is Transform)) {
					current = Boo.Lang.Runtime.RuntimeServices.Coerce (current, typeof(Transform));
				}
				child = (Transform)current;
				if (!(child.renderer) || !(child.renderer.material)) {
					continue;
				}
				child.renderer.material.renderQueue = queue;
				UnityScript.Lang.UnityRuntimeServices.Update (enumerator, child);
			}
		}
		if (go.renderer && go.renderer.material) {
			go.renderer.material.renderQueue = queue;
		}
	}
	
	public static void Set_Pref (string key, int val)
	{
		PlayerPrefs.SetInt (key, val);
	}
	
	public static void Set_Pref (string key, float val)
	{
		PlayerPrefs.SetFloat (key, val);
	}
	
	public static void Set_Pref (string key, string val)
	{
		PlayerPrefs.SetString (key, val);
	}
	
	/// <summary>
	/// The default is returned only when the key is absent. A present key is read with the typed
	/// getter.
	/// </summary>
	public static int Get_Pref (string key, int default_value)
	{
		if (!PlayerPrefs.HasKey (key))
			return (default_value);
		return (PlayerPrefs.GetInt (key));
	}
	
	public static float Get_Pref (string key, float default_value)
	{
		if (!PlayerPrefs.HasKey (key))
			return (default_value);
		return (PlayerPrefs.GetFloat (key));
	}
	
	public static string Get_Pref (string key, string default_value)
	{
		if (!PlayerPrefs.HasKey (key))
			return (default_value);
		return (PlayerPrefs.GetString (key));
	}
	
	/// <summary>
	/// A missing key counts as 0, so the first call returns 1. A stored 2 with 3 values wraps to 0.
	/// A total_values of 0 throws DivideByZeroException.
	/// </summary>
	public static int Get_Next_Cycle_Pref (string key, int total_values)
	{
		int current_index = Get_Pref (key, 0);
		int next_index = (current_index + 1) % total_values;
		PlayerPrefs.SetInt (key, next_index);
		return (next_index);
	}
	
	/// <summary>
	/// A missing key starts from 0, so incrementing it by 5 stores and returns 5.
	/// </summary>
	public static int Increment_Pref (string key, int increment)
	{
		int new_value = Get_Pref (key, 0) + increment;
		PlayerPrefs.SetInt (key, new_value);
		return (new_value);
	}
	
	/// <summary>
	/// i counts the commas already inserted, so each cut point shifts by one per comma. 1234567
	/// becomes "1234,567" on the first pass and "1,234,567" on the second, then stops because 9
	/// exceeds the length of 7.
	/// </summary>
	public static string Add_Commas_To_Number (int amount)
	{
		string text = amount.ToString ();
		int original_length = text.Length;
		int digits_to_right = 3;
		int i = 0;
		while (original_length > digits_to_right) {
			int chars_to_right = (digits_to_right + i);
			text = text.Substring (0, text.Length - chars_to_right) + "," + text.Substring (text.Length - chars_to_right, chars_to_right);
			digits_to_right += 3;
			i++;
		}
		return (text);
	}
	
	/// <summary>
	/// The value is cut to two decimals without rounding, and there is no leading zero below 1.
	/// 12.345 gives 1234 and then "12.34", while 0.05 gives ".05".
	/// </summary>
	public static string Truncate_Number_Two_Digits (float amount)
	{
		string result;
		if (amount < 0) {
			Debug.Log ("HEY MAN NEGATIVE NUMBERS NOT SETUP YET");
			result = "ERROR";
		} else {
			int hundredths = (int)(amount * 100);
			string text = hundredths.ToString ();
			if (hundredths < 100) {
				if (hundredths < 10) {
					result = ".0" + text;
				} else {
					result = "." + text;
				}
			} else {
				result = text.Substring (0, text.Length - 2) + "." + text.Substring (text.Length - 2);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Returns 4 without checking the device.
	/// </summary>
	public static int Get_Device_Generation ()
	{
    	return 4;
	}
	
	public static int Get_Num_Generations ()
	{
	    return 4;
	}
	
	public virtual void Main ()
	{
	}
}
