/*
 * Holds seven-tier lookup tables for collection bonuses and static tier indexes that the setters
 * load from preferences, keyed by GameState.game_type. Every getter first checks
 * ABVariables.m_using_new_collection_bonus_values to choose the original table or its "new_"
 * counterpart, then indexes it with the matching tier. Set_All_Bonus_Indexes should run before the
 * getters, or every index stays 0 and they return tier-0 values. The regen rate getters and the
 * regen limit getter for a machine other than the current game type do not use the cached indexes;
 * they read preferences through get_coin_regeneration_rate_index and
 * get_coin_regeneration_limit_index on each call.
 */
using UnityEngine;
using System;

[Serializable]
public class CollectionBonus : MonoBehaviour
{
	/// <summary>
	/// Only Set_Coin_Regeneration_Index writes this index, and only Get_Tier and the count in
	/// Set_All_Bonus_Indexes read it; the regen rate getters read the preference directly.
	/// </summary>
	[NonSerialized]
	private static int coin_regen_bonus_index = 0;
	/// <summary>
	/// Every table here has seven entries for tiers 0 through 6. Tier indexes come from preferences
	/// without clamping, so a stored value outside 0..6 throws IndexOutOfRangeException at lookup.
	/// Tier 0 of this table is 20 rather than 0, so a duration is returned even with no bonus.
	/// </summary>
	[NonSerialized]
	private static int[] bonus_walls_duration = new int[] {
		20,
		23,
		24,
		25,
		27,
		28,
		29
	};
	/// <summary>
	/// This is the alternative duration curve, used when the new-values flag is set; at tier 6 it
	/// reaches 25 instead of 29.
	/// </summary>
	[NonSerialized]
	private static int[] new_bonus_walls_duration = new int[] {
		20,
		22,
		23,
		23,
		24,
		24,
		25
	};
	/// <summary>
	/// All coin-type tables below share special_coin_value_bonus_index, so one tier raises every
	/// coin type at once, each along its own curve.
	/// </summary>
	[NonSerialized]
	private static int[] bonus_red_coin_value_increase = new int[] {0, 2, 3, 3, 3, 3, 4};
	[NonSerialized]
	private static int[] bonus_blue_coin_value_increase = new int[] {0, 2, 2, 3, 3, 3, 3};
	[NonSerialized]
	private static int[] bonus_lightblue_coin_value_increase = new int[] {0, 1, 2, 2, 3, 3, 3};
	[NonSerialized]
	private static int[] bonus_silver_coin_value_increase = new int[] {0, 1, 1, 1, 1, 2, 2};
	[NonSerialized]
	private static int[] bonus_gift_coin_value_increase = new int[] {0, 1, 1, 2, 2, 2, 3};
	[NonSerialized]
	private static int[] bonus_giant_coin_value_increase = new int[] {0, 1, 2, 2, 3, 4, 5};
	[NonSerialized]
	private static int[] bonus_XP_coin_value_increase = new int[] {0, 1, 1, 1, 1, 2, 2};
	[NonSerialized]
	private static int[] bonus_GC_coin_value_increase = new int[] {0, 1, 1, 1, 1, 2, 2};
	[NonSerialized]
	private static int[] bonus_blizzard_coin_value_increase = new int[] {0, 1, 1, 1, 1, 2, 2};
	[NonSerialized]
	private static int[] new_bonus_red_coin_value_increase = new int[] {0, 2, 3, 3, 3, 3, 4};
	[NonSerialized]
	private static int[] new_bonus_blue_coin_value_increase = new int[] {0, 2, 2, 3, 3, 3, 3};
	[NonSerialized]
	private static int[] new_bonus_lightblue_coin_value_increase = new int[] {0, 1, 2, 2, 3, 3, 3};
	[NonSerialized]
	private static int[] new_bonus_silver_coin_value_increase = new int[] {0, 1, 1, 1, 1, 2, 2};
	[NonSerialized]
	private static int[] new_bonus_gift_coin_value_increase = new int[] {0, 1, 1, 2, 2, 2, 3};
	[NonSerialized]
	private static int[] new_bonus_giant_coin_value_increase = new int[] {0, 1, 2, 2, 3, 4, 5};
	[NonSerialized]
	private static int[] new_bonus_XP_coin_value_increase = new int[] {0, 1, 1, 1, 1, 2, 2};
	[NonSerialized]
	private static int[] new_bonus_GC_coin_value_increase = new int[] {0, 1, 1, 1, 1, 2, 2};
	[NonSerialized]
	private static int[] new_bonus_blizzard_coin_value_increase = new int[] {0, 1, 1, 1, 1, 2, 2};
	/// <summary>
	/// Tier 0 is 0, so without the bonus this modifier adds nothing.
	/// </summary>
	[NonSerialized]
	private static int[] bonus_special_drop_frequency_modifier = new int[] {
		0,
		5,
		6,
		7,
		8,
		9,
		10
	};
	[NonSerialized]
	private static int[] new_bonus_special_drop_frequency_modifier = new int[] {
		0,
		4,
		5,
		5,
		6,
		6,
		7
	};
	[NonSerialized]
	private static int[] bonus_coin_shower_amount = new int[] {
		0,
		2,
		3,
		4,
		5,
		6,
		7
	};
	[NonSerialized]
	private static int[] new_bonus_coin_shower_amount = new int[] {
		0,
		2,
		3,
		3,
		4,
		4,
		5
	};
	/// <summary>
	/// Values are whole percentages, compared against UnityEngine.Random.Range(0, 100) in
	/// Get_Should_Save_Special_Coin_From_Side. In this table tiers 0 and 1 are both 0, so tier 1
	/// never saves a coin.
	/// </summary>
	[NonSerialized]
	private static int[] bonus_save_coins_from_side_chance = new int[] {
		0,
		0,
		15,
		19,
		23,
		32,
		42
	};
	[NonSerialized]
	private static int[] new_bonus_save_coins_from_side_chance = new int[] {
		0,
		5,
		15,
		16,
		17,
		18,
		19
	};
	/// <summary>
	/// Only the new set has a prize table; with the flag off, Get_Should_Save_Prize_From_Side does
	/// not roll and simply checks whether the tier is above 0.
	/// </summary>
	[NonSerialized]
	private static int[] new_bonus_save_prizes_from_side_chance = new int[] {
		0,
		25,
		26,
		27,
		28,
		29,
		30
	};
	/// <summary>
	/// Values are fractions rather than percentages, and Get_Chance_To_Change_To_Silver returns
	/// them unchanged.
	/// </summary>
	[NonSerialized]
	private static float[] bonus_chance_to_change_to_silver = new float[] {
		0,
		0.03f,
		0.05f,
		0.07f,
		0.08f,
		0.1f,
		0.11f
	};
	[NonSerialized]
	private static float[] new_bonus_chance_to_change_to_silver = new float[] {
		0,
		0.025f,
		0.03f,
		0.033f,
		0.035f,
		0.04f,
		0.042f
	};
	/// <summary>
	/// Read only when the new-values flag is off; with the flag on,
	/// Get_Current_Giant_Coin_Distance_Multiplier returns 0.
	/// </summary>
	[NonSerialized]
	private static int[] giant_coin_prize_spawn_distance_multiplier = new int[] {
		0,
		5,
		6,
		7,
		8,
		9,
		10
	};
	/// <summary>
	/// This is the new-set counterpart for giant coins, and it shares giant_coin_prize_bonus_index
	/// with the table above.
	/// </summary>
	[NonSerialized]
	private static int[] new_giant_coin_bonus_coins = new int[] {
		0,
		1,
		2,
		2,
		3,
		4,
		5
	};
	/// <summary>
	/// Lower is faster. Tier 0 is 30 seconds per coin, and tier 6 is 21 seconds in this table or 24
	/// in the new one.
	/// </summary>
	[NonSerialized]
	private static int[] bonus_online_seconds_per_coin = new int[] {
		30,
		25,
		24,
		23,
		23,
		22,
		21
	};
	[NonSerialized]
	private static int[] new_bonus_online_seconds_per_coin = new int[] {
		30,
		29,
		28,
		27,
		26,
		25,
		24
	};
	/// <summary>
	/// get_offline_regen_rate truncates these floats to int. In new table 1, tiers 2 to 6 therefore
	/// all become 7 except tier 2, which gives 8, and 8.5 at tier 1 becomes 8. In table 2, every
	/// tier truncates to 4 except tier 0, which gives 5.
	/// </summary>
	[NonSerialized]
	private static float[] bonus_offline_minutes_per_coin = new float[] {9f, 8f, 7f, 6f, 5f, 4f, 3f};
	[NonSerialized]
	private static float[] new_bonus_offline_minutes_per_coin_1 = new float[] {9, 8.5f, 8f, 7.6f, 7.3f, 7.1f, 7f};
	[NonSerialized]
	private static float[] new_bonus_offline_minutes_per_coin_2 = new float[] {5f, 4.8f, 4.6f, 4.5f, 4.4f, 4.3f, 4.2f};
	/// <summary>
	/// Old values are absolute limits with a base of 40 included. New values are small increments
	/// that get_coin_regen_limit adds to a clamped base.
	/// </summary>
	[NonSerialized]
	private static int[] bonus_coin_regen_limit = new int[] {
		40,
		50,
		55,
		60,
		65,
		70,
		75
	};
	[NonSerialized]
	private static int[] new_bonus_coin_regen_limit = new int[] {
		0,
		1,
		2,
		3,
		4,
		5,
		6
	};
	/// <summary>
	/// These tier indexes default to 0 and are filled by the Set_* methods below for the current
	/// game type.
	/// </summary>
	[NonSerialized]
	private static int coin_walls_bonus_index = 0;
	[NonSerialized]
	private static int special_coin_value_bonus_index = 0;
	[NonSerialized]
	private static int drop_frequency_bonus_index = 0;
	[NonSerialized]
	private static int save_from_sides_bonus_index = 0;
	[NonSerialized]
	private static int regen_limit_bonus_index = 0;
	[NonSerialized]
	private static int coin_shower_bonus_index = 0;
	/// <summary>
	/// This field holds the raw stored tier; Get_Current_XP_Bonus_Value adds 1 to it.
	/// </summary>
	[NonSerialized]
	private static int bonus_xp_for_prizes_and_special_coins = 0;
	[NonSerialized]
	private static int giant_coin_prize_bonus_index = 0,
					   blizzard_bonus_index = 0,
					   change_to_silver_chance_bonus_index = 0;
	/// <summary>
	/// Set_All_Bonus_Indexes recomputes this count of nonzero tiers and caps it at 4.
	/// </summary>
	[NonSerialized]
	public static int initial_bonuses_unlocked = 0;

