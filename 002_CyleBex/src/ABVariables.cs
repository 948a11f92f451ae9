/*
 * Declares the game's tunable values as static ABVariable fields, each with a name and a default,
 * and exposes them through typed accessors. Each accessor reads the variable's Value and returns
 * it, because is_debug_mode returns false. The other path in each accessor reads a PlayerPrefs
 * entry keyed by an uppercase string that matches the field name, using the variant value as the
 * fallback. That value is read once and kept in a public static m_ field, guarded by a private
 * was_set flag. The float delays are in seconds wherever the code shown uses them.
 */
using UnityEngine;

public class ABVariables
{
    /// <summary>
    /// Uses the single-name CreateAssetBundle overload, which appends the _ios, _android and
    /// _standalone suffixes to the base name.
    /// </summary>
    static public readonly ABVariable<AssetBundle> START_BUTTON_ASSET = ABTestManager.CreateAssetBundle<AssetBundle>("StartButtonAsset", string.Empty);
  /// <summary>
  /// AdSystem waits this many seconds in its busy timer, so the default of 3f blocks repeat
  /// interstitial requests for 3 seconds.
  /// </summary>
  static public readonly ABVariable<float> AD_SYSTEM_IS_BUSY_TIMEOUT = ABTestManager.Create<float>("Ad_System_Is_Busy_Timeout", 3f);
  static public readonly ABVariable<float> TJ_FIRST_GETTAPPOINTS_DELAY = ABTestManager.Create<float>("TJ_First_GetTapPoints_Delay", 3f);
  static public readonly ABVariable<float> TJ_SECOND_GETTAPPOINTS_DELAY = ABTestManager.Create<float>("TJ_Second_GetTapPoints_Delay", 10f);
  static public readonly ABVariable<int> USE_INTERPOLATION = ABTestManager.Create<int>("Use_Interpolation", 0);
  static public readonly ABVariable<int> USE_MASS_CHANGERS = ABTestManager.Create<int>("Use_Mass_Changers", 1);
  static public readonly ABVariable<float> FIXED_DELTA_TIMESTEP = ABTestManager.Create<float>("Fixed_Delta_Timestep", .023f);
  static public readonly ABVariable<int> NEW_BASE_REGEN_LIMIT = ABTestManager.Create<int>("New_Base_Regen_Limit", 40);
  static public readonly ABVariable<int> OFFLINE_REGEN_SPEED_GROUP_NEW = ABTestManager.Create<int>("Offline_Regen_Speed_Group_New", 1);
  /// <summary>
  /// The only variable whose name matches the PlayerPrefs key used by its accessor; the others use
  /// mixed-case names while their keys are uppercase.
  /// </summary>
  static public readonly ABVariable<int> EXTRA_COINS_AFTER_GIANT = ABTestManager.Create<int>("EXTRA_COINS_AFTER_GIANT", 0);
  static public readonly ABVariable<int> INCREASE_TO_BOX_COIN_CHANCE = ABTestManager.Create<int>("Increase_To_Box_Coin_Chance", 0);
  static public readonly ABVariable<int> CHRISTMAS_STARTING_FRONT_COIN = ABTestManager.Create<int>("Christmas_Starting_Front_Coin", 2);
  static public readonly ABVariable<int> CHRISTMAS_STARTING_REAR_COIN = ABTestManager.Create<int>("Christmas_Starting_Rear_Coin", 10);
    static public readonly ABVariable<int> NOTIFY_AT_HALF_COINS = ABTestManager.Create<int>("Notify_At_Half_Coins", 1);
    static public readonly ABVariable<float> OUT_OF_COINS_POPUP_DELAY = ABTestManager.Create<float>( "Out_Of_Coins_Popup_Delay", 5f );
  static public readonly ABVariable<int> USE_TRANSPARENT_OUT_OF_COINS = ABTestManager.Create<int>("Use_Transparent_Out_Of_Coins", 1);

  /// <summary>
  /// Written only on the PlayerPrefs path below; being public, other code can also assign it
  /// directly.
  /// </summary>
  static public float m_fixed_delta_timestep = 0f;

  static private bool m_fixed_delta_timestep_was_set = false;

  /// <summary>
  /// Returns false, so every accessor in this class returns at its first check with the variable's
  /// current Value.
  /// </summary>
  static private bool is_debug_mode()
  {
    bool debug_mode = false;
    return debug_mode;
  }

