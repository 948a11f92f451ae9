/*
 * Moves a fixed set of unprefixed PlayerPrefs keys to copies whose names start with "Christmas_",
 * deleting each old key after its value is copied. The public entry point does nothing unless
 * "current_xp" exists. It then moves single keys, then indexed per-item keys whose counts come
 * from count keys, and finally 36 collectable keys. Each key goes through the string Get_Pref and
 * Set_Pref overloads of sTools.
 */
using System;
using UnityEngine;

[Serializable]
public class ChristmasMigration : MonoBehaviour
{
	public ChristmasMigration ()
	{
	}
	
	/// <summary>
	/// A missing key is only logged and nothing is written. A key that is found is copied under
	/// "Christmas_" plus its name, with the two coin keys renamed to points. The old key is then
	/// deleted, so a second call for the same key finds nothing.
	/// </summary>
	private static void Migrate_Christmas_Key (string key)
	{
		if (!PlayerPrefs.HasKey (key)) {
			Debug.Log ("User doesn't have " + key + " in their player prefs for some reason.");
			return;
		}
		string name = key;
		if (key == "cp_coins_rec") {
			name = "cp_points_rec";
		}
		if (key == "tj_coins_rec") {
			name = "tj_points_rec";
		}	
		sTools.Set_Pref ("Christmas_" + name, sTools.Get_Pref (key, string.Empty));
		PlayerPrefs.DeleteKey (key);
	}
	
	public static void Migrate_Old_Christmas_Player_Prefs_To_Holidays ()
	{
		// The migration of "current_xp" below deletes this key, so a later call returns here and
		// the migration runs only once.
		if (!PlayerPrefs.HasKey ("current_xp")) {
			return;
		}
		ChristmasMigration.Migrate_Christmas_Key ("special_drop_counter");
		ChristmasMigration.Migrate_Christmas_Key ("cp_coins_rec");
		ChristmasMigration.Migrate_Christmas_Key ("tj_coins_rec");
		ChristmasMigration.Migrate_Christmas_Key ("logoff_month");
		ChristmasMigration.Migrate_Christmas_Key ("logoff_day");
		ChristmasMigration.Migrate_Christmas_Key ("logoff_hour");
		ChristmasMigration.Migrate_Christmas_Key ("logoff_minute");
		ChristmasMigration.Migrate_Christmas_Key ("got_single-drop_tip_once");
		ChristmasMigration.Migrate_Christmas_Key ("got_triple-coin_once");
		ChristmasMigration.Migrate_Christmas_Key ("got_coin-attack_once");
		ChristmasMigration.Migrate_Christmas_Key ("got_prize_once");
		ChristmasMigration.Migrate_Christmas_Key ("total_coins");
		ChristmasMigration.Migrate_Christmas_Key ("current_xp");
		int special_coins_saved;
		int i;
		// The count is read before its key is migrated, because migrating deletes it. A count of 2
		// moves the type, x and z keys for indexes 0 and 1.
		if (PlayerPrefs.HasKey ("sp_coins_saved")) {
			special_coins_saved = sTools.Get_Pref ("sp_coins_saved", 0);
			ChristmasMigration.Migrate_Christmas_Key ("sp_coins_saved");
			i = 0;
			while (i < special_coins_saved) {
				ChristmasMigration.Migrate_Christmas_Key ("s_sp_coin_type" + i);
				ChristmasMigration.Migrate_Christmas_Key ("s_sp_coin_x" + i);
				ChristmasMigration.Migrate_Christmas_Key ("s_sp_coin_z" + i);
				i++;
			}
		}
		int trinkets_saved;
		if (PlayerPrefs.HasKey ("trinks_saved")) {
			trinkets_saved = sTools.Get_Pref ("trinks_saved", 0);
			ChristmasMigration.Migrate_Christmas_Key ("trinks_saved");
			i = 0;
			while (i < trinkets_saved) {	
				ChristmasMigration.Migrate_Christmas_Key ("s_trink_set" + i);
				ChristmasMigration.Migrate_Christmas_Key ("s_trink_member" + i);
				ChristmasMigration.Migrate_Christmas_Key ("s_trink_pos_x" + i);
				ChristmasMigration.Migrate_Christmas_Key ("s_trink_pos_y" + i);
				ChristmasMigration.Migrate_Christmas_Key ("s_trink_pos_z" + i);
				ChristmasMigration.Migrate_Christmas_Key ("s_trink_angle_x" + i);
				ChristmasMigration.Migrate_Christmas_Key ("s_trink_angle_y" + i);
				ChristmasMigration.Migrate_Christmas_Key ("s_trink_angle_z" + i);	
				i++;
			}
		}
		
		// Builds 9 × 4 = 36 names from a set digit and a member digit. For i = 6 this gives 6 / 4
		// = 1 and 6 % 4 = 2, so the key is "collectable12". The last key, at i = 35, is
		// "collectable83".
		int collection_count = 9;
		int collection_size = 4;
		i = 0;
		while (i < collection_count * collection_size) {
			string key = "collectable" + i / collection_size + string.Empty + i % collection_size;
			ChristmasMigration.Migrate_Christmas_Key (key);
			i++;
		}		
	}
	public virtual void Main ()
	{
	}
}