	/// <summary>
	/// The coin_type match is exact and case-sensitive. An unrecognised type logs an error and
	/// returns 0, as does silver in the new set at any tier. Example: new set, tier 2, "giant"
	/// gives new_bonus_giant_coin_value_increase[2], which is 2.
	/// </summary>
	public static int Get_Current_Special_Coin_Value_Bonus (string coin_type) {
		if(ABVariables.m_using_new_collection_bonus_values) {
			if (coin_type == "silver")
				return 0;
			else if (coin_type == "xp")
				return new_bonus_XP_coin_value_increase [special_coin_value_bonus_index];
			else if (coin_type == "red")
				return new_bonus_red_coin_value_increase [special_coin_value_bonus_index];
			else if (coin_type == "blue")
				return new_bonus_blue_coin_value_increase [special_coin_value_bonus_index];
			else if (coin_type == "giant")
				return new_bonus_giant_coin_value_increase [special_coin_value_bonus_index];
			else if (coin_type == "gift")
				return new_bonus_gift_coin_value_increase [special_coin_value_bonus_index];
			else if(coin_type == "lightblue")
				return new_bonus_lightblue_coin_value_increase [special_coin_value_bonus_index];
			else if(coin_type == "gc")
				return new_bonus_GC_coin_value_increase [special_coin_value_bonus_index];
			else if(coin_type == "blizzard")
				return new_bonus_blizzard_coin_value_increase [special_coin_value_bonus_index];
			else{
				Debug.LogError("coin_type does not seem to exist");
				return 0;
			}
		} else {
			if (coin_type == "silver")
				return bonus_silver_coin_value_increase [special_coin_value_bonus_index];
			else if (coin_type == "xp")
				return bonus_XP_coin_value_increase [special_coin_value_bonus_index];
			else if (coin_type == "red")
				return bonus_red_coin_value_increase [special_coin_value_bonus_index];
			else if (coin_type == "blue")
				return bonus_blue_coin_value_increase [special_coin_value_bonus_index];
			else if (coin_type == "giant")
				return bonus_giant_coin_value_increase [special_coin_value_bonus_index];
			else if (coin_type == "gift")
				return bonus_gift_coin_value_increase [special_coin_value_bonus_index];
			else if(coin_type == "lightblue")
				return bonus_lightblue_coin_value_increase [special_coin_value_bonus_index];
			else if(coin_type == "gc")
				return bonus_GC_coin_value_increase [special_coin_value_bonus_index];
			else if(coin_type == "blizzard")
				return bonus_blizzard_coin_value_increase [special_coin_value_bonus_index];
			else{
				Debug.LogError("coin_type does not seem to exist");
				return 0;
			}
		}
	}
	