  /// <summary>
  /// Reads FIXED_DELTA_TIMESTEP.Value, whose default is .023 as passed to Create, and returns it
  /// unless is_debug_mode reports true.
  /// </summary>
  static public float fixed_delta_timestep { get
  {
    string key_name = "FIXED_DELTA_TIMESTEP";
    float ab_var_value = FIXED_DELTA_TIMESTEP.Value;
    Send_Event_If_Needed(key_name, ab_var_value);

    if (is_debug_mode() == false)
      return ab_var_value;

    // Once the override has been read, later calls return the cached copy, so changes to the
    // PlayerPrefs entry later in the session are not seen on this path.
    if (true == m_fixed_delta_timestep_was_set)
      return m_fixed_delta_timestep;
    m_fixed_delta_timestep_was_set = true;

    // PlayerPrefs.GetFloat returns the float stored under FIXED_DELTA_TIMESTEP, or the variant
    // value when the key is absent; for example, with no key and a variant of .023, .023 is
    // cached.
    m_fixed_delta_timestep = PlayerPrefs.GetFloat(key_name, ab_var_value);
    return m_fixed_delta_timestep;
  } }

  static public int m_christmas_starting_rear_coin = 0;
  static private bool m_christmas_starting_rear_coin_was_set = false;
    /// <summary>
    /// Same read-then-cache pattern with PlayerPrefs.GetInt, for the variable whose default is 10.
    /// </summary>
    static public int christmas_starting_rear_coin { get
    {
        string key_name = "CHRISTMAS_STARTING_REAR_COIN";
        int ab_var_value = CHRISTMAS_STARTING_REAR_COIN.Value;
        Send_Event_If_Needed(key_name, ab_var_value);
        if ( is_debug_mode() == false )
        {
            return ab_var_value;
        }

        if ( true == m_christmas_starting_rear_coin_was_set )
        {
            return m_christmas_starting_rear_coin;
        }
        m_christmas_starting_rear_coin_was_set = true;
        // With no stored CHRISTMAS_STARTING_REAR_COIN key, the variant value (10 by default)
        // becomes the cached value.
        m_christmas_starting_rear_coin = PlayerPrefs.GetInt( key_name, ab_var_value );
        return m_christmas_starting_rear_coin;
    } }

    static public int m_christmas_starting_front_coin = 0;
  static private bool m_christmas_starting_front_coin_was_set = false;
    /// <summary>
    /// Same pattern for the front value, whose default is 2; it has its own flag and field, so the
    /// two caches fill independently.
    /// </summary>
    static public int christmas_starting_front_coin { get
    {
        string key_name = "CHRISTMAS_STARTING_FRONT_COIN";
        int ab_var_value = CHRISTMAS_STARTING_FRONT_COIN.Value;
        Send_Event_If_Needed( key_name, ab_var_value );
      if (is_debug_mode() == false)
            return CHRISTMAS_STARTING_FRONT_COIN.Value;

      if ( true == m_christmas_starting_front_coin_was_set )
      {
          return m_christmas_starting_front_coin;
      }
        m_christmas_starting_front_coin_was_set = true;
        m_christmas_starting_front_coin = PlayerPrefs.GetInt( key_name, ab_var_value );
        return m_christmas_starting_front_coin;
    } }

    static public int m_use_transparent_out_of_coins_popup = 0;
    static private bool m_use_transparent_out_of_coins_popup_was_set = false;
    /// <summary>
    /// Returns the raw int (default 1); callers decide how to read the number.
    /// </summary>
    static public int use_transparent_out_of_coins_popup { get
    {
        string key_name = "USE_TRANSPARENT_OUT_OF_COINS";
        int ab_var_value = USE_TRANSPARENT_OUT_OF_COINS.Value;
        Send_Event_If_Needed( key_name, ab_var_value );
        if (is_debug_mode() == false)
            return USE_TRANSPARENT_OUT_OF_COINS.Value;

        if ( true == m_use_transparent_out_of_coins_popup_was_set )
        {
            return m_use_transparent_out_of_coins_popup;
        }
        m_use_transparent_out_of_coins_popup_was_set = true;
        m_use_transparent_out_of_coins_popup = PlayerPrefs.GetInt( key_name, ab_var_value );
        return m_use_transparent_out_of_coins_popup;
    } }

    static public float m_out_of_coins_popup_delay = 0f;
    static private bool m_out_of_coins_popup_delay_was_set = false;
    /// <summary>
    /// Float accessor with a default of 5; the PlayerPrefs path uses GetFloat, matching the float
    /// type of the variable.
    /// </summary>
    static public float out_of_coins_popup_delay { get
    {
        string key_name = "OUT_OF_COINS_POPUP_DELAY";
        float ab_var_value = OUT_OF_COINS_POPUP_DELAY.Value;
        Send_Event_If_Needed( key_name, ab_var_value );
        if (is_debug_mode() == false)
            return OUT_OF_COINS_POPUP_DELAY.Value;

        if ( true == m_out_of_coins_popup_delay_was_set )
        {
            return m_out_of_coins_popup_delay;
        }
        m_out_of_coins_popup_delay_was_set = true;
        m_out_of_coins_popup_delay = PlayerPrefs.GetFloat( key_name, ab_var_value );
        return m_out_of_coins_popup_delay;
    } }

