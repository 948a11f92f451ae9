/*
 * Tracks a player's experience and level for the current game type, saves XP in PlayerPrefs per
 * game type, and drives the level bar, the level-up popups and a rotating set of level-up bonuses.
 * Awake registers the instance in GameState. Start_Progression sets up rendering, rebuilds level
 * and thresholds from the static current_xp and clones the popup transforms that the animations
 * read. Add_XP feeds XP in, and crossing level_req starts Level_Up, which advances level and
 * threshold, grants the bonus named by level_up_bonus, then shows the coin for the next bonus.
 * Update grows the popups over time and sends an XP metric each minute, while level and threshold
 * state is static and shared by every instance.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class Progression : MonoBehaviour
{
    [NonSerialized]
    public static float current_xp;
    [NonSerialized]
    public static int basic_coin_xp = 1;
    [NonSerialized]
    public static int silver_coin_xp = 3;
    [NonSerialized]
    public static int special_non_silver_coin_xp = 5;
    [NonSerialized]
    public static int prize_coin_xp = 10;
    [NonSerialized]
    public static int current_level = 1;
    /// <summary>
    /// Position in the bonus cycle, 1 to 6 for Valentines and Easter and 1 to 5 for Christmas;
    /// Level_Up grants the bonus for this value and Draw_Level_Up_Coin shows its coin.
    /// </summary>
    [NonSerialized]
    public static int level_up_bonus = 1;
    [NonSerialized]
    public static int level_at_which_limit_increases = 5;
    [NonSerialized]
    public static int min_level_15_xp_coin = 3;
    [NonSerialized]
    public static int min_level_30_xp_coin = 10;
    [NonSerialized]
    public static int min_level_50_xp_coin = 15;
    /// <summary>
    /// Threshold of the level just reached, used as the left end of the level bar; it is 0 while at
    /// level 1.
    /// </summary>
    [NonSerialized]
    public static float m_previous_level_req;
    [NonSerialized]
    public static float starting_level_req = 50;
    [NonSerialized]
    public static float level_req = 50;
    /// <summary>
    /// Levels up to highest_early_level each add this flat amount, so thresholds run 50, 110, 170,
    /// 230.
    /// </summary>
    [NonSerialized]
    public static float level_req_early_addition = 60;
    [NonSerialized]
    public static int highest_early_level = 3;
    /// <summary>
    /// Past the early levels each threshold is the previous one times level_req_increase_multiplier
    /// plus this value.
    /// </summary>
    [NonSerialized]
    public static float level_req_increase_coefficient = 110;
    [NonSerialized]
    public static float level_req_increase_multiplier = 1.025f;
    /// <summary>
    /// Extra regen limit from completed bonus cycles; Set_Progression recomputes it and Level_Up
    /// adds one at the end of each cycle.
    /// </summary>
    [NonSerialized]
    public static int extra_limit_increase;
    public Renderer EASTER_PROGRESS_BAR;
    public Renderer EASTER_LEVEL_STAR;
    public TextMesh current_xp_display;
    public TextMesh current_level_display;
    public Transform OBJ_LEVEL_BAR_PROGRESS;
    public Transform OBJ_LEVEL_STAR;
    /// <summary>
    /// Bar x scale for a full level; Display_Current_Progress multiplies it by the fraction of the
    /// level done.
    /// </summary>
    public float LEVEL_BAR_SCALE_RATE = 0.67f;
    public Transform OBJ_GIANT_COIN;
    public Transform OBJ_SHOWER_COIN;
    public Transform OBJ_WALL_COIN;
    public Transform OBJ_BONUS_COIN;
    public Transform OBJ_EXTRA_LIMIT_COIN;
    public Transform OBJ_SPECIAL_SHOWER_COIN;
    public ParticleEmitter FX_LEVEL_UP;
    public ArrowPrompt S_PROMPT_LEVELING;
    /// <summary>
    /// Suffix of the per-game-type PlayerPrefs key, giving for example "Christmas_current_xp".
    /// </summary>
    [NonSerialized]
    public static string CURRENT_XP_PLAYER_PREF_KEY = "current_xp";
    /// <summary>
    /// Read in Start_Progression before any shrinking, so the two- and three-digit sizes are always
    /// taken from the original scale.
    /// </summary>
    float m_default_level_text_size;
    float m_leveL_two_digit_multiplier = 0.90f;
    float m_leveL_three_digit_multiplier = 0.70f;
    /// <summary>
    /// Set while Update_XP_Pref waits, so repeated Add_XP calls within two seconds share one write.
    /// </summary>
    bool m_updating_xp_pref;
    bool m_showing_level_up_popup = false;
    float TOTAL_LVL_UP_ANIMATION_TIME = 1.4f;
    public Transform TRANS_LEVEL_UP;
    /// <summary>
    /// Hidden clone whose scale the grow-in animation uses as full size, since the live popup is
    /// set to zero scale each time it appears.
    /// </summary>
    Transform ORIGINAL_XFORM_OF_LEVELUP_MSG;
    float elapsed_time_lvl_up;
    bool m_will_show_plus_1_regen_message;
    bool m_showing_plus_1_regen_popup = false;
    float TOTAL_PLUS_1_REGEN_ANIMATION_TIME = 1.4f;
    public Transform TRANS_PLUS_1_REGEN;
    Transform ORIGINAL_XFORM_OF_PLUS_1_REGEN_MSG;
    float elapsed_time_plus_1_regen;
    float TIME_BETWEEN_EVENTS = 60.0f;
    float m_metrics_timer;
    /// <summary>
    /// XP summed by Add_XP since the last XPGained event; Update clears it after each send.
    /// </summary>
    int m_xp_gained_since_last_event;
    int[] AD_X_EVENT_LEVELS = { 2, 5, 10, 20, 35 };
    public Transform coin_position;

    public void Awake()
    {
        // Other scripts, and CHEAT_add_100_xp, reach this instance through GameState.
        GameState.progression_script = this;
    }

    public virtual IEnumerator Start_Progression()
    {
        // Captured before Display_Current_Progress can shrink the level text.
        m_default_level_text_size = current_level_display.transform.localScale.x;
        Set_Rendering();
        Set_Progression();
        Display_Current_Progress();
        Draw_Level_Up_Coin();
        yield return new WaitForSeconds(1);
        // The clones keep the popups' starting scale as the target of the grow-in animations and
        // are hidden so they never draw.
        ORIGINAL_XFORM_OF_LEVELUP_MSG = (Transform)Instantiate(TRANS_LEVEL_UP, TRANS_LEVEL_UP.position, TRANS_LEVEL_UP.rotation);
        ORIGINAL_XFORM_OF_LEVELUP_MSG.renderer.enabled = false;
        ORIGINAL_XFORM_OF_PLUS_1_REGEN_MSG = (Transform)Instantiate(TRANS_PLUS_1_REGEN, TRANS_PLUS_1_REGEN.position, TRANS_PLUS_1_REGEN.rotation);
        ORIGINAL_XFORM_OF_PLUS_1_REGEN_MSG.renderer.enabled = false;
        MetricsJavascriptInformationConverter.player_level = current_level;
    }
    public virtual void Set_Rendering()
    {
        // Render queues layer the Easter bar at 5000, this bar at 5001, the Easter star at 5002
        // and both text meshes on top at 6000.
        OBJ_LEVEL_BAR_PROGRESS.renderer.material.renderQueue = 5001;

        current_xp_display.renderer.material.color = Color.black;
        current_xp_display.renderer.material.renderQueue = 6000;
        current_level_display.renderer.material.color = Color.black;
        current_level_display.renderer.material.renderQueue = 6000;

        // The Easter renderers are optional and only set when assigned.
        if (EASTER_PROGRESS_BAR)
            EASTER_PROGRESS_BAR.material.renderQueue = 5000;
        if (EASTER_LEVEL_STAR)
            EASTER_LEVEL_STAR.material.renderQueue = 5002;
    }

    public static void Set_Progression()
    {
        // Rebuilds current_level, level_req and m_previous_level_req from the cumulative XP,
        // truncated to an int.
        Loading_Determine_Level_And_Level_Reqs((int)current_xp);
        extra_limit_increase = determine_limit_increase(GameState.game_type);
    }

    public static int determine_limit_increase(string game_type)
    {
        int current_level = 0;
        // In a running game of the same type the live level is used; on GameSelection or for
        // another type the level comes from that type's saved XP.
        if (game_type == GameState.game_type && Application.loadedLevelName != "GameSelection")
            current_level = Progression.current_level;
        else
            current_level = get_player_level(game_type);

        int bonus_count = 0;
        // Only the three holiday types set a cycle length, which matches the number of bonuses
        // Level_Up rotates through for that type.
        if (game_type == "Valentines" || game_type == "Easter")
            bonus_count = 6;
        else if (game_type == "Christmas")
            bonus_count = 5;

        if (game_type == GameState.game_type)
            level_up_bonus = (current_level - 1) % bonus_count + 1;

        // Example for Valentines at level 8: level_up_bonus is 7 % 6 + 1 = 2, the giant coin next,
        // and increase is 7 / 6 = 1 for the one full cycle of six level-ups already granted.
        int increase = (current_level - 1) / bonus_count;
        if ((current_level - 1) % bonus_count > level_at_which_limit_increases)
            increase++;
        return increase;
    }

    public static int get_player_level(string game_type)
    {
        int current_level;
        // Reads the saved cumulative XP for the given type, with 1 when nothing is stored.
        int current_xp = PlayerPrefs.GetInt(game_type + "_" + CURRENT_XP_PLAYER_PREF_KEY, 1);

        float x = 0;
        // y holds the next level's threshold; the loop returns at the first threshold the XP falls
        // short of, so 120 XP passes 50 and 110 but not 170 and gives level 3.
        float y = starting_level_req;
        for (int i = 1; i <= highest_early_level; i++)
        {
            if (current_xp < y)
            {
                return i;
            }
            x = y;
            y = y + level_req_early_addition;
        }
        // After the early levels each threshold is y * 1.025 + 110, as in play. From 230 the
        // next is 345.75. So 200 XP gives level 4 and 230 XP level 5.
        for (current_level = highest_early_level +1 ; current_xp >= y; y = y * level_req_increase_multiplier + level_req_increase_coefficient, current_level++)
        {
            x = y;
        }

        return current_level;
    }

    public virtual void Display_Current_Progress()
    {
        // Rounds the threshold up for display, so 345.75 shows as 346, while whole values stay the
        // same because adding 0.99 does not reach the next integer.
        int level_req_rounded = (int)(level_req + 0.99f);

        current_xp_display.text = current_xp.ToString()+ "/" + level_req_rounded.ToString();
        current_level_display.text = current_level.ToString();

        // Fraction of the current level done, times the full-bar scale: 288 XP between 230 and
        // 345.75 gives 58 / 115.75 × 0.67 ≈ 0.34.
        float leveLScale = (LEVEL_BAR_SCALE_RATE * (current_xp - m_previous_level_req) / (level_req - m_previous_level_req));
        Vector3 new_Scale = OBJ_LEVEL_BAR_PROGRESS.localScale;
        new_Scale.x = leveLScale;
        OBJ_LEVEL_BAR_PROGRESS.localScale = new_Scale;
        // Wider numbers get smaller text; one-digit levels keep whatever scale the text already
        // has.
        if (current_level >= 100)
        {
            float scale = m_default_level_text_size * m_leveL_three_digit_multiplier;
            current_level_display.transform.localScale = new Vector3(scale, scale, scale);
        }
        else if (current_level >= 10)
        {
            float scale = m_default_level_text_size * m_leveL_two_digit_multiplier;
            current_level_display.transform.localScale = new Vector3(scale, scale, scale);
        }
    }

    public virtual void Add_XP(int XP)
    {
        current_xp += XP;
        
        if (current_xp >= level_req)
        {
            // StartCoroutine runs Level_Up up to its first yield at once, so level and level_req
            // are already advanced when the display below refreshes; one call gains at most one
            // level even if the XP passes several thresholds.
            StartCoroutine(Level_Up());
            // Level-ups are saved at once instead of waiting for Update_XP_Pref.
            PlayerPrefs.SetInt(GameState.game_type + "_" + CURRENT_XP_PLAYER_PREF_KEY, (int)current_xp);
        }

        m_xp_gained_since_last_event += XP;

        Display_Current_Progress();
        StartCoroutine(Update_XP_Pref());
    }

    public virtual IEnumerator Update_XP_Pref()
    {
        // The first call arms a two-second delay and calls during it do nothing; the single write
        // afterwards stores whatever current_xp holds by then.
        if (!m_updating_xp_pref)
        {
            m_updating_xp_pref = true;
            yield return new WaitForSeconds(2);
            m_updating_xp_pref = false;
            PlayerPrefs.SetInt(GameState.game_type + "_" + CURRENT_XP_PLAYER_PREF_KEY, (int)current_xp);
        }
    }

    public static void Loading_Determine_Level_And_Level_Reqs(int experience)
    {
        // Replays the threshold steps from level 1, so the result matches repeated
        // Set_Level_Req_When_Leveling_Up calls; 200 XP passes 50, 110 and 170 and stops below 230
        // at level 4 with m_previous_level_req 170.
        m_previous_level_req = 0;
        level_req = starting_level_req;
        for (current_level = 1; current_level <= highest_early_level; current_level++)
        {
            if (experience >= level_req)
            {
                m_previous_level_req = level_req;
                level_req = level_req + level_req_early_addition;
            }
            else
            {
                // Returning here leaves current_level at the first level whose threshold the XP
                // has not reached, with level_req still that threshold.
                return;
            }
        }

        // XP equal to the requirement has reached the next level, as in Add_XP.
        while (experience >= level_req)
        {
            m_previous_level_req = level_req;
            level_req = level_req * level_req_increase_multiplier + level_req_increase_coefficient;
            current_level++;
        }
    }
    public virtual void Set_Level_Req_When_Leveling_Up()
    {
        // Level_Up has already incremented current_level, so the flat step still applies on
        // reaching level 4 (170 becomes 230), and reaching level 5 gives 230 × 1.025 + 110 =
        // 345.75.
        if (current_level <= highest_early_level + 1)
        {
            m_previous_level_req = level_req;
            level_req = level_req + level_req_early_addition;
        }
        else
        {
            m_previous_level_req = level_req;
            level_req = level_req * level_req_increase_multiplier + level_req_increase_coefficient;
        }
    }
    public virtual IEnumerator Level_Up()
    {
        // The tutorial is started only when leaving level 1, and the flag is set whether or not it
        // ran; Tutorial_Message also checks its own key.
        if (current_level == 1)
        {
            if(sTools.Get_Pref("showed_lvl_up_tutorial", 0)==0)
                StartCoroutine(Tutorial_Message());
            PlayerPrefs.SetInt("showed_lvl_up_tutorial", 1);
        }

        // Started before the level changes so the popup sound and the quarter-second delay begin
        // at once.
        StartCoroutine(Draw_Level_Up_Message());

        current_level++;
        Display_Current_Progress();

        Set_Level_Req_When_Leveling_Up();
        
        FX_LEVEL_UP.emit = true;
        
        MetricsJavascriptInformationConverter.player_level = current_level;
        
        // Events
        MetricsJavascriptInformationConverter event_metric = new MetricsJavascriptInformationConverter();
        event_metric.add_param("Machine", Application.loadedLevelName, false);
        event_metric.add_param("Level", current_level.ToString(), false);

        int end_of_bracket = (current_level/10+1)*10;
        int start_of_bracket = end_of_bracket-9;

        event_metric.track_event("Level_Up", "Stats", "Level", string.Empty);

        // Coin Success Metric
        float coins_collected = Pan_Player.get_collected_coins();
        // The ratio is only sent when coins were collected, so the total is never zero; 30
        // collected and 10 guttered report 75.
        if (coins_collected > 0)
        {
            float coins_guttered = Pan_Carnie.get_guttered_coins();
            float coins_total = coins_collected + coins_guttered;
            float coins_success_ratio = (coins_collected/coins_total) * 100;

            event_metric.track_event("CoinCollectRatioNew", "Gameplay", "CoinSuccess", string.Empty, (int)coins_success_ratio);
        }

        // The level-up effect emits for 1.25 seconds, and the bonus is granted only after this
        // wait.
        yield return new WaitForSeconds(1.25f);
        FX_LEVEL_UP.emit = false;
        // Christmas cycle: fill holes, coin shower, giant coin, silver coins, then one extra regen
        // limit and back to 1.
        if (GameState.game_type == "Christmas")
        {
            if (level_up_bonus == 1)
            {
                StartCoroutine(GameState.game_script.Fill_Holes_Start());
                level_up_bonus = 2;
            }
            else if (level_up_bonus == 2)
            {
                StartCoroutine(GameState.spawner_script.Coin_Shower());
                level_up_bonus = 3;
            }
            else if (level_up_bonus == 3)
            {
                StartCoroutine(GameState.spawner_script.Spawn_Giant_Coin());
                level_up_bonus = 4;
            }
            else if (level_up_bonus == 4)
            {
                Silver_Coin_Bonus();
                level_up_bonus = 5;
            }
            else if (level_up_bonus <= 5)
            {
                extra_limit_increase += 1;
                var limitEvent = new MetricsJavascriptInformationConverter();
                limitEvent.add_param("Machine", Application.loadedLevelName);
                limitEvent.add_param("Current_Increase", extra_limit_increase.ToString());
                limitEvent.track_event("RegenLimitIncreased", "Stats", "RegenLimit", "LevelUp");
                    
                level_up_bonus = 1;
                // Read by Remove_Level_Up_Message, which shows the +1 regen popup after the
                // level-up popup closes.
                m_will_show_plus_1_regen_message = true;

            }
            else
            {
                Debug.Log("Unknown level_up_bonus: " + level_up_bonus);
                level_up_bonus = 1;
            }
        } else if (GameState.game_type == "Valentines" || GameState.game_type == "Easter")
        {

            if (level_up_bonus == 1)
            {
                GameState.spawner_script.Special_Coins_Effect();
                level_up_bonus = 2;
            }
            else if (level_up_bonus == 2)
            {
                StartCoroutine(GameState.spawner_script.Spawn_Giant_Coin());
                level_up_bonus = 3;
            }
            else if (level_up_bonus == 3)
            {
                StartCoroutine(GameState.spawner_script.Coin_Shower());
                level_up_bonus = 4;
            }
            else if (level_up_bonus == 4)
            {
                StartCoroutine(GameState.game_script.Fill_Holes_Start());
                level_up_bonus = 5;
            }
            else if (level_up_bonus <= 5)
            {
                Silver_Coin_Bonus();
                level_up_bonus = 6;
            }
            else if (level_up_bonus <= 6)
            {
                extra_limit_increase += 1;
                var limitEvent = new MetricsJavascriptInformationConverter();
                limitEvent.add_param("Machine", Application.loadedLevelName);
                limitEvent.add_param("Current_Increase", extra_limit_increase.ToString());
                limitEvent.track_event("RegenLimitIncreased", "Stats", "RegenLimit", "LevelUp");

                level_up_bonus = 1;
                m_will_show_plus_1_regen_message = true;

            }
            else
            {
                Debug.Log("Unknown level_up_bonus: " + level_up_bonus);
                level_up_bonus = 1;
            }

        } 

        // Shows the coin for the next bonus; it runs after the wait, so the displayed coin changes
        // only once the bonus has fired.
        Draw_Level_Up_Coin();
    }

    /// <summary>
    /// Puts the coin matching level_up_bonus at coin_position and parks the rest at (0, 20, 0); the
    /// wall coin stands for Fill_Holes_Start and the bonus coin for Silver_Coin_Bonus, Christmas
    /// leaves the special shower coin where it is, and other game types move nothing.
    /// </summary>
    public virtual void Draw_Level_Up_Coin()
    {
        if (GameState.game_type == "Valentines" || GameState.game_type == "Easter")
        {
            if (level_up_bonus == 1)
                OBJ_SPECIAL_SHOWER_COIN.localPosition = coin_position.localPosition;
            else
                OBJ_SPECIAL_SHOWER_COIN.localPosition = new Vector3(0, 20, 0);

            if (level_up_bonus == 2)
                OBJ_GIANT_COIN.localPosition = coin_position.localPosition;
            else
                OBJ_GIANT_COIN.localPosition = new Vector3(0, 20, 0);

            if (level_up_bonus == 3)
                OBJ_SHOWER_COIN.localPosition = coin_position.localPosition;
            else
                OBJ_SHOWER_COIN.localPosition = new Vector3(0, 20, 0);

            if (level_up_bonus == 4)
                OBJ_WALL_COIN.localPosition = coin_position.localPosition;
            else
                OBJ_WALL_COIN.localPosition = new Vector3(0, 20, 0);

            if (level_up_bonus == 5)
                OBJ_BONUS_COIN.localPosition = coin_position.localPosition;
            else
                OBJ_BONUS_COIN.localPosition = new Vector3(0, 20, 0);

            if (level_up_bonus == 6)
                OBJ_EXTRA_LIMIT_COIN.localPosition = coin_position.localPosition;
            else
                OBJ_EXTRA_LIMIT_COIN.localPosition = new Vector3(0, 20, 0);
        }
        else if (GameState.game_type == "Christmas")
        {
            if (level_up_bonus == 1)
                OBJ_WALL_COIN.localPosition = coin_position.localPosition;
            else
                OBJ_WALL_COIN.localPosition = new Vector3(0, 20, 0);
            if (level_up_bonus == 2)
                OBJ_SHOWER_COIN.localPosition = coin_position.localPosition;
            else
                OBJ_SHOWER_COIN.localPosition = new Vector3(0, 20, 0);
            if (level_up_bonus == 3)
                OBJ_GIANT_COIN.localPosition = coin_position.localPosition;
            else
                OBJ_GIANT_COIN.localPosition = new Vector3(0, 20, 0);
            if (level_up_bonus == 4)
                OBJ_BONUS_COIN.localPosition = coin_position.localPosition;
            else
                OBJ_BONUS_COIN.localPosition = new Vector3(0, 20, 0);
            if (level_up_bonus == 5)
                OBJ_EXTRA_LIMIT_COIN.localPosition = coin_position.localPosition;
            else
                OBJ_EXTRA_LIMIT_COIN.localPosition = new Vector3(0, 20, 0);
        }
    }

    public virtual IEnumerator Tutorial_Message()
    {
        // Returns at once if this tutorial was ever shown; otherwise the key is set before the
        // delays, so a second start during them also returns.
        if (sTools.Get_Pref("lvl_up_tutorial", 0) == 1)
            yield break;
            
        PlayerPrefs.SetInt("lvl_up_tutorial", 1);
        // The prompt appears five seconds after the first level-up and stays for five seconds.
        yield return new WaitForSeconds(5);
        S_PROMPT_LEVELING.Display(true);
        yield return new WaitForSeconds(5);
        S_PROMPT_LEVELING.Hide(true);
    }

    public virtual void Silver_Coin_Bonus()
    {
        // Starts seven silver-coin conversions at once, each as its own coroutine on the spawner.
        StartCoroutine(GameState.spawner_script.Convert_Random_Coin_To_Special(false, GameState.Silver_Coin_Index));
        StartCoroutine(GameState.spawner_script.Convert_Random_Coin_To_Special(false, GameState.Silver_Coin_Index));
        StartCoroutine(GameState.spawner_script.Convert_Random_Coin_To_Special(false, GameState.Silver_Coin_Index));
        StartCoroutine(GameState.spawner_script.Convert_Random_Coin_To_Special(false, GameState.Silver_Coin_Index));
        StartCoroutine(GameState.spawner_script.Convert_Random_Coin_To_Special(false, GameState.Silver_Coin_Index));
        StartCoroutine(GameState.spawner_script.Convert_Random_Coin_To_Special(false, GameState.Silver_Coin_Index));
        StartCoroutine(GameState.spawner_script.Convert_Random_Coin_To_Special(false, GameState.Silver_Coin_Index));
    }

    public virtual void Reset_Progression()
    {
        // Clears only the saved XP for this game type; the static level state in memory is
        // unchanged.
        PlayerPrefs.SetInt(GameState.game_type + "_" + CURRENT_XP_PLAYER_PREF_KEY, 0);
    }

    public virtual void Update()
    {
        // The level-up popup animates first, and the regen popup only while no level-up popup is
        // growing.
        if(m_showing_level_up_popup)
            Animate_Level_Up_Message();
        else if(m_showing_plus_1_regen_popup)
            Animate_Plus_1_Regen_Message();

        m_metrics_timer += Time.deltaTime;
        // After more than 60 seconds of frame time, sends the XP gained in that span and restarts
        // both counts.
        if (m_metrics_timer > TIME_BETWEEN_EVENTS)
        {
            MetricsJavascriptInformationConverter xp_gained_metric = new MetricsJavascriptInformationConverter();
            xp_gained_metric.add_param("Machine", Application.loadedLevelName);
            xp_gained_metric.track_event("XPGained", "Stats", "XP", string.Empty, m_xp_gained_since_last_event);

            m_metrics_timer = 0;
            m_xp_gained_since_last_event = 0;
        }
    }

    public virtual void Animate_Level_Up_Message()
    {
        elapsed_time_lvl_up += Time.deltaTime;
        // Grows the scale linearly from zero to the clone's scale over 1.4 seconds, so at 0.7
        // seconds the popup is half size.
        float percent_complete = elapsed_time_lvl_up/TOTAL_LVL_UP_ANIMATION_TIME;

        if (percent_complete > 1.0f)
        {
            m_showing_level_up_popup = false;
            // Snaps to exactly the full scale, since the last frame's fraction can pass 1.
            TRANS_LEVEL_UP.localScale = ORIGINAL_XFORM_OF_LEVELUP_MSG.localScale;
            StartCoroutine(Remove_Level_Up_Message());
        }
        else
        {
            TRANS_LEVEL_UP.localScale = ORIGINAL_XFORM_OF_LEVELUP_MSG.localScale * percent_complete;   
        }
    }

    public virtual void Animate_Plus_1_Regen_Message()
    {
        elapsed_time_plus_1_regen += Time.deltaTime;
        float percent_complete = elapsed_time_plus_1_regen/TOTAL_PLUS_1_REGEN_ANIMATION_TIME;

        if(percent_complete > 1.0f)
        {
            m_showing_plus_1_regen_popup = false;
            TRANS_PLUS_1_REGEN.localScale = ORIGINAL_XFORM_OF_PLUS_1_REGEN_MSG.localScale;
            StartCoroutine(Remove_Plus_1_Regen_Message());
        }
        else
        {
            TRANS_PLUS_1_REGEN.localScale = ORIGINAL_XFORM_OF_PLUS_1_REGEN_MSG.localScale * percent_complete;
        }
    }

    public virtual IEnumerator Draw_Level_Up_Message()
    {
        GameState.sound_script.play_menu_sfx("collection_unlocked");
        yield return new WaitForSeconds(0.25f);

        TRANS_LEVEL_UP.gameObject.active = true;

        m_showing_level_up_popup = true;
        elapsed_time_lvl_up = 0;
        // Placed one unit in front of the main camera at zero scale; Update then grows it while
        // m_showing_level_up_popup is set.
        TRANS_LEVEL_UP.position = Camera.mainCamera.transform.position + Camera.mainCamera.transform.forward;
        TRANS_LEVEL_UP.localScale = new Vector3(0,0,0);
    }

    public virtual IEnumerator Remove_Level_Up_Message()
    {
        yield return new WaitForSeconds(2);
        TRANS_LEVEL_UP.gameObject.active = false;
        // The regen popup is chained only after the level-up popup has hidden, so the two never
        // show together.
        if(m_will_show_plus_1_regen_message)
        {
            m_will_show_plus_1_regen_message = false;
            StartCoroutine(Draw_Plus_1_Regen_Message());
        }
    }

    public virtual IEnumerator Draw_Plus_1_Regen_Message()
    {
        yield return new WaitForSeconds(0.25f);

        TRANS_PLUS_1_REGEN.gameObject.active = true;

        m_showing_plus_1_regen_popup = true;
        elapsed_time_plus_1_regen = 0;
        // Placed one unit in front of the main camera at zero scale for
        // Animate_Plus_1_Regen_Message to grow.
        TRANS_PLUS_1_REGEN.position = Camera.mainCamera.transform.position + Camera.mainCamera.transform.forward;
        TRANS_PLUS_1_REGEN.localScale = new Vector3(0,0,0);
    }

    public virtual IEnumerator Remove_Plus_1_Regen_Message()
    {   
        GameState.sound_script.play_character_sfx("prize_recieved");
        yield return new WaitForSeconds(2);
        TRANS_PLUS_1_REGEN.gameObject.active = false;
        // The rating dialog follows once the regen popup has hidden.
        RateUsDialog.show();
    }

    public virtual void CHEAT_add_100_xp()
    {
        // Goes through GameState's registered instance rather than this one.
        GameState.progression_script.Add_XP(100);
    }
}