	/// <summary>
	/// The tier is read from preferences for the named machine on every call rather than taken from
	/// a cached index, so other machines can be queried. An unknown machine name gives tier 0,
	/// which is 30 seconds.
	/// </summary>
	public static int get_online_regen_rate (string machine) {
		if(ABVariables.m_using_new_collection_bonus_values) {
			return new_bonus_online_seconds_per_coin [get_coin_regeneration_rate_index (machine)];
		}
		return bonus_online_seconds_per_coin [get_coin_regeneration_rate_index (machine)];
	}
	
	public static int get_offline_regen_rate (string machine) {
		if(ABVariables.m_using_new_collection_bonus_values) {
			// A group value of 2 selects the faster table, and any other value falls back to table
			// 1.
			if(ABVariables.offline_regen_speed_group_new == 2)
				return (int)new_bonus_offline_minutes_per_coin_2 [get_coin_regeneration_rate_index (machine)];
			else
				return (int)new_bonus_offline_minutes_per_coin_1 [get_coin_regeneration_rate_index (machine)];
		}
		// The old table holds whole numbers, so the cast loses nothing here.
		return (int)bonus_offline_minutes_per_coin [get_coin_regeneration_rate_index (machine)];
	}
	
	/// <summary>
	/// For the current game type the cached regen_limit_bonus_index and
	/// Progression.extra_limit_increase are used, so Set_Current_Coin_Regeneration_Index must
	/// already have run. For any other machine the tier is read from preferences and the increase
	/// comes from Progression.determine_limit_increase. Example: new set, base 150, tier 3, giving
	/// 3 + 100 + increase.
	/// </summary>
	public static int get_coin_regen_limit (string machine) {
		int temp_base_regen = 0;
		if(ABVariables.m_using_new_collection_bonus_values) {
			// The base is held to 10..100, so a configured 5 becomes 10 and 150 becomes 100.
			temp_base_regen = (int)Mathf.Clamp(ABVariables.new_base_regen_limit, 10, 100);
			if(machine != GameState.game_type)	
				return new_bonus_coin_regen_limit [get_coin_regeneration_limit_index (machine)] + temp_base_regen + Progression.determine_limit_increase (machine);
			else
				return new_bonus_coin_regen_limit [regen_limit_bonus_index] + temp_base_regen + Progression.extra_limit_increase;
		}
		else {
			// The old set adds no separate base because the table entries already contain it, for
			// example 40 at tier 0.
			if (machine != GameState.game_type)
				return bonus_coin_regen_limit [get_coin_regeneration_limit_index (machine)] + Progression.determine_limit_increase (machine);
			else
				return bonus_coin_regen_limit [regen_limit_bonus_index] + Progression.extra_limit_increase;
		}
	}
	