    static public int m_increase_to_box_coin_chance = 0;
    static private bool m_increase_to_box_coin_chance_was_set = false;
    /// <summary>
    /// Int accessor with a default of 0, following the same cached-override pattern.
    /// </summary>
    static public int increase_to_box_coin_chance { get
    {
        string key_name = "INCREASE_TO_BOX_COIN_CHANCE";
        int ab_var_value = INCREASE_TO_BOX_COIN_CHANCE.Value;
        Send_Event_If_Needed( key_name, ab_var_value );
        if (is_debug_mode() == false)
            return INCREASE_TO_BOX_COIN_CHANCE.Value;

        if ( true == m_increase_to_box_coin_chance_was_set )
        {
            return m_increase_to_box_coin_chance;
        }
        m_increase_to_box_coin_chance_was_set = true;
        m_increase_to_box_coin_chance = PlayerPrefs.GetInt( key_name, ab_var_value );
        return m_increase_to_box_coin_chance;
    } }

    static public int m_extra_coins_after_giant = 0;
    static private bool m_extra_coins_after_giant_was_set = false;
    /// <summary>
    /// Its key and its variable name are both EXTRA_COINS_AFTER_GIANT; the default is 0.
    /// </summary>
    static public int extra_coins_after_giant { get
    {
        string key_name = "EXTRA_COINS_AFTER_GIANT";
        int ab_var_value = EXTRA_COINS_AFTER_GIANT.Value;
        Send_Event_If_Needed( key_name, ab_var_value );
        if ( is_debug_mode() == false )
            return EXTRA_COINS_AFTER_GIANT.Value;

        if ( true == m_extra_coins_after_giant_was_set )
        {
            return m_extra_coins_after_giant;
        }
        m_extra_coins_after_giant_was_set = true;
        m_extra_coins_after_giant = PlayerPrefs.GetInt( key_name, ab_var_value );
        return m_extra_coins_after_giant;
    } }

    static public float m_ad_system_is_busy_timeout = 0f;
  static private bool m_ad_system_is_busy_timeout_was_set = false;
  /// <summary>
  /// Written as a method rather than a property; AdSystem calls it each time its busy timer starts,
  /// so a new variant value applies from the next timer.
  /// </summary>
  static public float get_ad_sys_is_busy_timeout()
  {
    string key_name = "AD_SYSTEM_IS_BUSY_TIMEOUT";
    float ab_var_value = AD_SYSTEM_IS_BUSY_TIMEOUT.Value;
    Send_Event_If_Needed(key_name, ab_var_value);

    if (is_debug_mode() == false)
      return AD_SYSTEM_IS_BUSY_TIMEOUT.Value;

    if (true == m_ad_system_is_busy_timeout_was_set)
      return m_ad_system_is_busy_timeout;
    m_ad_system_is_busy_timeout_was_set = true;

    m_ad_system_is_busy_timeout = PlayerPrefs.GetFloat(key_name, ab_var_value);
    return m_ad_system_is_busy_timeout;
  }
  
  static public float m_first_gettappoints_delay = 0;
  static private bool m_first_gettappoints_delay_was_set = false;
  /// <summary>
  /// Float delay with a default of 3, with its own cache field and flag.
  /// </summary>
  static public float get_tj_first_gettappoints_delay()
  {
    string key_name = "TJ_FIRST_GETTAPPOINTS_DELAY";
    float ab_var_value = TJ_FIRST_GETTAPPOINTS_DELAY.Value;
    Send_Event_If_Needed(key_name, ab_var_value);

    if (is_debug_mode() == false)
      return TJ_FIRST_GETTAPPOINTS_DELAY.Value;

    if (true == m_first_gettappoints_delay_was_set)
      return m_first_gettappoints_delay;
    m_first_gettappoints_delay_was_set = true;

    m_first_gettappoints_delay = PlayerPrefs.GetFloat(key_name, ab_var_value);
    return m_first_gettappoints_delay;
  }
  
  static public float m_second_gettappoints_delay = 0;
  static private bool m_second_gettappoints_delay_was_set = false;
  /// <summary>
  /// Second delay, with a default of 10; it shares no state with the first delay.
  /// </summary>
  static public float get_tj_second_gettappoints_delay()
  {
    string key_name = "TJ_SECOND_GETTAPPOINTS_DELAY";
    float ab_var_value = TJ_SECOND_GETTAPPOINTS_DELAY.Value;
    Send_Event_If_Needed(key_name, ab_var_value);

    if (is_debug_mode() == false)
      return TJ_SECOND_GETTAPPOINTS_DELAY.Value;

    if (true == m_second_gettappoints_delay_was_set)
      return m_second_gettappoints_delay;
    m_second_gettappoints_delay_was_set = true;

    m_second_gettappoints_delay = PlayerPrefs.GetFloat(key_name, ab_var_value);
    return m_second_gettappoints_delay;
  }
  
