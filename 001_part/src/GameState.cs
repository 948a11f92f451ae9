/*
 * Runs one coin-drop machine scene: it keeps static links to the other machine scripts, turns
 * game_type into per-machine drop bounds and a saved coin balance, and then drives timed play
 * every frame. Awake must set game_type before Start, because Start_Game_Script and
 * Fetch_And_Set_Save_Game_From_Player_Prefs read it to choose bounds, starting coins and pref
 * keys. A tap reaches Button_Down, which clamps the hit point, then Drop_Coin. Drop_Coin enforces
 * a rolling limit of six drops per time window, using a ring buffer of timestamps, and picks a
 * plain or boxed coin. Update regenerates coins on a countdown, moves the hole fillers, refreshes
 * the six limit dots and sends a periodic drop-rate metric.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GameState : MonoBehaviour {

	/// <summary>
	/// Shared links that other scripts use to reach each other. Of these, this class assigns only
	/// game_script, in Awake. The rest are called from Start and Start_Game_Script, so they must be
	/// set before those run.
	/// </summary>
	public static CrossPromo cross_promo_script;
	public static GameCenterScript game_center_script;
	public static GameState game_script;
	public static InGameUserInterfaceBehavior ingameui_script;
	public static Sound sound_script;
	public static Pan_Player pan_player_script;
	public static Pan_Carnie pan_carnie_script;
	public static Spawner spawner_script;
	public static CollectionsManager collections_manager_script;
	public static WelcomeScreen welcome_screen_script;
	public static Progression progression_script;
	public static InAppPurchasing IAP_script;
	public static TutorialPopup tutorial_popup_script;
	public static ChristmasMigration christmas_migration_script;
	public static BlizzardEffect blizzard_effect_script;
	public static Plow plow_script;
	public static OutOfCoinsPopup out_of_coins_popup_script;

	/// <summary>
	/// Values below 4 turn off the snow emitter, and values 1 or 2 enlarge each dropped coin in
	/// Drop_Coin.
	/// </summary>
	public static int device_generation = 4;
	// 1 == 3gs, 2 = iPod 4, 3 = ipad 1, 4 = ipad 2 etc;
	public static int Silver_Coin_Index = 4;
	public static int Giant_Coin_Index = 5;
	/// <summary>
	/// The current machine's balance, loaded from prefs in
	/// Fetch_And_Set_Save_Game_From_Player_Prefs; drops and regeneration change it only through
	/// pan_player_script.Add_Coin_To_Player.
	/// </summary>
	public static int player_coins;
	public static int sound_is_on = 1;

	/// <summary>
	/// Copied into Time.timeScale at startup; it also scales the 10 second delay before the tap
	/// hint flashes again.
	/// </summary>
	public static float unpaused_game_speed = 1.0f;
	public static bool paused;
	public static bool testing_in_editor;

	public static bool adsFailedToLoad = true;

	public static bool s_is_new_player;

	public static string[] game_types = {"Christmas", "Valentines", "Easter"};
	/// <summary>
	/// Inspector value copied into the static game_type in Awake; until then game_type reads
	/// "GameSelection".
	/// </summary>
	public string game_type_passed_in = "GameSelection";
    public static string game_type = "GameSelection";
    public static string last_game_played = "unknown";
    public static bool is_valentines_locked = true;
    public static bool is_easter_locked = true;

    /// <summary>
    /// Indexed by machine: 0 for "Christmas" and any unrecognised game_type, 1 for "Valentines", 2
    /// for "Easter"; a first Valentines launch therefore saves 100 coins.
    /// </summary>
    public static int[] m_starting_coins = {40, 100, 100};

    public ParticleEmitter FX_SNOWFLAKES;
    public ParticleEmitter FX_COIN_SHOP_SPARKLE;

    public Transform TRANS_COIN_SPAWNER;

	public GameObject PREFAB_GOLD_COIN;
    public GameObject PREFAB_GOLD_COIN_W_BOX;

    public static int m_starting_coins_pro_bonus = 60;


    public static bool tapjoy_initialized;


	int m_dot_arrow_count;
	public GameObject OBJ_NO_COINS_ARROWS_PARENT;
	int m_no_coins_arrow_count;

	public GameObject OBJ_FLOOR_BUTTON;
    public GameObject OBJ_PLOW;

    public GameObject[] COIN_DROP_LOCATION_OBJECTS;
	/// <summary>
	/// Drop_Coin ignores taps whose z is below this unless they land on the floor button or the
	/// plow.
	/// </summary>
	float MINIMUM_SPAWN_POSITION_Z = 0.6f;
	/// <summary>
	/// Half-width of the drop area; Button_Down clamps x to plus or minus this value, and
	/// Valentines widens it to 0.57.
	/// </summary>
	public float MINIMUM_SPAWN_POSITION_X = 0.55f;
	public GameObject OBJ_T_TAP_HERE;

	/// <summary>
	/// Length of the rolling window, in game seconds, in which at most six coins may be dropped.
	/// </summary>
	float m_coin_limit_duration = 4f;
	/// <summary>
	/// Ring buffer of the last six drop times, one per limit dot; starting at minus the window
	/// means every slot begins expired.
	/// </summary>
	float[] a_coin_dropped_times = { -4f, -4f, -4f, -4f, -4f, -4f };
	/// <summary>
	/// Slot of the oldest recorded drop, which is both the one Drop_Coin tests and the next one it
	/// overwrites.
	/// </summary>
	int m_droped_time_index;
	/// <summary>
	/// Number of dots still free, recomputed each frame and passed to the tutorial check after a
	/// drop.
	/// </summary>
	int m_dropped_coins_count;
	/// <summary>
	/// Needs at least as many entries as a_coin_dropped_times, because Coins_Dropped_Limiting
	/// indexes it by the same counter.
	/// </summary>
	public Renderer[] A_COIN_DOT_RENDERERS;



	public TextMesh TEXT_REGEN_TIMER;



	/// <summary>
	/// Fillers rise by decreasing z toward -1.0 and drop back toward 1.2; at 1 unit per second the
	/// full 2.2 unit trip takes about 2.2 seconds.
	/// </summary>
	float HOLE_FILLERS_ACTIVE_POSITION_Z = -1.0f;
	float HOLE_FILLERS_INACTIVE_POSITION_Z = 1.2f;
	float HOLE_FILLERS_MOVE_SPEED = 1.0f;
	float m_hole_fillers_start_time;
	public Transform TRANS_HOLE_FILLERS;
	bool m_hole_fillers_rising;
	bool m_hole_fillers_dropping;
	public TutorialPopup S_TUTORIAL_POPUP;







	/// <summary>
	/// Time the back key was last handled; Update ignores Escape for 0.3 seconds after this, so a
	/// held key does not toggle screens every frame.
	/// </summary>
	private float hit_back_button;


	public float m_metrics_timer;


	/// <summary>
	/// Drops counted since the last CoinDropRate event; Update resets it with m_metrics_timer.
	/// </summary>
	public int m_coins_dropped_since_last_event;

	public float TIME_BETWEEN_EVENTS = 60.0f;
	/// <summary>
	/// Running sums of drop x and z and of their squares since the last level event, from which
	/// send_mean_information_event derives mean and spread.
	/// </summary>
	public static float m_total_x_position;
	public static float m_total_z_position;
	public static float m_total_x_position_squares;
	public static float m_total_z_position_squares;
	public static int m_coins_dropped_since_last_level;


	/// <summary>
	/// Lower and upper z clamp for drop points; Start_Game_Script picks the per-machine maximum.
	/// </summary>
	private float MIN_COIN_DROP_Z = 0.55f;
    private float m_max_coin_drop_z = 1.3f;

    private float m_max_coin_drop_z_christmas = 1.27f;
    private float m_max_coin_drop_z_valentines = 1.19f;
    private float m_max_coin_drop_z_easter = 1.2f;

	/// <summary>
	/// Number of No_Coin_Dots_SFX calls still inside their 2 second window.
	/// </summary>
	int m_no_dots_sfx_count;
	/// <summary>
	/// Shared by every running Tap_Here_Flashing loop; once it is false, each loop exits at its
	/// next check.
	/// </summary>
	bool m_tap_here_flashing_allowed = true;

	int m_total_taps;


	/// <summary>
	/// When true, each drop uses the giant coin prefab and is registered and saved as a special
	/// coin instead of a gold coin.
	/// </summary>
	bool m_dropping_all_giant_coins = false;





	/// <summary>
	/// Last whole second that a regeneration step acted on; both the sound check and the coin award
	/// test it, so each fires at most once per second value although Update runs many times per
	/// second.
	/// </summary>
	int m_last_update_time;















	/// <summary>
	/// Legacy timestamps are converted before anything reads them. The last game is written only
	/// when it changes: going from "Christmas" to "Easter" stores "Christmas" as
	/// previous_last_game_played, and relaunching "Easter" writes nothing.
	/// </summary>
	public void Awake () {
        TimeUtility.update_legacy_timestamps();
		TimeUtility.update_legacy_logoff_timestamp( "Christmas_" );
		TimeUtility.update_legacy_logoff_timestamp( "Valentines_" );
		TimeUtility.update_legacy_logoff_timestamp( "Easter_" );


		game_script = this;
        game_type = game_type_passed_in;


		string l_last_game_played_temp = sTools.Get_Pref( "last_game_played", "unknown" );
        if( l_last_game_played_temp != game_type )
        {
		    sTools.Set_Pref( "previous_last_game_played", l_last_game_played_temp );
			sTools.Set_Pref( "last_game_played", game_type );
        }
	}



	/// <summary>
	/// Start_Game_Script runs first because it loads coins and XP; each 0.01 second wait pushes the
	/// next module's start to a later frame.
	/// </summary>
	public IEnumerator Start() {
        // this voodoo is needed to force initialization of these modules some of which are referred to later in the Fetch_and_Set call that's in Start_Game_Script
        game_script.Start_Game_Script();
        ingameui_script.Start_In_Game_User_Interface_Behavior();
        collections_manager_script.Start_CM();

		// Start the animation for the splash screen panning over and initialize some variables
		StartCoroutine( pan_player_script.Start_Pan_Player() );
		StartCoroutine( progression_script.Start_Progression() );
        yield return new WaitForSeconds(0.01f);
		welcome_screen_script.Start_Welcome_Screen();
        yield return new WaitForSeconds(0.01f);
		StartCoroutine( spawner_script.Start_Spawner() );
        yield return new WaitForSeconds(0.01f);
        tutorial_popup_script.Start_Tutorial_Script();
		Debug.Log ("----- Machine init finished -----" );				
	}

	/// <summary>
	/// Machine names that are not recognised, such as "GameSelection", keep the field defaults for
	/// drop bounds.
	/// </summary>
	public virtual void Start_Game_Script() { 
        if ( game_type == "Valentines" )
        {
            m_max_coin_drop_z = m_max_coin_drop_z_valentines;
            MINIMUM_SPAWN_POSITION_X = 0.57f;
        }
        else if ( game_type == "Christmas") { 
            MIN_COIN_DROP_Z = 0.6f;
			m_max_coin_drop_z = m_max_coin_drop_z_christmas;
        }
        else if ( game_type == "Easter" ) {
            m_max_coin_drop_z = m_max_coin_drop_z_easter;
        }

        ingameui_script.set_camera_to_welcome();

        Set_Platform_Dependent_Timesteps();
		Fetch_And_Set_Save_Game_From_Player_Prefs();


        TEXT_REGEN_TIMER.renderer.material.color = Color.black;
        TEXT_REGEN_TIMER.renderer.material.renderQueue = 10000; //In case it's behind anything

		// Time.timeScale has just been set by Set_Platform_Dependent_Timesteps, and Time.time
		// advances at that rate, so this keeps the window near 4 real seconds; a scale of 1.5
		// gives 6 game seconds.
		m_coin_limit_duration *= Time.timeScale;

        // Rewriting the slots with the scaled window keeps them expired at time zero: 0 minus
        // (minus 4) is 4, which is not below 4, so all six dots show.
        for (int i = 0; i < a_coin_dropped_times.Length; i++) {
            a_coin_dropped_times[i] = -m_coin_limit_duration;
        }

		StartCoroutine( Tap_Here_Flashing( true ) );

		if ( device_generation < 4 && (FX_SNOWFLAKES) ) FX_SNOWFLAKES.emit = false; //if not iPad 2 or later, don't emit snow
	}

    public virtual void Fetch_And_Set_Save_Game_From_Player_Prefs() { 
        int l_game_type_index = 0;
        if ( game_type == "Valentines" ) l_game_type_index = 1;
        else if ( game_type == "Easter" ) l_game_type_index = 2;
        int l_starting_coins = m_starting_coins[ l_game_type_index ];

		// Writing the starting amount for a new save means later reads of this key get it;
		// calculate_coins_gained_from_regen_rate would otherwise fall back to the regen limit.
		if( !PlayerPrefs.HasKey( game_type + "_total_coins" ) ) {
			PlayerPrefs.SetInt( game_type + "_total_coins", l_starting_coins );
		}
        player_coins = sTools.Get_Pref(game_type + "_total_coins", l_starting_coins);

		// Invariant: The player needs to have coins fetched and the player_coins variable set before this can be called
		MetricsJavascriptInformationConverter.coin_balance = player_coins;
        OutOfCoinsInterstitial.num_player_coins = player_coins;
		CollectionBonus.Set_All_Bonus_Indexes();
        Progression.current_xp = sTools.Get_Pref( game_type + "_current_xp", 0 );
	}

    /// <summary>
    /// Machines other than "Valentines" and "Easter" are never reported as locked.
    /// </summary>
    public static bool is_machine_locked() { 
        if ( game_type == "Valentines" ) return is_valentines_locked;
        else if ( game_type == "Easter" ) return is_easter_locked;
        return false;
    }

    public virtual float get_max_coin_drop_z() { 
        return m_max_coin_drop_z;
    }
	public virtual void Set_Fixed_Timestep() {
		// The experiment value is held between 0.018 and 0.027 seconds, so 0.01 becomes 0.018 and
		// 0.05 becomes 0.027.
		Time.fixedDeltaTime = Mathf.Clamp( ABVariables.fixed_delta_timestep, 0.018f, 0.027f );
	}

	public virtual void Set_Platform_Dependent_Timesteps() {
		Set_Fixed_Timestep();

		Time.timeScale = unpaused_game_speed;
	}
	public virtual void Coin_Shower() {
        StartCoroutine( spawner_script.Coin_Shower() );
    }

	public virtual IEnumerator Drop_Giant_Coin() {
		yield return new WaitForSeconds( 0.25f );
        StartCoroutine( spawner_script.Spawn_Giant_Coin() );
	}

	/// <summary>
	/// If the fillers are below their active z, this switches them to rising; that also cancels a
	/// drop in progress. Resetting the start time restarts the wall duration, including when they
	/// are already in place. The sound plays half a second later.
	/// </summary>
	public virtual IEnumerator Fill_Holes_Start() {
		TRANS_HOLE_FILLERS.gameObject.SetActiveRecursively( true );

		if ( TRANS_HOLE_FILLERS.localPosition.z > HOLE_FILLERS_ACTIVE_POSITION_Z ) {
            m_hole_fillers_dropping = false;
			m_hole_fillers_rising = true;
        }

		m_hole_fillers_start_time = Time.time;


		yield return new WaitForSeconds( 0.5f );


		sound_script.play_character_sfx( "barriers" );
	}

	/// <summary>
	/// Called every frame from Update; only one of three states runs per frame. Rising and dropping
	/// move z by deltaTime, about 0.0167 units per frame at 60 fps, and snap to the end value so
	/// the fillers never overshoot. The idle state waits for the wall duration to expire.
	/// </summary>
	public virtual void Hole_Filling() {
		if ( m_hole_fillers_rising )
		{
			float pos_change = Time.deltaTime * HOLE_FILLERS_MOVE_SPEED;
			float new_z = TRANS_HOLE_FILLERS.localPosition.z - pos_change;

			if ( new_z <= HOLE_FILLERS_ACTIVE_POSITION_Z )
			{
				// set to correct position
				Vector3 pos = TRANS_HOLE_FILLERS.localPosition;
				pos.z = HOLE_FILLERS_ACTIVE_POSITION_Z;
				TRANS_HOLE_FILLERS.localPosition = pos;

				// stop lowering
				m_hole_fillers_rising = false;

			}
			else
			{
				// not been lowered far enough, lower it more
				Vector3 pos = TRANS_HOLE_FILLERS.localPosition;
				pos.z = new_z;
				TRANS_HOLE_FILLERS.localPosition = pos;
			}
		}


		else if( m_hole_fillers_dropping ) {

			float pos_change = Time.deltaTime * HOLE_FILLERS_MOVE_SPEED;
			float new_z = TRANS_HOLE_FILLERS.localPosition.z + pos_change;

			if ( new_z >= HOLE_FILLERS_INACTIVE_POSITION_Z )
			{
				// set to correct position
				Vector3 pos = TRANS_HOLE_FILLERS.localPosition;
				pos.z = HOLE_FILLERS_INACTIVE_POSITION_Z;
				TRANS_HOLE_FILLERS.localPosition = pos;

				// stop dropping, deactivate
				m_hole_fillers_dropping = false;
				TRANS_HOLE_FILLERS.gameObject.SetActiveRecursively( false );

			}
			else
			{
				// not been lowered far enough, lower it more
				Vector3 pos = TRANS_HOLE_FILLERS.localPosition;
				pos.z = new_z;
				TRANS_HOLE_FILLERS.localPosition = pos;
			}
		}

		else if ( TRANS_HOLE_FILLERS.localPosition.z <= HOLE_FILLERS_ACTIVE_POSITION_Z ) {

			if ( Time.time - m_hole_fillers_start_time >= CollectionBonus.Get_Current_Walls_Duration() ) {
                m_hole_fillers_dropping = true;

				sound_script.play_character_sfx( "barriers" );
			}
		}
	}

	/// <summary>
	/// Allows at most two overlapping plays: the first and second calls raise the count to 1 and 2,
	/// and a third call within 2 seconds sees 2 and returns silently.
	/// </summary>
	public virtual IEnumerator No_Coin_Dots_SFX() {
		if ( m_no_dots_sfx_count > 1 ) yield break;

		m_no_dots_sfx_count++;

		sound_script.play_menu_sfx( "max_coins_placed" );

		yield return new WaitForSeconds( 2 );

		m_no_dots_sfx_count--;
	}

	/// <summary>
	/// Passing false starts a loop that only clears the flag and exits; the running loop hides the
	/// hint before its next check, so the hint ends hidden.
	/// </summary>
	public virtual IEnumerator Tap_Here_Flashing( bool on_off ) {
		m_tap_here_flashing_allowed = on_off;
		while( true ) {

			if( m_tap_here_flashing_allowed ) OBJ_T_TAP_HERE.active = true;
			else yield break;

			yield return new WaitForSeconds( 0.5f );

			OBJ_T_TAP_HERE.active = false;

			yield return new WaitForSeconds( 0.5f );
		}
	}

    /// <summary>
    /// Drop_Coin schedules this only on the first tap, and it restarts the hint only if the player
    /// has tapped fewer than three times by then.
    /// </summary>
    public virtual IEnumerator Flashing_Tap_Here_Again() {
        yield return new WaitForSeconds( 10 * unpaused_game_speed );

        if( m_total_taps < 3 ) StartCoroutine( Tap_Here_Flashing( true ) );
    }

	/// <summary>
	/// Checks run in order: no coins shows the shop arrows and popup; all six dots used plays a
	/// warning; otherwise the position is checked, the time recorded, a prefab chosen, the coin
	/// spawned and one coin charged.
	/// </summary>
	void Drop_Coin( GameObject touched_object, Vector3 hit_position ) {
        StartCoroutine( Tap_Here_Flashing( false ) );

        m_total_taps++;
        if ( m_total_taps < 2 ) StartCoroutine( Flashing_Tap_Here_Again() );; 

		if ( player_coins < 1 ) {
			StartCoroutine( Flash_No_Coins_Arrows() );
			sound_script.play_menu_sfx( "coin_side_drop" );
			if( out_of_coins_popup_script ) out_of_coins_popup_script.Show_Popup_If_Allowed();
			else Debug.Log( "WARNING: out_of_coins_popup_script is not assigned" );
		}
		else if ( ( Time.time - a_coin_dropped_times[m_droped_time_index] ) < ( m_coin_limit_duration ) ) StartCoroutine( No_Coin_Dots_SFX() );
		else {
			// this projectile is going to be dropped, remove from the player's coins (well actually this is done with a spinner)

			// test to see where we're dropped

			Transform touched_transform = touched_object.transform;
			// Returning before the time is recorded means a rejected tap uses no dot.
			if( ( hit_position.z < MINIMUM_SPAWN_POSITION_Z ) && ( touched_object != OBJ_FLOOR_BUTTON ) && ( touched_object != OBJ_PLOW ) ) return;

			a_coin_dropped_times[m_droped_time_index] = Time.time;
			m_droped_time_index = ( m_droped_time_index + 1 ) % a_coin_dropped_times.Length;

			GameObject temp_projectile = null;
			bool box_coin = false;
			if ( m_dropping_all_giant_coins ) temp_projectile = spawner_script.SPECIAL_COIN_PREFABS[ spawner_script.COIN_PREFAB_INDEX_GIANT ];
			else {
				
				// rand_num is 0 to 99, so the final chance reads as a percentage. With 57 coins on
				// the board the chance is 75; Easter subtracts 15 to give 60; mass changers off
				// adds 8 to give 68; an adjustment of 30 is clamped to 20, giving 88. Values of
				// 100 or more always give a box, and values of 0 or less never do.
				int rand_num = UnityEngine.Random.Range( 0, 100 );
				int total_coins = spawner_script.Get_Total_Coins();

				int chance_of_bonus_box = 5;
				if ( total_coins >= 60 ) chance_of_bonus_box = 99;
				else if ( total_coins >= 56 && total_coins < 60 ) chance_of_bonus_box = 75;
				else if ( total_coins >= 51 && total_coins < 56 ) chance_of_bonus_box = 52;

				if ( ( game_type == "Christmas" ) || ( game_type == "Easter" ) ) chance_of_bonus_box -= 15;
				if ( chance_of_bonus_box < 0 ) chance_of_bonus_box = 0;

				if (ABVariables.use_mass_changers != 1) chance_of_bonus_box += 8;
				if (ABVariables.use_interpolation != 1) chance_of_bonus_box += 2;

				int clamped_ab_box_adjustment = Mathf.Clamp( ABVariables.increase_to_box_coin_chance, -20, 20);
				chance_of_bonus_box += clamped_ab_box_adjustment;
				
				if ( rand_num < chance_of_bonus_box ) {
					temp_projectile = PREFAB_GOLD_COIN_W_BOX;
					box_coin = true;
				} else { 
					temp_projectile = PREFAB_GOLD_COIN;
				}
			}

			// The 90 degree x rotation lays the coin flat at the clamped hit point.
			GameObject coin = ( GameObject )Instantiate( temp_projectile, hit_position, Quaternion.Euler( 90, 0, 0 ) );

            if ((device_generation == 1) || (device_generation == 2))
            {
                // With a prefab scale of 1, this gives (1 + 0.25) × 0.97 = 1.2125 on each axis.
                coin.transform.localScale = (temp_projectile.transform.localScale + new Vector3(0.25f, 0.25f, 0.25f)) * 0.97f;
            }


			if ( m_dropping_all_giant_coins ) { 
				spawner_script.Add_New_Special_Coin( coin );
				spawner_script.Save_Special_Coins_In_Game();
			} else { 
				spawner_script.Add_New_Gold_Coin( coin, box_coin );
			}







            m_coins_dropped_since_last_event++;
            m_coins_dropped_since_last_level++;

			// Sums taken here feed the mean and spread sent by send_mean_information_event; only x
			// and z are used, so the later y lift does not affect them.
			m_total_x_position += coin.transform.position.x;
			m_total_z_position += coin.transform.position.z;
			m_total_x_position_squares += coin.transform.position.x * coin.transform.position.x;
			m_total_z_position_squares += coin.transform.position.z * coin.transform.position.z;

			// Random spin from 0 to 359 degrees about the local z axis, because the integer Range
			// excludes its upper bound.
			coin.transform.Rotate( 0, 0, UnityEngine.Random.Range( 0, 360 ) );

			Vector3 position = coin.transform.position;
			position.y += 0.5f;
			coin.transform.position = position;

            StartCoroutine(pan_player_script.Add_Coin_To_Player(-1, false));
		}
	}

	/// <summary>
	/// Counts the slots whose drop has left the window and lights that many dots from index 0. With
	/// two drops inside the window, dots 0 to 3 show and dots 4 and 5 hide.
	/// </summary>
	public virtual void Coins_Dropped_Limiting() {
		m_dropped_coins_count = a_coin_dropped_times.Length;

		for( int i = 0; i < a_coin_dropped_times.Length; ++i ) {
			if ( ( Time.time - a_coin_dropped_times[i] ) < ( m_coin_limit_duration ) ) m_dropped_coins_count--;
		}

		for ( int i = 0; i < a_coin_dropped_times.Length; i++ ) {
			if ( i >= m_dropped_coins_count ) {
				if ( A_COIN_DOT_RENDERERS[i] ) A_COIN_DOT_RENDERERS[i].enabled = false;
				else{ Debug.Log( "Star not found" ); }
			}
			else{
				if ( A_COIN_DOT_RENDERERS[i] ) A_COIN_DOT_RENDERERS[i].enabled = true;
				else{ Debug.Log( "Star not found" ); }
			}
		}
	}

	public virtual IEnumerator Manage_Dot_Arrows_Count() {
		m_dot_arrow_count++;

		yield return new WaitForSeconds( 0.5f );

		m_dot_arrow_count--;
	}

	/// <summary>
	/// Each call keeps the counter above zero for 0.5 seconds, so repeated taps extend one flashing
	/// loop. A second concurrent call sees a count of 2 and returns. The loop toggles every 0.25
	/// seconds and ends with the arrows hidden.
	/// </summary>
	public virtual IEnumerator Flash_No_Coins_Arrows() {
		FX_COIN_SHOP_SPARKLE.emit = true;

		StartCoroutine( Manage_No_Coins_Arrows_Count() );

		if( m_no_coins_arrow_count > 1 ) yield break;
		while ( m_no_coins_arrow_count > 0 ) {
			OBJ_NO_COINS_ARROWS_PARENT.SetActiveRecursively( !OBJ_NO_COINS_ARROWS_PARENT.active );

			yield return new WaitForSeconds( 0.25f );
		}
		OBJ_NO_COINS_ARROWS_PARENT.SetActiveRecursively( false );
	}

	public virtual IEnumerator Manage_No_Coins_Arrows_Count() {
		m_no_coins_arrow_count++;

		yield return new WaitForSeconds( 0.5f );

		m_no_coins_arrow_count--;
	}

	/// <summary>
	/// The coin limit is checked again after the delay, so no sound plays if the balance reached it
	/// meanwhile.
	/// </summary>
	public virtual IEnumerator Play_Coin_Regen_Sound() {
		yield return new WaitForSeconds( 0.25f );

        if ( player_coins < CollectionBonus.get_coin_regen_limit( game_type ) ) 
			sound_script.play_character_sfx( "coin_regenerating" );
	}

	/// <summary>
	/// Uses whole seconds since startup. With a 30 second rate at second 47, 47 % 30 = 17, so the
	/// countdown shows ":13". At 59, (59 + 1) % 30 = 0 schedules the sound. At 60, 60 % 30 = 0 and
	/// 60 differs from 59, so one coin is added below the limit and logoff_time is saved. The shown
	/// value runs from the rate down to 1.
	/// </summary>
	public virtual void Regenerate_Coins() {
        int l_unix_time_mod = (int)Time.realtimeSinceStartup; // time since startup - depricated usage of current unix timestamp
        int l_rate_secs = CollectionBonus.get_online_regen_rate( game_type );
		int l_num_secs = l_rate_secs - ( l_unix_time_mod % l_rate_secs );

		string l_zero_padding = l_num_secs < 10 && l_num_secs >= 0 ? ":0": ":";

        if ( player_coins < CollectionBonus.get_coin_regen_limit( game_type ) )
			TEXT_REGEN_TIMER.text = l_zero_padding + l_num_secs.ToString();
		else
			TEXT_REGEN_TIMER.text = string.Empty;

		if ( (l_unix_time_mod + 1) % l_rate_secs == 0 ) {
      		if ( l_unix_time_mod != m_last_update_time ) {
      			m_last_update_time = l_unix_time_mod;
      			StartCoroutine( Play_Coin_Regen_Sound() );
      		}
		}

		if ( l_unix_time_mod % l_rate_secs == 0 )
		{
		    if ( l_unix_time_mod != m_last_update_time )
			{
				m_last_update_time = l_unix_time_mod;
				if( player_coins < CollectionBonus.get_coin_regen_limit( game_type ) )
					StartCoroutine( pan_player_script.Add_Coin_To_Player( 1, true ) );
                TimeUtility.save_date_with_key("logoff_time", DateTime.Now);
			}
		}
	}

	public virtual void Update () {
        // Escape closes the out-of-coins popup first; otherwise it opens the quit menu from the
        // machine screen or returns to the machine from any other screen.
        if (Input.GetKey(KeyCode.Escape) && (Time.time - hit_back_button > 0.3f))
        {
            if (out_of_coins_popup_script && out_of_coins_popup_script.Popup_Active())
            {
                out_of_coins_popup_script.Close_Popup();
                hit_back_button = Time.time;
            }
            else if (ScreenManager.screen == ScreenManager.ScreenType.MACHINE_SCREEN)
            {
                ingameui_script.set_camera_to_quit_menu();
                hit_back_button = Time.time;
            }
            else
            {
                ingameui_script.set_camera_to_machine();
                hit_back_button = Time.time;
            }
        }

        if (Input.GetKey(KeyCode.Menu))
        {
            ingameui_script.set_camera_to_options_menu();
        }

        // Runs the per-frame routines: the regen timer, the filler movement, then the dots that
        // Button_Down's tutorial check reads.
        Regenerate_Coins();

		Hole_Filling();

		Coins_Dropped_Limiting();

		m_metrics_timer += Time.deltaTime;
		// After each TIME_BETWEEN_EVENTS seconds, the drop count for that period is sent with the
		// scene name and both counters restart.
		if ( m_metrics_timer > TIME_BETWEEN_EVENTS ) 
        {
            MetricsJavascriptInformationConverter l_mjic = new MetricsJavascriptInformationConverter();
            l_mjic.add_param("Machine", Application.loadedLevelName );
			l_mjic.track_event( "CoinDropRate", "Gameplay", "Playstyle", string.Empty, m_coins_dropped_since_last_event );

			m_metrics_timer = 0;
			m_coins_dropped_since_last_event = 0;
		}

        if (spawner_script)
            spawner_script.Setup_Gold_Coin_Friction();
        else
            Debug.LogError("Spawner script is not assigned to the spawner script variable for some reason.");

	}

	// + ------------------------------- + 
	// |       Editor Tapping Code       | 
	// + ------------------------------- + 

	public virtual void Game_Script_Tapping () {
		// Reacts only to single touches. When testing_in_editor is set, a default Touch is passed
		// on instead of the device touch.
		if( InputTools.Get_Touch_Count() == 1 ) {
			Touch l_the_touch = new Touch();
			if( !testing_in_editor )
				l_the_touch = Input.GetTouch( 0 );


			if( InputTools.Phase_is_Began( l_the_touch ) ) {
				if( InputTools.Raycast_Hit_Something( l_the_touch ) ) {
					Button_Down( InputTools.hit_object );
				}
			}
		}
	}

	public virtual void LateUpdate() {
		// Clears the shared hit flag after every Update has run, so a raycast result is not reused
		// in the next frame.
		InputTools.raycast_hit_something = false;
	}




	/// <summary>
	/// Reacts only to objects in COIN_DROP_LOCATION_OBJECTS while not paused, and writes the
	/// clamped point back into the shared InputTools.hit. On Christmas a z of 1.5 becomes 1.27, 0.2
	/// becomes 0.6, and an x of 0.8 becomes 0.55. Elsewhere the lower clamp of 0.55 is below
	/// MINIMUM_SPAWN_POSITION_Z, so Drop_Coin can still reject taps between 0.55 and 0.6 on other
	/// objects.
	/// </summary>
	public virtual void Button_Down( GameObject touched_object ) {
        GameState l_self = this;

		foreach( GameObject interactable_object in COIN_DROP_LOCATION_OBJECTS ){
			if( ( touched_object == interactable_object ) && ( !paused ) ) {

                if (interactable_object == OBJ_FLOOR_BUTTON)
                {
                    // A floor button tap is moved 0.3 further in z before clamping.
                    Vector3 l_raised_point = InputTools.hit.point;
                    l_raised_point.z = InputTools.hit.point.z + 0.3f;
                    InputTools.hit.point = l_raised_point;
                }

                Vector3 l_hit_point = InputTools.hit.point;
                l_hit_point.z = Mathf.Clamp(InputTools.hit.point.z, MIN_COIN_DROP_Z, m_max_coin_drop_z);
                InputTools.hit.point = l_hit_point;
                l_hit_point = InputTools.hit.point;
				l_hit_point.x = Mathf.Clamp(InputTools.hit.point.x, -MINIMUM_SPAWN_POSITION_X, MINIMUM_SPAWN_POSITION_X);
                InputTools.hit.point = l_hit_point;

				l_self.Drop_Coin( touched_object, InputTools.hit.point );
				// The free-dot count passed here was computed in this frame's Update, before this
				// drop.
				S_TUTORIAL_POPUP.Check_Tutorial( -1, m_dropped_coins_count );
			}
		}
	}

  	// + ------------------------------------- + 
  	// |            Static Methods             | 
  	// + ------------------------------------- + 

	public static void Reset_Static_Vars() { 

  	}

	/// <summary>
	/// Minutes since the machine's own logoff key, which defaults to now and so gives 0 when
	/// missing, are divided by the offline rate, then capped at the regen limit. For example, 95
	/// minutes at a rate of 10 gives 9 coins; with a balance of 35 and a limit of 40, the result is
	/// 5. A clock that moved back gives a negative count and returns 0.
	/// </summary>
	public static int calculate_coins_gained_from_regen_rate( string gameType ) { 
		TimeSpan time_since_logoff = DateTime.Now.Subtract( TimeUtility.get_date_from_key( gameType + "_logoff_time", DateTime.Now ) );
		float total_mins_since_logoff = (float)time_since_logoff.TotalMinutes;
        int coin_regen_limit = CollectionBonus.get_coin_regen_limit(gameType);
        int num_coins_to_regen = (int)( total_mins_since_logoff / CollectionBonus.get_offline_regen_rate(gameType) );
        int player_coins = sTools.Get_Pref(gameType + "_total_coins", CollectionBonus.get_coin_regen_limit(gameType));

		if ( num_coins_to_regen < 0 ) return 0;

		if ( num_coins_to_regen > 0 && player_coins < coin_regen_limit ) { 
			if ( player_coins + num_coins_to_regen <= coin_regen_limit ) return num_coins_to_regen;
			else 
				return coin_regen_limit - player_coins;
		}	
		return 0;
	}

  	// + -------------------------------------- + 
  	// |       Interstitial Spin Logic          | 
  	// + -------------------------------------- + 

	static float LAUNCH_INTERSTITIAL_PAUSE_TIME = 9 * 60;
    /// <summary>
    /// Needs at least three sessions and more than 540 seconds since the shared logoff_time; when
    /// that key is missing it defaults to now, so the result is false.
    /// </summary>
    public static bool should_show_game_launch() {
        if (SessionManager.num_sessions_played < 3)
            return false;

		TimeSpan time_since_paused = DateTime.Now.Subtract( TimeUtility.get_date_from_key("logoff_time", DateTime.Now ) );
		return time_since_paused.TotalSeconds > LAUNCH_INTERSTITIAL_PAUSE_TIME;
	}

    /// <summary>
    /// Keeps the interstitial's copy of the flag matching this one.
    /// </summary>
    public static void set_is_new_player(bool status) {
        s_is_new_player = status;
        OutOfCoinsInterstitial.is_new_player = s_is_new_player;
    }


    // Metric Event Senders
	public static UnityScript.Lang.Array send_mean_information_event() {
		// Spread uses the mean of the squares minus the square of the mean. For x values 0.1 and
		// 0.3, the mean is 0.2 and 0.05 − 0.04 = 0.01, giving 0.1; these are sent as 200 and 100.
		// The sums then reset and the array returns x mean, z mean, x spread and z spread.
		UnityScript.Lang.Array l_arr = new UnityScript.Lang.Array();
		float x_mean = m_total_x_position / m_coins_dropped_since_last_level;
		float z_mean = m_total_z_position / m_coins_dropped_since_last_level;
		float x_std = Mathf.Sqrt( ( m_total_x_position_squares / m_coins_dropped_since_last_level ) - ( x_mean * x_mean ) );
		float z_std = Mathf.Sqrt( ( m_total_z_position_squares / m_coins_dropped_since_last_level ) - ( z_mean * z_mean ) );

		MetricsJavascriptInformationConverter l_mjic = new MetricsJavascriptInformationConverter();
        l_mjic.add_param("Machine", Application.loadedLevelName );

		// Multiplied by 1000 because the server doesn't register decimals! sigh

        l_mjic.add_param("x_avg", (x_mean * 1000).ToString());
        l_mjic.add_param("x_std", (x_std * 1000).ToString());
        l_mjic.add_param("z_avg", (z_mean * 1000).ToString());
        l_mjic.add_param("z_std", (z_std * 1000).ToString());
		
		l_mjic.track_event( "Gameplay", "CoinPosition", string.Empty, string.Empty );
		m_coins_dropped_since_last_level = 0;
		m_total_x_position = 0;
		m_total_x_position_squares = 0;
		m_total_z_position = 0;
		m_total_z_position_squares = 0;

		l_arr.Add( x_mean );
		l_arr.Add( z_mean );
		l_arr.Add( x_std );
		l_arr.Add( z_std );

		return l_arr;
		
	}

	// External AB Variable code
	public virtual void modify_coin_limit_duration( float multiplier ) { 
		m_coin_limit_duration *= multiplier;
	}

	/// <summary>
	/// Like modify_coin_limit_duration, this multiplies the current window, so repeated calls
	/// compound: 4 × 0.5 × 0.5 gives 1 second.
	/// </summary>
	public virtual void Automation_Set_Coin_Drop_Cooldown_Percentage( float multiplier ) { 
        m_coin_limit_duration *= multiplier;
	}

	/// <summary>
	/// Goes straight to Drop_Coin, skipping Button_Down's clamping and the paused check. Passing
	/// the floor button, found under either spelling, also skips the minimum z test.
	/// </summary>
	public virtual void Automation_Drop_Coin( Vector3 drop_point ) {
		GameState l_self = this;
		if( !OBJ_FLOOR_BUTTON )
			OBJ_FLOOR_BUTTON = GameObject.Find( "floor_Button" );

		if ( !OBJ_FLOOR_BUTTON ) {
			OBJ_FLOOR_BUTTON = GameObject.Find( "floor_button" );
		}

		if( !OBJ_FLOOR_BUTTON ) Debug.LogError( "OBJ_FLOOR_BUTTON not found" );

		l_self.Drop_Coin( OBJ_FLOOR_BUTTON, drop_point );
	}

	public virtual void Main () { }
}