	/// <summary>
	/// Both branches use the same cached index, and only the table differs.
	/// </summary>
	public static int Get_Current_Drop_Frequency_Modifier () {
		if(ABVariables.m_using_new_collection_bonus_values) {
			return new_bonus_special_drop_frequency_modifier [drop_frequency_bonus_index];
		}
		return bonus_special_drop_frequency_modifier [drop_frequency_bonus_index];;
	}
	
	/// <summary>
	/// The stored tier is offset by 1, so tier 0 returns 1 and tier 3 returns 4.
	/// </summary>
	public static int Get_Current_XP_Bonus_Value () {
		return bonus_xp_for_prizes_and_special_coins + 1;	
	}
	
	/// <summary>
	/// The raw tier is returned with no table lookup.
	/// </summary>
	public static int Get_Current_Blizzard_Bonus_Value () {
		return blizzard_bonus_index;	
	}
	
	public static int Get_Current_Walls_Duration () {
		if(ABVariables.m_using_new_collection_bonus_values) {
			return new_bonus_walls_duration [coin_walls_bonus_index];
		}
		return bonus_walls_duration [coin_walls_bonus_index];	
	}
	
	public static int Get_Current_Coin_Shower_Bonus_Amount () {
		if(ABVariables.m_using_new_collection_bonus_values) {
			return new_bonus_coin_shower_amount [coin_shower_bonus_index];
		}
		return bonus_coin_shower_amount [coin_shower_bonus_index];	
	}
	