  static public int m_use_interpolation = 0;
  static private bool m_use_interpolation_was_set = false;
  /// <summary>
  /// Int flag with a default of 0, read through the same pattern.
  /// </summary>
  static public int use_interpolation { get
  {
    string key_name = "USE_INTERPOLATION";
    int ab_var_value = USE_INTERPOLATION.Value;
    Send_Event_If_Needed(key_name, ab_var_value);

    if (is_debug_mode() == false)
      return USE_INTERPOLATION.Value;

    if (true == m_use_interpolation_was_set)
      return m_use_interpolation;
    m_use_interpolation_was_set = true;

    m_use_interpolation = PlayerPrefs.GetInt(key_name, ab_var_value);
    return m_use_interpolation;
  } }
  
  static public int m_use_mass_changers = 0;
  static private bool m_use_mass_changers_was_set = false;
  /// <summary>
  /// Int flag with a default of 1.
  /// </summary>
  static public int use_mass_changers { get
  {
    string key_name = "USE_MASS_CHANGERS";
    int ab_var_value = USE_MASS_CHANGERS.Value;
    Send_Event_If_Needed(key_name, ab_var_value);

    if (is_debug_mode() == false)
      return USE_MASS_CHANGERS.Value;

    if (true == m_use_mass_changers_was_set)
      return m_use_mass_changers;
    m_use_mass_changers_was_set = true;

    m_use_mass_changers = PlayerPrefs.GetInt(key_name, ab_var_value);
    return m_use_mass_changers;
  } }

  /// <summary>
  /// A plain public flag with no variable or accessor behind it; it stays false unless other code
  /// assigns it.
  /// </summary>
  static public bool m_using_new_collection_bonus_values = false;
  
  static public int m_new_base_regen_limit = 0;
  static private bool m_new_base_regen_limit_was_set = false;
  /// <summary>
  /// Int limit with a default of 40.
  /// </summary>
  static public int new_base_regen_limit { get
  {
    string key_name = "NEW_BASE_REGEN_LIMIT";
    int ab_var_value = NEW_BASE_REGEN_LIMIT.Value;
    Send_Event_If_Needed(key_name, ab_var_value);

    if (is_debug_mode() == false)
      return NEW_BASE_REGEN_LIMIT.Value;

    if (true == m_new_base_regen_limit_was_set)
      return m_new_base_regen_limit;
    m_new_base_regen_limit_was_set = true;

    m_new_base_regen_limit = PlayerPrefs.GetInt(key_name, ab_var_value);
    return m_new_base_regen_limit;
  } }
  
  static public int m_offline_regen_speed_group_new = 0;
  static private bool m_offline_regen_speed_group_new_was_set = false;
  /// <summary>
  /// Int value with a default of 1.
  /// </summary>
  static public int offline_regen_speed_group_new { get
  {
    string key_name = "OFFLINE_REGEN_SPEED_GROUP_NEW";
    int ab_var_value = OFFLINE_REGEN_SPEED_GROUP_NEW.Value;
    Send_Event_If_Needed(key_name, ab_var_value);

    if (is_debug_mode() == false)
      return OFFLINE_REGEN_SPEED_GROUP_NEW.Value;

    if (true == m_offline_regen_speed_group_new_was_set)
      return m_offline_regen_speed_group_new;
    m_offline_regen_speed_group_new_was_set = true;

    m_offline_regen_speed_group_new = PlayerPrefs.GetInt(key_name, ab_var_value);
    return m_offline_regen_speed_group_new;
  } }
    
    static public int m_notify_at_half_coins = 0;
    static private bool m_notify_at_half_coins_was_set = false;
    /// <summary>
    /// Written as a method like the other getters named get_; its default is 1.
    /// </summary>
    static public int get_notify_at_half_coins()
    {
        string key_name = "NOTIFY_AT_HALF_COINS";
        int ab_var_value = NOTIFY_AT_HALF_COINS.Value;
        Send_Event_If_Needed( key_name, ab_var_value );
        if (is_debug_mode() == false)
            return NOTIFY_AT_HALF_COINS.Value;

        if ( true == m_notify_at_half_coins_was_set )
        {
            return m_notify_at_half_coins;
        }
      m_notify_at_half_coins_was_set = true;
      m_notify_at_half_coins = PlayerPrefs.GetInt( key_name, ab_var_value );
      return m_notify_at_half_coins;
    }
    

    static private void Send_Event_If_Needed(string pp_string, float ab_var_value)
  {
  }

    static private void Send_Event_If_Needed( string pp_string, int ab_var_value )
    {
    }

    public static float get_iap_cooldown( string offer_name )
    {
        return 0;
    }
}
