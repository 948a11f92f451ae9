/*
 * Tracks what the player's pan catches and turns it into coins, experience, bonus drops and
 * on-screen messages. OnTriggerEnter handles each caught coin or trinket: it awards XP, applies
 * special-coin effects, adds to the coin total through Add_Coin_To_Player, and extends the streak
 * counted by Coin_Drop_Bonus. Update animates the streak, special and prize messages every frame.
 * Once a second passes with no coin, Update feeds the streak into Apply_Coin_Bonus, which adds up
 * points and calls Determine_Bonus_Type to spawn a special coin or trinket when a threshold is
 * reached. Coin totals, the prize flag, the drop counter and the gc object count are kept in
 * PlayerPrefs, and Start_Pan_Player sets up the default text scale and the prize message transform
 * that later display code reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Pan_Player : MonoBehaviour
{
    public TextMesh TEXT_TOTAL_COINS;

    /// <summary>
    /// Seconds allowed between caught coins before the current streak ends and is scored in Update.
    /// </summary>
    private float MAX_DELAY_BETWEEN_COINS = 1;

    /// <summary>
    /// Time.time of the latest caught coin, compared against MAX_DELAY_BETWEEN_COINS in Update.
    /// </summary>
    private float m_time_of_last_coin;

    /// <summary>
    /// Length of the current catch streak, capped at the number of TRANS_BONUS_MESSAGES; while
    /// positive, entry count - 1 of that array is the visible streak message.
    /// </summary>
    private int m_coin_bonus_count;

    public Transform[] TRANS_BONUS_MESSAGES;

    public Transform TRANS_PRIZE_MESSAGE;

    public Transform TRANS_BLUE_COIN_MESSAGE;

    public Transform TRANS_RED_COIN_MESSAGE;

    public Transform TRANS_GIFT_COIN_MESSAGE;

    public Transform TRANS_SILVER_COIN_MESSAGE;

    public Transform TRANS_COIN_WALL_MESSAGE;

    public Transform TRANS_BONUS_XP_MESSAGE;

    public Transform TRANS_BLIZZARD_COIN_MESSAGE;

    /// <summary>
    /// Set together with m_special_recieved_message_trans, so Update only reads that transform
    /// while this is true.
    /// </summary>
    private bool m_floating_special_message_up;

    /// <summary>
    /// The special message on screen now, or null once its display time has run out.
    /// </summary>
    private Transform m_special_recieved_message_trans;

    private float m_time_of_special_message_start;

    /// <summary>
    /// Streak and special messages start at this local y and rise to BONUS_MSG_MAX_POS_Y; at 0.5
    /// units per second the 0.22 climb takes about 0.44 seconds.
    /// </summary>
    private float BONUS_MSG_START_POS_Y = -0.3f;

    private float BONUS_MSG_MAX_POS_Y = -0.08f;

    private bool m_floating_bonus_message_up;

    /// <summary>
    /// The prize animation moves through floating up, waiting, then floating to the button while
    /// shrinking; the expanding flag runs alongside the first of these stages.
    /// </summary>
    private bool m_prize_message_floating_up;

    private bool m_prize_waiting;

    private bool m_prize_message_floating_to_button;

    private bool m_prize_message_expanding;

    private bool m_prize_message_shrinking;

    public ParticleEmitter EMMITER_PRIZE_MESSAGE;

    private float PRIZE_MSG_EXPAND_SPEED = 1.45f;

    private float MIDSCREEN_PRIZE_MESSAGE_POS_Y = 0.18f;

    private float PRIZE_MESSAGE_SPEED = 0.9f;

    private float PRIZE_WAIT_TIME = 1f;

    private float PRIZE_FINAL_POS_X = 1f;

    /// <summary>
    /// Time.time when the prize message reached mid-screen, measured against PRIZE_WAIT_TIME in
    /// Update.
    /// </summary>
    private float m_prize_wait_start_time = 1f;

    private Vector2 DIRECTION_TO_PRIZE_BUTTON = new Vector2(1f, 1f);

    /// <summary>
    /// A clone of the prize message made in Start_Pan_Player; its scale is the target of the expand
    /// animation, and its pose is restored when the message reaches the button.
    /// </summary>
    private Transform ORIGINAL_XFORM_OF_PRIZE_MSG;

    /// <summary>
    /// Seconds since the prize expand animation started; reset by Prize_Message_Start.
    /// </summary>
    private float elapsed_time;

    private float TOTAL_PRIZE_MSG_EXPAND_ANIMATION_TIME = 0.3f;

    private TutorialPopup tutorial_popup_script;

    /// <summary>
    /// Scale of the total-coins text as captured at start, which the digit multipliers shrink.
    /// </summary>
    private float m_coin_text_default_size;

    private float m_coin_text_3_digit_multiplier = 0.8f;

    private float m_coin_text_4_digit_multiplier = 0.65f;

    private int m_gamecenter_objects_collected;

    private int m_gc_obj_message_count;

    public GameObject GC_OBJS_BACK;

    public Renderer RENDERER_GC_OBJS_TEXT;

    public TextMesh TEXT_GC_OBJS;

    /// <summary>
    /// 1 once a first prize has spawned for this game type, 0 before that; it selects the bonus
    /// requirement.
    /// </summary>
    private int m_got_prize_once;

    /// <summary>
    /// Static, so it is shared by all instances; it counts only basic coins and is read and cleared
    /// by get_collected_coins.
    /// </summary>
    [NonSerialized]
    private static int m_collected_coins;

    private float BONUS_MESSAGE_SPEED = 0.5f;

    public ParticleEmitter EMITTER_PLUS_COIN_FX;

    /// <summary>
    /// Streak points built up toward m_bonus_count_requirement; set back to zero whenever a bonus
    /// drop is triggered.
    /// </summary>
    private int m_bonus_count;

    /// <summary>
    /// 40 points before the first prize and 83 after it, as set by Set_Bonus_Count_Requirement.
    /// </summary>
    private int m_bonus_count_requirement = 83;

    /// <summary>
    /// Points a finished streak is worth, indexed by streak length; the gaps grow by one each step
    /// (11, 12, 13 and so on), so longer streaks are worth more per coin.
    /// </summary>
    private int[] a_bonus_increments = new int[]
    {
        0,
        11,
        23,
        36,
        50,
        65,
        81
    };

    /// <summary>
    /// Number of income popups still running, so only the last one to finish clears the text.
    /// </summary>
    private int pop_up_count;

    public TextMesh TEXT_COIN_INCOME_POPUP;

    /// <summary>
    /// True while a deferred save of the coin total is pending in Add_Coin_To_Player.
    /// </summary>
    private bool m_updating_coins_pref;

    private int MAX_TRINKETS_IN_PLAY = 2;

    private int MAX_NON_SILVER_SPECIAL_COINS_IN_PLAY = 4;

    /// <summary>
    /// Every third bonus drop is a trinket slot; Determine_Bonus_Type cycles a saved counter
    /// through 0, 1 and 2 with this modulus.
    /// </summary>
    private int TRINKET_DROP_FREQUENCY = 3;

    private bool m_gc_achievement_achieved;

    private float m_sepcial_message_display_time = 3f;

    public virtual void Awake()
    {
        // Registers this instance globally so other scripts, and add_coins here, can reach it
        // through GameState.
        GameState.pan_player_script = this;
    }

    public virtual IEnumerator Start_Pan_Player()
    {
        // Captured before Display_Total_Coins, which scales the text relative to this value.
        this.m_coin_text_default_size = this.TEXT_TOTAL_COINS.transform.localScale.x;
        this.Display_Total_Coins();
        this.Set_Rendering();
        // Multiplies in place, so each run of this coroutine scales the wait again.
        this.PRIZE_WAIT_TIME *= GameState.unpaused_game_speed;
        this.m_got_prize_once = sTools.Get_Pref(GameState.game_type + "_got_prize_once", 0);
        this.Set_Bonus_Count_Requirement();
        this.tutorial_popup_script = (TutorialPopup)this.gameObject.GetComponent(typeof(TutorialPopup));

        // The rest runs one short wait later, so the gc count and the prize message clone are not
        // ready during the first frames.
        yield return new WaitForSeconds(0.01f);

        this.m_gamecenter_objects_collected = sTools.Get_Pref("gc_obj_collected", 0);
        // Clones the prize message at its resting pose so Update can restore that pose and scale
        // after each prize animation.
        this.ORIGINAL_XFORM_OF_PRIZE_MSG = (Transform)UnityEngine.Object.Instantiate(this.TRANS_PRIZE_MESSAGE.transform, this.TRANS_PRIZE_MESSAGE.position, this.TRANS_PRIZE_MESSAGE.rotation);
    }

    public virtual void Set_Rendering()
    {
        // A render queue this high draws the text after ordinary geometry, so it appears on top.
        this.TEXT_TOTAL_COINS.GetComponent<Renderer>().material.renderQueue = 10000;
        this.TEXT_TOTAL_COINS.GetComponent<Renderer>().material.color = Color.black;
        this.TEXT_COIN_INCOME_POPUP.GetComponent<Renderer>().material.color = Color.black;
        this.TEXT_COIN_INCOME_POPUP.GetComponent<Renderer>().material.renderQueue = 10000;
    }

    /// <summary>
    /// Runs once per game type: after the saved flag is set, later calls do nothing and the
    /// requirement stays at the higher value.
    /// </summary>
    public virtual void Spawned_First_Prize()
    {
        if (this.m_got_prize_once == 0)
        {
            this.m_got_prize_once = 1;
            PlayerPrefs.SetInt(GameState.game_type + "_got_prize_once", 1);
            this.Set_Bonus_Count_Requirement();
        }
    }

    public virtual void Set_Bonus_Count_Requirement()
    {
        if (this.m_got_prize_once == 0)
        {
            this.m_bonus_count_requirement = 40;
        }
        else
        {
            this.m_bonus_count_requirement = 83;
        }
    }

    public virtual int Get_GC_Objects_Collected()
    {
        return this.m_gamecenter_objects_collected;
    }

    /// <summary>
    /// Each caught object is either a Coin (any type) or an object tagged Trinket; anything else is
    /// ignored.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other_collider)
    {
        GameObject game_object = other_collider.gameObject;
        Coin coin_script = (Coin)game_object.GetComponent(typeof(Coin));


        if (coin_script)
        {
            // Type 0 is the basic coin; it is the only type counted in the static
            // m_collected_coins.
            if (coin_script.m_coin_type == 0)
            {
                GameState.progression_script.Add_XP(Progression.basic_coin_xp);
                Pan_Player.m_collected_coins++;
            }
            else
            {
                this.Apply_Special_Coin_Effect(coin_script.m_coin_type);
                if (coin_script.m_coin_type == GameState.Silver_Coin_Index)
                {
                    GameState.progression_script.Add_XP(Progression.silver_coin_xp);
                }
                else
                {
                    GameState.progression_script.Add_XP(Progression.special_non_silver_coin_xp);
                }
                // The collection XP bonus is added on top of the per-type XP only for special
                // coins, not basic ones.
                if (CollectionBonus.Get_Current_XP_Bonus_Value() > 0)
                {
                    GameState.progression_script.Add_XP(CollectionBonus.Get_Current_XP_Bonus_Value());
                }
            }
            // Every coin, basic or special, extends the streak and adds exactly one coin here, on
            // top of any special-coin coins added by Apply_Special_Coin_Effect.
            this.Coin_Drop_Bonus(coin_script.m_coin_type);

            this.StartCoroutine_Auto(this.Add_Coin_To_Player(1, false));

            GameState.sound_script.play_collision_sfx("new_coin");
            // The velocity is zeroed before the spawner removes the coin.
            game_object.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);

            GameState.spawner_script.Remove_Coin(game_object);

            // The spawner's saved list of special coins is rewritten only when a special coin left
            // play.
            if (coin_script.m_coin_type != 0)
            {
                GameState.spawner_script.Save_Special_Coins_In_Game();
            }
        }
        else if (game_object.tag == "Trinket")
        {
            // XP is awarded before the editor automation check, so prizes left uncollected in
            // testing still give XP.
            GameState.progression_script.Add_XP(Progression.prize_coin_xp);
            if (CollectionBonus.Get_Current_XP_Bonus_Value() > 0)
            {
                GameState.progression_script.Add_XP(CollectionBonus.Get_Current_XP_Bonus_Value());
            }
            if (GameState.testing_in_editor && Automations.dont_collect_prizes)
            {
                return;
            }

            this.StartCoroutine_Auto(GameState.collections_manager_script.Trinket_Recieved(game_object));
            GameState.sound_script.play_character_sfx("prize_recieved");
            this.Prize_Message_Start();
        }
    }

    /// <summary>
    /// Overlapping popups share one text field: the newest amount shows, and the field clears 3
    /// seconds after the last one started, so popups at t=0 and t=2 keep text visible until t=5.
    /// </summary>
    public virtual IEnumerator Pop_Up_Coin_Income(int amount)
    {
        this.pop_up_count++;
        this.TEXT_COIN_INCOME_POPUP.text = "+" + amount;
        this.EMITTER_PLUS_COIN_FX.emit = true;

        yield return new WaitForSeconds(3f);

        this.pop_up_count--;
        if (this.pop_up_count <= 0)
        {
            this.TEXT_COIN_INCOME_POPUP.text = string.Empty;
            this.EMITTER_PLUS_COIN_FX.emit = false;
        }
    }

    /// <summary>
    /// The total and display change at once; only the PlayerPrefs write may be deferred.
    /// </summary>
    public virtual IEnumerator Add_Coin_To_Player(int amount, bool update_pref_now)
    {
        if (amount != 0)
        {
            GameState.player_coins += amount;
            this.Display_Total_Coins();
            OutOfCoinsInterstitial.num_player_coins = GameState.player_coins;
            
            if (amount > 0)
            {
                // Any gain turns off the coin shop sparkle effect.
                GameState.game_script.FX_COIN_SHOP_SPARKLE.emit = false;
            }
            if (update_pref_now)
            {
                PlayerPrefs.SetInt(GameState.game_type + "_total_coins", GameState.player_coins);
            }
            else
            {
                // Deferred saves are merged: the first call waits 1.5 seconds and then writes
                // whatever the total is by then, so three coins caught within that window lead to
                // one write that includes all three. Calls that return here also skip the metrics
                // update below.
                if (this.m_updating_coins_pref)
                {
                    yield break;
                }
                this.m_updating_coins_pref = true;
                yield return new WaitForSeconds(1.5f);

                this.m_updating_coins_pref = false;
                PlayerPrefs.SetInt(GameState.game_type + "_total_coins", GameState.player_coins);
            }
        }
        // Also reached when amount is 0, so a zero call only updates the metrics balance.
        MetricsJavascriptInformationConverter.coin_balance = GameState.player_coins;
    }

    /// <summary>
    /// The text shrinks as the number of digits grows: 3 digits gives 0.8x and 4 or more digits
    /// gives 0.65x the original scale. Totals under 100 get the original scale.
    /// </summary>
    public virtual void Display_Total_Coins()
    {
        this.TEXT_TOTAL_COINS.text = GameState.player_coins.ToString();
        if (GameState.player_coins >= 1000)
        {
            float value = this.m_coin_text_default_size * this.m_coin_text_4_digit_multiplier;
            this.TEXT_TOTAL_COINS.transform.localScale = new Vector3(value, value, value);
            return;
        }
        if (GameState.player_coins >= 100)
        {
            float value = this.m_coin_text_default_size * this.m_coin_text_3_digit_multiplier;
            this.TEXT_TOTAL_COINS.transform.localScale = new Vector3(value, value, value);
            return;
        }
        this.TEXT_TOTAL_COINS.transform.localScale = new Vector3(this.m_coin_text_default_size, this.m_coin_text_default_size, this.m_coin_text_default_size);
    }

    /// <summary>
    /// The streak grows by one per coin until it equals the number of streak messages; later coins
    /// keep it there and only refresh the timer, without redrawing the message.
    /// </summary>
    public virtual void Coin_Drop_Bonus(int coin_type)
    {
        this.m_time_of_last_coin = Time.time;
        this.m_coin_bonus_count++;
        if (this.m_coin_bonus_count > Extensions.get_length(this.TRANS_BONUS_MESSAGES))
        {
            this.m_coin_bonus_count = Extensions.get_length(this.TRANS_BONUS_MESSAGES);
        }
        else
        {
            this.Display_Coin_Bonus(this.m_coin_bonus_count, coin_type);
        }
    }

    public virtual void Display_Coin_Bonus(int count, int coin_type)
    {
        // The tutorial check runs for every streak step, before any display change.
        this.tutorial_popup_script.Check_Tutorial(count, 0);
        if (count >= 1)
        {
            this.m_floating_bonus_message_up = true;
            // The first coin of a streak places message 0 at the start height; if that coin is
            // special the message is hidden at -50 and does not float, leaving room for the
            // special message.
            if (count == 1)
            {
                float y = this.BONUS_MSG_START_POS_Y;
                Vector3 localPosition = this.TRANS_BONUS_MESSAGES[count - 1].localPosition;
                localPosition.y = y;
                this.TRANS_BONUS_MESSAGES[count - 1].localPosition = localPosition;
                if (coin_type > 0)
                {
                    this.m_floating_bonus_message_up = false;
                    Vector3 localPosition2 = this.TRANS_BONUS_MESSAGES[count - 1].localPosition;
                    localPosition2.y = -50f;
                    this.TRANS_BONUS_MESSAGES[count - 1].localPosition = localPosition2;
                }
            }
            else
            {
                // Each later step hands the previous message's height to the next message and
                // hides the previous one, so only one streak message is visible, at index count -
                // 1.
                float y = this.TRANS_BONUS_MESSAGES[count - 2].localPosition.y;
                Vector3 localPosition = this.TRANS_BONUS_MESSAGES[count - 1].localPosition;
                localPosition.y = y;
                this.TRANS_BONUS_MESSAGES[count - 1].localPosition = localPosition;
                Vector3 localPosition2 = this.TRANS_BONUS_MESSAGES[count - 2].localPosition;
                localPosition2.y = -50f;
                this.TRANS_BONUS_MESSAGES[count - 2].localPosition = localPosition2;
            }
        }
    }

    public virtual void Display_Special_Message(Transform transform_to_display)
    {
        // A newer special message takes the current one's height, and the old one is moved to y=50
        // out of view.
        if (this.m_special_recieved_message_trans)
        {
            float y = this.m_special_recieved_message_trans.localPosition.y;
            Vector3 localPosition = transform_to_display.localPosition;
            localPosition.y = y;
            transform_to_display.localPosition = localPosition;
            Vector3 localPosition2 = this.m_special_recieved_message_trans.localPosition;
            localPosition2.y = 50f;
            this.m_special_recieved_message_trans.localPosition = localPosition2;
        }
        else
        {
            float y = this.BONUS_MSG_START_POS_Y;
            Vector3 localPosition = transform_to_display.localPosition;
            localPosition.y = y;
            transform_to_display.localPosition = localPosition;
        }
        // Restarts the display timer, so each new special message gets a full
        // m_sepcial_message_display_time.
        this.m_special_recieved_message_trans = transform_to_display;
        this.m_floating_special_message_up = true;
        this.m_time_of_special_message_start = Time.time;
    }

    public virtual void Apply_Coin_Bonus(int count)
    {
        // Streak lengths are clamped to 0 through 6, so a streak of 9 scores like one of 6 (81
        // points).
        count = Mathf.Clamp(count, 0, Extensions.get_length(this.a_bonus_increments) - 1);
        this.m_bonus_count += this.a_bonus_increments[count];
        // Streaks longer than 3 also turn a random coin silver, whether or not the threshold below
        // is reached.
        if (count > 3)
        {
            this.StartCoroutine_Auto(GameState.spawner_script.Convert_Random_Coin_To_Special(false, GameState.Silver_Coin_Index));
        }
        // The collection drop-frequency modifier lowers the threshold. With a requirement of 83
        // and no modifier, a 6-coin streak (81) falls short, and a following 2-coin streak (11)
        // brings the total to 92, which triggers a drop and resets the count.
        if (this.m_bonus_count >= this.m_bonus_count_requirement - CollectionBonus.Get_Current_Drop_Frequency_Modifier())
        {
            this.m_bonus_count = 0;
            this.Determine_Bonus_Type();
        }
    }

    /// <summary>
    /// Chooses one drop per bonus: a special coin, a trinket, or a silver coin as fallback,
    /// depending on what is already in play and where the saved counter stands in its cycle.
    /// </summary>
    public virtual void Determine_Bonus_Type()
    {
        bool has_room_for_trinket = GameState.collections_manager_script.a_obj_trinkets_in_play_area.length < this.MAX_TRINKETS_IN_PLAY;
        int non_silver_special_count = 0;
        int red_coin_count = 0;
        // Walks the spawner's special coins, skipping entries that are gone or lack a Coin
        // component, to count non-silver and red coins.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(GameState.spawner_script.m_special_coins_in_game);
        while (enumerator.MoveNext())
        {
            GameObject special_coin = (GameObject)enumerator.Current;
            Coin coin = default(Coin);
            if (special_coin)
            {
                coin = (Coin)special_coin.GetComponent(typeof(Coin));
                UnityRuntimeServices.Update(enumerator, special_coin);
            }
            if (coin)
            {
                if (!coin.Is_Silver_Coin())
                {
                    non_silver_special_count++;
                }
                if (coin.Is_Red_Coin())
                {
                    red_coin_count++;
                }
            }
        }
        bool has_room_for_special = non_silver_special_count < this.MAX_NON_SILVER_SPECIAL_COINS_IN_PLAY;
        // Defaults to 2, which equals TRINKET_DROP_FREQUENCY - 1, so with no saved counter the
        // first drop goes to the trinket slot.
        int special_drop_counter = sTools.Get_Pref(GameState.game_type + "_special_drop_counter", 2);
        // Special coins drop on counter values 0 and 1 when fewer than
        // MAX_NON_SILVER_SPECIAL_COINS_IN_PLAY non-silver specials exist.
        if (has_room_for_special && special_drop_counter != this.TRINKET_DROP_FREQUENCY - 1)
        {
            int total_coins = GameState.spawner_script.Get_Total_Coins();
            // With more than 60 coins on the field and no red coin present, the drop is type 2;
            // otherwise the spawner is asked with the other arguments.
            if (total_coins > 60 && red_coin_count <= 0)
            {
                this.StartCoroutine_Auto(GameState.spawner_script.Convert_Random_Coin_To_Special(false, 2));
            }
            else
            {
                this.StartCoroutine_Auto(GameState.spawner_script.Convert_Random_Coin_To_Special(true, 0));
            }
            special_drop_counter++;
        }
        else if (has_room_for_trinket && special_drop_counter == this.TRINKET_DROP_FREQUENCY - 1)
        {
            this.StartCoroutine_Auto(GameState.collections_manager_script.Spawn_Random_Trinket(false));
            special_drop_counter++;
        }
        else
        {
            this.StartCoroutine_Auto(GameState.spawner_script.Convert_Random_Coin_To_Special(false, GameState.Silver_Coin_Index));
            special_drop_counter++;
        }
        // Every branch advances the counter, so it goes 2, 0, 1, 2 and so on regardless of which
        // drop was made.
        special_drop_counter %= this.TRINKET_DROP_FREQUENCY;
        PlayerPrefs.SetInt(GameState.game_type + "_special_drop_counter", special_drop_counter);
    }

    /// <summary>
    /// Adds the collection value bonus for the coin's type and runs its effect. Types 4 through 8
    /// and 10 add one more coin and type 9 adds four; types 1, 2, 3 and 11 get only the collection
    /// bonus, and unknown types add nothing.
    /// </summary>
    public virtual void Apply_Special_Coin_Effect(int coin_type)
    {
        int coins_to_add = 0;
        if (coin_type == 1)
        {
            coins_to_add += CollectionBonus.Get_Current_Special_Coin_Value_Bonus("blue");
            GameState.game_script.Coin_Shower();
            if (GameState.game_type == "Christmas")
            {
                GameState.sound_script.play_menu_sfx("sleigh_bells");
            }
            this.Display_Special_Message(this.TRANS_BLUE_COIN_MESSAGE);
        }
        else if (coin_type == 2)
        {
            coins_to_add += CollectionBonus.Get_Current_Special_Coin_Value_Bonus("red");
            this.StartCoroutine_Auto(GameState.game_script.Drop_Giant_Coin());
            if (GameState.game_type == "Christmas")
            {
                GameState.sound_script.play_menu_sfx("sleigh_bells");
            }
            this.Display_Special_Message(this.TRANS_RED_COIN_MESSAGE);
        }
        else if (coin_type == 3)
        {
            coins_to_add += CollectionBonus.Get_Current_Special_Coin_Value_Bonus("lightblue");
            this.StartCoroutine_Auto(GameState.game_script.Fill_Holes_Start());
            if (GameState.game_type == "Christmas")
            {
                GameState.sound_script.play_menu_sfx("sleigh_bells");
            }
            this.Display_Special_Message(this.TRANS_COIN_WALL_MESSAGE);
        }
        else if (coin_type == 4)
        {
            coins_to_add += CollectionBonus.Get_Current_Special_Coin_Value_Bonus("silver");
            coins_to_add++;
            GameState.sound_script.play_menu_sfx("sell");
            this.Display_Special_Message(this.TRANS_SILVER_COIN_MESSAGE);
        }
        else if (coin_type == 5)
        {
            coins_to_add += CollectionBonus.Get_Current_Special_Coin_Value_Bonus("gc");
            GameState.sound_script.play_menu_sfx("sell");
            // Type 5 shows no special message; its feedback comes from the
            // Gamecenter_Object_Recieved coroutine instead.
            this.StartCoroutine_Auto(this.Gamecenter_Object_Recieved());
            coins_to_add++;
        }
        else if (coin_type == 6)
        {
            coins_to_add += CollectionBonus.Get_Current_Special_Coin_Value_Bonus("xp");
            GameState.sound_script.play_menu_sfx("sell");
            this.Display_Special_Message(this.TRANS_BONUS_XP_MESSAGE);
            // Types 6, 7 and 8 share the message and the "xp" bonus key, and differ only in the XP
            // given: 15, 30 or 50.
            GameState.progression_script.Add_XP(15);
            coins_to_add++;
        }
        else if (coin_type == 7)
        {
            coins_to_add += CollectionBonus.Get_Current_Special_Coin_Value_Bonus("xp");
            GameState.sound_script.play_menu_sfx("sell");
            this.Display_Special_Message(this.TRANS_BONUS_XP_MESSAGE);
            GameState.progression_script.Add_XP(30);
            coins_to_add++;
        }
        else if (coin_type == 8)
        {
            coins_to_add += CollectionBonus.Get_Current_Special_Coin_Value_Bonus("xp");
            GameState.sound_script.play_menu_sfx("sell");
            this.Display_Special_Message(this.TRANS_BONUS_XP_MESSAGE);
            GameState.progression_script.Add_XP(50);
            coins_to_add++;
        }
        else if (coin_type == 9)
        {
            coins_to_add += CollectionBonus.Get_Current_Special_Coin_Value_Bonus("giant");
            coins_to_add += 4;
            GameState.sound_script.play_menu_sfx("sell");
            this.Display_Special_Message(this.TRANS_SILVER_COIN_MESSAGE);
            // A giant coin also spawns a trinket when the collection giant-coin distance
            // multiplier is positive.
            if (CollectionBonus.Get_Current_Giant_Coin_Distance_Multiplier() > 0)
            {
                this.StartCoroutine_Auto(GameState.collections_manager_script.Spawn_Random_Trinket(true));
            }
        }
        else if (coin_type == 10)
        {
            coins_to_add += CollectionBonus.Get_Current_Special_Coin_Value_Bonus("gift");
            if (GameState.game_type == "Christmas")
            {
                GameState.sound_script.play_menu_sfx("sleigh_bells");
            }
            GameState.spawner_script.Special_Coins_Effect();
            this.Display_Special_Message(this.TRANS_GIFT_COIN_MESSAGE);
            coins_to_add++;
        }
        else if (coin_type == 11)
        {
            coins_to_add += CollectionBonus.Get_Current_Special_Coin_Value_Bonus("blizzard");
            if (GameState.game_type == "Christmas")
            {
                GameState.sound_script.play_menu_sfx("sleigh_bells");
            }
            GameState.blizzard_effect_script.Start_Blizzard();
            this.Display_Special_Message(this.TRANS_BLIZZARD_COIN_MESSAGE);
        }
        else
        {
            coins_to_add = 0;
        }
        // A zero or negative total skips both the coin award and the popup.
        if (coins_to_add > 0)
        {
            this.StartCoroutine_Auto(this.Add_Coin_To_Player(coins_to_add, false));
            // The popup amount is one more than coins_to_add; for a silver coin with no collection
            // bonus it shows +2.
            this.StartCoroutine_Auto(this.Pop_Up_Coin_Income(coins_to_add + 1));
        }
    }

    /// <summary>
    /// Increments and saves the gc object count, shows a counter panel, and after a short sequence
    /// either hides it or, on an achievement count, announces it and awards 10 coins.
    /// </summary>
    public virtual IEnumerator Gamecenter_Object_Recieved()
    {
        this.m_gamecenter_objects_collected++;
        PlayerPrefs.SetInt("gc_obj_collected", this.m_gamecenter_objects_collected);

        this.GC_OBJS_BACK.SetActiveRecursively(true);

        this.TEXT_GC_OBJS.text = this.m_gamecenter_objects_collected + " GC Coins Collected";

        GameState.sound_script.play_collision_sfx("new_coin");

        this.m_gc_achievement_achieved = this.GC_Coin_Achievement_Reached();

        // Starting at 6 and counting down with a 0.4 second wait each time, the loop reaches 2
        // after four passes, about 1.6 seconds, and then ends the sequence.
        this.m_gc_obj_message_count = 6;

        if (this.m_gc_obj_message_count <= 6)
        {
            while (this.m_gc_obj_message_count > 1)
            {
                // The render settings are reapplied on every pass so the panel and its text draw
                // on top, text after panel.
                this.GC_OBJS_BACK.GetComponent<Renderer>().material.renderQueue = 10000;
                this.RENDERER_GC_OBJS_TEXT.material.color = Color.black;
                this.RENDERER_GC_OBJS_TEXT.material.renderQueue = 10001;
                this.m_gc_obj_message_count--;

                yield return new WaitForSeconds(0.4f);

                if (this.m_gc_obj_message_count <= 2)
                {
                    if (this.m_gc_achievement_achieved)
                    {
                        GameState.sound_script.play_character_sfx("prize_recieved");
                        this.TEXT_GC_OBJS.text = "Achievement Unlocked!";

                        // The 10-coin reward comes only after the achievement text has shown for 3
                        // seconds.
                        yield return new WaitForSeconds(3f);

                        this.add_coins("+10 Coins!", 10);
                    }
                    this.m_gc_obj_message_count = 0;
                    this.GC_OBJS_BACK.SetActiveRecursively(false);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The coins go to the game recorded as last played (default "Christmas"). If that is the
    /// loaded scene they are added live and saved at once; otherwise they are added to that game's
    /// saved total, and only if such a total already exists.
    /// </summary>
    private void add_coins(string message_to_player, int number_of_coins)
    {
        string last_game_played = PlayerPrefs.GetString("last_game_played", "Christmas");
        if (Application.loadedLevelName == last_game_played)
        {
            PopupMessage.show(PopupMessage.PopupType.SUCCESS, "+" + number_of_coins + "\nCoins!", 5f);
            this.StartCoroutine_Auto(GameState.pan_player_script.Add_Coin_To_Player(number_of_coins, true));
            GameState.sound_script.play_menu_sfx("sell");
        }
        else if (PlayerPrefs.HasKey(last_game_played + "_total_coins"))
        {
            PopupMessage.show(PopupMessage.PopupType.MAIL, "+" + number_of_coins + " Coins! in " + last_game_played, 5f);
            int total_coins = PlayerPrefs.GetInt(last_game_played + "_total_coins");
            total_coins += number_of_coins;
            PlayerPrefs.SetInt(last_game_played + "_total_coins", total_coins);
        }
    }

    /// <summary>
    /// True only when the count is exactly 5, 25, 50, or a multiple of 50 from 100 to 500; 26 or
    /// 550 give false, so each milestone fires once as the count passes it.
    /// </summary>
    public virtual bool GC_Coin_Achievement_Reached()
    {
        int collected = this.m_gamecenter_objects_collected;
        bool result;
        if (collected == 5)
        {
            result = true;
        }
        else if (collected == 25)
        {
            result = true;
        }
        else if (collected == 50)
        {
            result = true;
        }
        else if (collected == 100)
        {
            result = true;
        }
        else if (collected == 150)
        {
            result = true;
        }
        else if (collected == 200)
        {
            result = true;
        }
        else if (collected == 250)
        {
            result = true;
        }
        else if (collected == 300)
        {
            result = true;
        }
        else if (collected == 350)
        {
            result = true;
        }
        else if (collected == 400)
        {
            result = true;
        }
        else if (collected == 450)
        {
            result = true;
        }
        else if (collected == 500)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Starts the prize animation at zero scale, one unit in front of the main camera, with the
    /// float-up and expand stages active and the later stages cleared.
    /// </summary>
    public virtual void Prize_Message_Start()
    {
        this.m_prize_message_floating_up = true;
        this.m_prize_message_expanding = true;
        this.m_prize_message_floating_to_button = false;
        this.m_prize_message_shrinking = false;
        this.m_prize_waiting = false;
        this.EMMITER_PRIZE_MESSAGE.emit = true;
        this.TRANS_PRIZE_MESSAGE.position = Camera.mainCamera.transform.position + Camera.mainCamera.transform.forward;
        this.TRANS_PRIZE_MESSAGE.localScale = new Vector3(0f, 0f, 0f);
        this.elapsed_time = 0f;
    }

    public virtual void Update()
    {
        Transform message_trans;
        float step;
        float new_y;
        // The streak message rises until it is clamped at the max height; the streak is scored
        // only once the gap since the last coin exceeds MAX_DELAY_BETWEEN_COINS.
        if (this.m_coin_bonus_count > 0)
        {
            message_trans = this.TRANS_BONUS_MESSAGES[this.m_coin_bonus_count - 1];
            if (this.m_floating_bonus_message_up)
            {
                step = Time.deltaTime * this.BONUS_MESSAGE_SPEED;
                new_y = message_trans.localPosition.y + step;
                if (!(new_y < this.BONUS_MSG_MAX_POS_Y))
                {
                    Vector3 localPosition = message_trans.localPosition;
                    localPosition.y = this.BONUS_MSG_MAX_POS_Y;
                    message_trans.localPosition = localPosition;
                }
                else
                {
                    Vector3 localPosition = message_trans.localPosition;
                    localPosition.y = new_y;
                    message_trans.localPosition = localPosition;
                }
            }
            if (!(Time.time - this.m_time_of_last_coin <= this.MAX_DELAY_BETWEEN_COINS))
            {
                // The bonus is applied before m_coin_bonus_count is reset, since it is scored with
                // that value.
                this.Apply_Coin_Bonus(this.m_coin_bonus_count);
                Vector3 localPosition = message_trans.localPosition;
                localPosition.y = -50f;
                message_trans.localPosition = localPosition;
                this.m_coin_bonus_count = 0;
                this.m_floating_bonus_message_up = false;
            }
        }
        message_trans = this.m_special_recieved_message_trans;
        if (this.m_floating_special_message_up)
        {
            step = Time.deltaTime * this.BONUS_MESSAGE_SPEED;
            new_y = message_trans.localPosition.y + step;
            if (!(new_y < this.BONUS_MSG_MAX_POS_Y))
            {
                Vector3 localPosition = message_trans.localPosition;
                localPosition.y = this.BONUS_MSG_MAX_POS_Y;
                message_trans.localPosition = localPosition;
            }
            else
            {
                Vector3 localPosition = message_trans.localPosition;
                localPosition.y = new_y;
                message_trans.localPosition = localPosition;
            }
        }
        // After the display time the special message is hidden and its reference cleared, so a
        // later one starts fresh at BONUS_MSG_START_POS_Y.
        if (this.m_floating_special_message_up && !(Time.time - this.m_time_of_special_message_start <= this.m_sepcial_message_display_time))
        {
            Vector3 localPosition = message_trans.localPosition;
            localPosition.y = -50f;
            message_trans.localPosition = localPosition;
            this.m_floating_special_message_up = false;
            this.m_special_recieved_message_trans = null;
        }
        // Prize stages run in order within one chain: float up to mid-screen, wait
        // PRIZE_WAIT_TIME, then move along DIRECTION_TO_PRIZE_BUTTON until x reaches
        // PRIZE_FINAL_POS_X.
        if (this.m_prize_message_floating_up)
        {
            step = Time.deltaTime * this.PRIZE_MESSAGE_SPEED;
            new_y = this.TRANS_PRIZE_MESSAGE.localPosition.y + step;
            if (!(new_y < this.MIDSCREEN_PRIZE_MESSAGE_POS_Y))
            {
                Vector3 localPosition = this.TRANS_PRIZE_MESSAGE.localPosition;
                localPosition.y = this.MIDSCREEN_PRIZE_MESSAGE_POS_Y;
                this.TRANS_PRIZE_MESSAGE.localPosition = localPosition;
                this.m_prize_wait_start_time = Time.time;
                this.m_prize_message_floating_up = false;
                this.m_prize_waiting = true;
            }
            else
            {
                Vector3 localPosition = this.TRANS_PRIZE_MESSAGE.localPosition;
                localPosition.y = new_y;
                this.TRANS_PRIZE_MESSAGE.localPosition = localPosition;
            }
        }
        else if (this.m_prize_message_floating_to_button)
        {
            step = Time.deltaTime * this.PRIZE_MESSAGE_SPEED;
            float new_x = this.TRANS_PRIZE_MESSAGE.localPosition.x + step * this.DIRECTION_TO_PRIZE_BUTTON.x;
            new_y = this.TRANS_PRIZE_MESSAGE.localPosition.y + step * this.DIRECTION_TO_PRIZE_BUTTON.y;
            if (!(new_x < this.PRIZE_FINAL_POS_X))
            {
                // On arrival the message gets back the pose and scale of the start-up clone, ready
                // for the next prize.
                this.TRANS_PRIZE_MESSAGE.transform.position = this.ORIGINAL_XFORM_OF_PRIZE_MSG.position;
                this.TRANS_PRIZE_MESSAGE.transform.localScale = this.ORIGINAL_XFORM_OF_PRIZE_MSG.localScale;
                this.TRANS_PRIZE_MESSAGE.transform.rotation = this.ORIGINAL_XFORM_OF_PRIZE_MSG.rotation;
                this.m_prize_message_floating_to_button = false;
                this.m_prize_message_shrinking = false;
            }
            else
            {
                Vector3 localPosition = this.TRANS_PRIZE_MESSAGE.localPosition;
                localPosition.x = new_x;
                this.TRANS_PRIZE_MESSAGE.localPosition = localPosition;
                localPosition = this.TRANS_PRIZE_MESSAGE.localPosition;
                localPosition.y = new_y;
                this.TRANS_PRIZE_MESSAGE.localPosition = localPosition;
            }
        }
        else if (this.m_prize_waiting && !(Time.time - this.m_prize_wait_start_time <= this.PRIZE_WAIT_TIME))
        {
            this.m_prize_message_floating_to_button = true;
            this.m_prize_message_shrinking = true;
            this.m_prize_waiting = false;
            this.EMMITER_PRIZE_MESSAGE.emit = false;
        }
        // Expanding runs alongside floating up: scale goes linearly from 0 to the clone's scale
        // over 0.3 seconds, so at 0.15 seconds it is at half size.
        if (this.m_prize_message_expanding)
        {
            this.elapsed_time += Time.deltaTime;
            float fraction_expanded = this.elapsed_time / this.TOTAL_PRIZE_MSG_EXPAND_ANIMATION_TIME;
            if (!(fraction_expanded <= 1f))
            {
                this.m_prize_message_expanding = false;
            }
            else
            {
                this.TRANS_PRIZE_MESSAGE.localScale = this.ORIGINAL_XFORM_OF_PRIZE_MSG.localScale * fraction_expanded;
            }
        }
        else if (this.m_prize_message_shrinking)
        {
            // Shrinking takes off about 4.35 × deltaTime of the current scale each frame; at 60
            // frames per second that keeps about 93% per frame, so the scale decays toward zero
            // without reaching it.
            float shrink_fraction = Time.deltaTime * this.PRIZE_MSG_EXPAND_SPEED * 3f;
            this.TRANS_PRIZE_MESSAGE.localScale -= this.TRANS_PRIZE_MESSAGE.localScale * shrink_fraction;
        }
    }

    public virtual void zero_coins()
    {
        GameState.player_coins = 0;
        PlayerPrefs.SetInt(GameState.game_type + "_total_coins", GameState.player_coins);
    }

    public virtual void collect_gc_coin()
    {
    }

    /// <summary>
    /// Returns the basic coins caught since the last call and resets the count, so each coin is
    /// reported once.
    /// </summary>
    public static int get_collected_coins()
    {
        int result = Pan_Player.m_collected_coins;
        Pan_Player.m_collected_coins = 0;
        return result;
    }

    public virtual void Main()
    {
    }
}