	/// <summary>
	/// This method and Get_Current_Giant_Coin_Bonus_Coins_Value are complementary: for any flag
	/// value, one of them returns 0.
	/// </summary>
	public static int Get_Current_Giant_Coin_Distance_Multiplier () {
		if(ABVariables.m_using_new_collection_bonus_values) {
			return 0;
		}
		return giant_coin_prize_spawn_distance_multiplier [giant_coin_prize_bonus_index];	
	}
	
	public static int Get_Current_Giant_Coin_Bonus_Coins_Value () {
		if(ABVariables.m_using_new_collection_bonus_values) {
			return new_giant_coin_bonus_coins [giant_coin_prize_bonus_index];
		}
		return 0;	
	}
	
	public static float Get_Chance_To_Change_To_Silver () {
		if(ABVariables.m_using_new_collection_bonus_values) {
			return new_bonus_chance_to_change_to_silver [change_to_silver_chance_bonus_index];
		}
		return bonus_chance_to_change_to_silver [change_to_silver_chance_bonus_index];
	}
	
	/// <summary>
	/// With the new set, chance 25 succeeds on 25 of the 100 possible rolls. With the old set there
	/// is no roll, and any tier above 0 always saves.
	/// </summary>
	public static bool Get_Should_Save_Prize_From_Side () {
		if(ABVariables.m_using_new_collection_bonus_values) {
			int chance = new_bonus_save_prizes_from_side_chance [save_from_sides_bonus_index];
			// The int overload of Range excludes the upper bound, giving 0..99, so the chance
			// value equals the number of successful outcomes.
			return UnityEngine.Random.Range (0, 100) < chance;
		}
		return save_from_sides_bonus_index > 0;
	}
	
	public static bool Get_Should_Save_Special_Coin_From_Side () {
		int chance = 0;
		if(ABVariables.m_using_new_collection_bonus_values) {
			chance = new_bonus_save_coins_from_side_chance [save_from_sides_bonus_index];
		}
		else {
			chance = bonus_save_coins_from_side_chance [save_from_sides_bonus_index]; 
		}
		// Both table sets roll here; tier 0 has chance 0 and never succeeds.
		return UnityEngine.Random.Range (0, 100) < chance;
	}
	
	/// <summary>
	/// This and the next seven setters leave their index unchanged when game_type matches none of
	/// the three seasons, so a value from an earlier game type persists.
	/// </summary>
	public static void Set_Coin_Regeneration_Index () {
		if (GameState.game_type == "Christmas") {
			coin_regen_bonus_index = sTools.Get_Pref ("figs_cbonus", 0);
		} 
		else if (GameState.game_type == "Valentines") {
			coin_regen_bonus_index = sTools.Get_Pref ("flowers_cbonus", 0);
		} 
		else if (GameState.game_type == "Easter") {
			coin_regen_bonus_index = sTools.Get_Pref ("eggsone_cbonus", 0);
		}
	}
	
	/// <summary>
	/// Christmas, Valentines and Easter each store this tier under their own preference key, and
	/// the same pattern holds for the setters that follow.
	/// </summary>
	public static void Set_Current_Barrier_Duration_Index () {
		if (GameState.game_type == "Christmas") {
			coin_walls_bonus_index = sTools.Get_Pref ("bells_cbonus", 0);
		} 
		else if (GameState.game_type == "Valentines") {
			coin_walls_bonus_index = sTools.Get_Pref ("bears_cbonus", 0);
		} 
		else if (GameState.game_type == "Easter") {
			coin_walls_bonus_index = sTools.Get_Pref ("chocobunny_cbonus", 0);
		}
	}
	
	public static void Set_Current_Special_Coin_Value_Index () {
		if (GameState.game_type == "Christmas") {
			special_coin_value_bonus_index = sTools.Get_Pref ("suit_cbonus", 0);
		} 
		else if (GameState.game_type == "Valentines") {
			special_coin_value_bonus_index = sTools.Get_Pref ("bracelets_cbonus", 0);
		} 
		else if (GameState.game_type == "Easter") {
			special_coin_value_bonus_index = sTools.Get_Pref ("tulips_cbonus", 0);
		}
	}
	
	public static void Set_Current_Drop_Frequency_Index () {
		if (GameState.game_type == "Christmas") {
			drop_frequency_bonus_index = sTools.Get_Pref ("trees_cbonus", 0);
		} 
		else if (GameState.game_type == "Valentines") {
			drop_frequency_bonus_index = sTools.Get_Pref ("hearts_cbonus", 0);
		} 
		else if (GameState.game_type == "Easter") {
			drop_frequency_bonus_index = sTools.Get_Pref ("basket_cbonus", 0);
		}
	}
	
	public static void Set_Current_Chance_To_Save_Index () {
		if (GameState.game_type == "Christmas") {
			save_from_sides_bonus_index = sTools.Get_Pref ("wreaths_cbonus", 0);
		} 
		else if (GameState.game_type == "Valentines") {
			save_from_sides_bonus_index = sTools.Get_Pref ("roses_cbonus", 0);
		} 
		else if (GameState.game_type == "Easter") {
			save_from_sides_bonus_index = sTools.Get_Pref ("easterbunny_cbonus", 0);
		}
	}
	
	/// <summary>
	/// It uses the same keys as get_coin_regeneration_limit_index, so the cached value and a direct
	/// read agree for the current machine.
	/// </summary>
	public static void Set_Current_Coin_Regeneration_Index () {
		 if (GameState.game_type == "Christmas") {
			regen_limit_bonus_index = sTools.Get_Pref ("stars_cbonus", 0);
		} 
		else if (GameState.game_type == "Valentines") {
			regen_limit_bonus_index = sTools.Get_Pref ("chocolates_cbonus", 0);
		} 
		else if (GameState.game_type == "Easter") {
			regen_limit_bonus_index = sTools.Get_Pref ("eggstwo_cbonus", 0);
		}
	}
	
	public static void Set_Current_Coin_Shower_Index () {
		if (GameState.game_type == "Christmas") {
			coin_shower_bonus_index = sTools.Get_Pref ("presents_cbonus", 0);
		} 
		else if (GameState.game_type == "Valentines") {
			coin_shower_bonus_index = sTools.Get_Pref ("rings_cbonus", 0);
		} 
		else if (GameState.game_type == "Easter") {
			coin_shower_bonus_index = sTools.Get_Pref ("chocobell_cbonus", 0);
		}
	}
	
	/// <summary>
	/// This stores the raw tier; the +1 is applied only in Get_Current_XP_Bonus_Value.
	/// </summary>
	public static void Set_Current_XP_Bonus_Value () {
		if (GameState.game_type == "Christmas") {
			bonus_xp_for_prizes_and_special_coins = sTools.Get_Pref ("orns_cbonus", 0);
		}
		else if (GameState.game_type == "Valentines") {
			bonus_xp_for_prizes_and_special_coins = sTools.Get_Pref ("candies_cbonus", 0);
		} 
		else if (GameState.game_type == "Easter") {
			bonus_xp_for_prizes_and_special_coins = sTools.Get_Pref ("easterhat_cbonus", 0);
		}
	}
	
	/// <summary>
	/// Unlike the setters above, this one resets to 0 for other game types, so Valentines always
	/// gets tier 0 here.
	/// </summary>
	public static void Set_Giant_Coin_Prize_Bonus_Value () {
		if (GameState.game_type == "Christmas") {
			giant_coin_prize_bonus_index = sTools.Get_Pref ("sugck_cbonus", 0);
		}
		else if(GameState.game_type == "Easter"){
			giant_coin_prize_bonus_index = sTools.Get_Pref ("chicks_cbonus", 0);
		}else {
			giant_coin_prize_bonus_index = 0;
		}
	}
	
	/// <summary>
	/// Only Christmas has this bonus, and every other game type resets the index to 0.
	/// </summary>
	public static void Set_Blizzard_Bonus_Value () {
		if (GameState.game_type == "Christmas") {
			blizzard_bonus_index = sTools.Get_Pref ("candles_cbonus", 0);
		}else {
			blizzard_bonus_index = 0;
		}
	}
	
	/// <summary>
	/// Only Valentines has this bonus, and every other game type resets the index to 0.
	/// </summary>
	public static void Set_Drop_Silver_Coin_Bonus_Value () {
		if (GameState.game_type == "Valentines") {
			change_to_silver_chance_bonus_index = sTools.Get_Pref ("charms_cbonus", 0);
		}else {
			change_to_silver_chance_bonus_index = 0;
		}
	}
	
	/// <summary>
	/// All the setters run before the count so that it reflects the current game type.
	/// </summary>
	public static void Set_All_Bonus_Indexes () {
		Set_Coin_Regeneration_Index ();
		Set_Current_Barrier_Duration_Index ();
		Set_Current_Special_Coin_Value_Index ();
		Set_Current_Drop_Frequency_Index ();
		Set_Current_Chance_To_Save_Index ();
		Set_Current_Coin_Regeneration_Index ();
		Set_Current_Coin_Shower_Index ();
		Set_Current_XP_Bonus_Value ();
		Set_Giant_Coin_Prize_Bonus_Value ();
		Set_Blizzard_Bonus_Value ();
		Set_Drop_Silver_Coin_Bonus_Value ();
		
		// Without this reset the static would accumulate across repeated calls.
		initial_bonuses_unlocked = 0;
		
		// Nine indexes are counted here. The XP value and blizzard_bonus_index do not add to the
		// count.
		if (coin_regen_bonus_index > 0)
			initial_bonuses_unlocked++;
		if (coin_walls_bonus_index > 0)
			initial_bonuses_unlocked++;
		if (special_coin_value_bonus_index > 0)
			initial_bonuses_unlocked++;
		if (drop_frequency_bonus_index > 0)
			initial_bonuses_unlocked++;
		if (save_from_sides_bonus_index > 0)
			initial_bonuses_unlocked++;
		if (regen_limit_bonus_index > 0)
			initial_bonuses_unlocked++;
		if (coin_shower_bonus_index > 0)
			initial_bonuses_unlocked++;
		if (giant_coin_prize_bonus_index > 0)
			initial_bonuses_unlocked++;
		if (change_to_silver_chance_bonus_index > 0)
			initial_bonuses_unlocked++;
		
		// For example, six nonzero tiers give a count of 6, which is capped to 4.
		if (initial_bonuses_unlocked > 4)
			initial_bonuses_unlocked = 4;
	}
	
	/// <summary>
	/// These are the same keys as Set_Coin_Regeneration_Index, but they are looked up by the
	/// machine argument instead of by GameState.game_type. An unknown machine logs an error and
	/// returns 0, which gives tier-0 rates.
	/// </summary>
	public static int get_coin_regeneration_rate_index (string machine) {
		if (machine == "Christmas") {
			return sTools.Get_Pref ("figs_cbonus", 0);
		} 
		else if (machine == "Valentines") {
			return sTools.Get_Pref ("flowers_cbonus", 0);
		} 
		else if (machine == "Easter") {
			return sTools.Get_Pref ("eggsone_cbonus", 0);
		}else {
			Debug.LogError ("game type does not match possible machines");
			return 0;
		}
	}
	
	/// <summary>
	/// The keys match Set_Current_Coin_Regeneration_Index. Unknown machines log an error and give
	/// 0, so the regen limit falls back to the tier-0 table entry.
	/// </summary>
	public static int get_coin_regeneration_limit_index (string machine) {
		if (machine == "Christmas") {
			return sTools.Get_Pref ("stars_cbonus", 0);
		} 
		else if (machine == "Valentines") {
			return sTools.Get_Pref ("chocolates_cbonus", 0);
		} 
		else if (machine == "Easter") {
			return sTools.Get_Pref ("eggstwo_cbonus", 0);
		} 
		else {
			Debug.LogError ("game type does not match possible machines");
			return 0;
		}
	}

	/// <summary>
	/// Each season's collection names map onto the same cached fields, so the result reflects the
	/// game type whose setters last ran. For example, Get_Tier("Bells") while Valentines is loaded
	/// returns the index read from "bears_cbonus".
	/// </summary>
	public static int Get_Tier (string collection_type) {
		if (collection_type == "Flowers") {
			return coin_regen_bonus_index;
		}
		else if (collection_type == "Bears") {
			return coin_walls_bonus_index;
		}
		else if (collection_type == "Bracelets") {
			return special_coin_value_bonus_index;
		}
		else if (collection_type == "Hearts") {
			return drop_frequency_bonus_index;
		}
		else if (collection_type == "Roses") {
			return save_from_sides_bonus_index;
		}
		else if (collection_type == "Chocolates") {
			return regen_limit_bonus_index;
		}
		else if (collection_type == "Rings") {
			return coin_shower_bonus_index;
		}
		else if (collection_type == "Candies") {
			// This returns the raw stored XP tier, not the +1 value from
			// Get_Current_XP_Bonus_Value.
			return bonus_xp_for_prizes_and_special_coins;
		}
		else if (collection_type == "Charms") {
			return change_to_silver_chance_bonus_index;
		}
		else if (collection_type == "Figurines") {
			return coin_regen_bonus_index;
		}
		else if (collection_type == "Bells") {
			return coin_walls_bonus_index;
		}
		else if (collection_type == "Santa Suit") {
			return special_coin_value_bonus_index;
		}
		else if (collection_type == "Christmas Trees") {
			return drop_frequency_bonus_index;
		}
		else if (collection_type == "Wreaths") {
			return save_from_sides_bonus_index;
		}
		else if (collection_type == "Stars") {
			return regen_limit_bonus_index;
		}
		else if (collection_type == "Presents") {
			return coin_shower_bonus_index;
		}
		else if (collection_type == "Ornaments") {
			return bonus_xp_for_prizes_and_special_coins;
		}
		else if (collection_type == "Sugar Cookies") {
			return giant_coin_prize_bonus_index;
		}
		else if (collection_type == "Candles") {
			return blizzard_bonus_index;
		}
		else if (collection_type == "EggsOne") {
			return coin_regen_bonus_index;
		}
		else if (collection_type == "ChocoBunny") {
			return coin_walls_bonus_index;
		}
		else if (collection_type == "Tulips") {
			return special_coin_value_bonus_index;
		}
		else if (collection_type == "Basket") {
			return drop_frequency_bonus_index;
		}
		else if (collection_type == "EasterBunny") {
			return save_from_sides_bonus_index;
		}
		else if (collection_type == "EggsTwo") {
			return regen_limit_bonus_index;
		}
		else if (collection_type == "ChocoBell") {
			return coin_shower_bonus_index;
		}
		else if (collection_type == "EasterHat") {
			return bonus_xp_for_prizes_and_special_coins;
		}
		else if (collection_type == "Chicks") {
			return giant_coin_prize_bonus_index;
		}else {
			// An unrecognised name only logs a warning and reports tier 0.
			Debug.LogWarning("No prize set found: " + collection_type);
			return 0;
		}
	}
}
