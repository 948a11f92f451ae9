/*
 * Builds and maintains the coin pusher's playfield. It lays out the starting bed of gold coins and
 * tracks each spawned coin in one of three untyped lists: plain gold, gold with a box collider, or
 * special. It also runs the timed events that add coins or shake them: the shower, the earthquake,
 * the giant coin and conversions to special coins. Start_Spawner spawns the layout, restores saved
 * special coins and trinkets, and on a fresh install seeds two special coins and a trinket.
 * Spawn_Coin and the Add_New_* methods feed the lists, Remove_Coin takes coins out and destroys
 * them, and Get_Total_Coins drives the friction tiers in Setup_Gold_Coin_Friction. Special coins
 * persist to PlayerPrefs under keys prefixed with GameState.game_type.
 */
#pragma warning disable 219 // Local variables set but not used
#pragma warning disable 162 // Unreachable code

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Random = UnityEngine.Random;
using Array = UnityScript.Lang.Array;
using Extensions = UnityScript.Lang.Extensions;
using boo = Boo.Lang.Runtime.DynamicDispatching;

[Serializable]
public partial class Spawner : MonoBehaviour
{
	/// <summary>
	/// Plain gold coin prefab. Spawn_Coin also reads its scale to size both gold prefabs on device
	/// generations 1 and 2.
	/// </summary>
	public GameObject PREFAB_GOLD_COIN;

	/// <summary>
	/// Gold coin variant whose instances are tracked in m_gold_coins_using_box_in_game. Spawn_Coins
	/// and Spawn_Coin pick it with a roll against device_generation.
	/// </summary>
	public GameObject PREFAB_GOLD_COIN_W_BOX;

	/// <summary>
	/// Indexed by the COIN_PREFAB_INDEX_* values below, so index 0 is gold and index 9 is the giant
	/// coin. A saved coin type is used directly as an index into this array.
	/// </summary>
	public GameObject[] SPECIAL_COIN_PREFABS;

	/// <summary>
	/// Left at 0. Together with COIN_PREFAB_INDEX_WHITE (11) it bounds the range accepted by
	/// convert_random_coin_to_specific_special.
	/// </summary>
	private int COIN_PREFAB_INDEX_GOLD;

	private int COIN_PREFAB_INDEX_BLUE_SILVER = 1;

	private int COIN_PREFAB_INDEX_RED_RED = 2;

	private int COIN_PREFAB_INDEX_SILVER_PINK = 3;

	private int COIN_PREFAB_INDEX_GREEN_PURPLE = 4;

	/// <summary>
	/// Never produced by Special_Coins_Effect or by the random conversion, and rejected as a
	/// Christmas starting coin.
	/// </summary>
	private int COIN_PREFAB_INDEX_GC = 5;

	private int COIN_PREFAB_INDEX_15XP = 6;

	private int COIN_PREFAB_INDEX_30XP = 7;

	private int COIN_PREFAB_INDEX_50XP = 8;

	/// <summary>
	/// Special_Coins_Effect also uses this index as the exclusive upper bound of its random roll.
	/// </summary>
	public int COIN_PREFAB_INDEX_GIANT = 9;

	private int COIN_PREFAB_INDEX_GIFT = 10;

	private int COIN_PREFAB_INDEX_WHITE = 11;

	/// <summary>
	/// Spawn point of the giant coin. Special_Coins_Effect starts its coins here and then
	/// overwrites their x and z.
	/// </summary>
	public Transform TRANS_GIANT_COIN_SPAWN;

	public Transform TRANS_MACHINE;

	/// <summary>
	/// Base transform for the starting layout, the coin shower, the earthquake drops and reloaded
	/// special coins.
	/// </summary>
	public Transform TRANS_COIN_SPAWN;

	public Transform STARTUP_LOCATION_OF_SPECIAL_COIN_01;

	public Transform STARTUP_LOCATION_OF_SPECIAL_COIN_02;

	public int STARTUP_COLLECTIONS_ARRAY_INDEX_OF_PREFAB;

	public int STARTUP_TRINKET_ARRAY_INDEX_OF_PREFAB;

	public Transform STARTUP_LOCATION_OF_GIFT;

	/// <summary>
	/// Set in Awake to this component's own transform, so the earthquake shake rotates the object
	/// this script sits on.
	/// </summary>
	private Transform TRANS_CAMERA;

	/// <summary>
	/// Applied three times in Convert_Random_Coin_To_Special, which grows x and y by about 1.26 in
	/// total (1.08 cubed).
	/// </summary>
	private float INCREMENTAL_SPECIAL_SCALE = 1.08f;

	/// <summary>
	/// Enlargement applied when a special coin is placed directly. It scales x and y, and in
	/// Special_Coins_Effect z as well.
	/// </summary>
	private float SPECIAL_COIN_FINAL_SCALE = 1.25f;

	/// <summary>
	/// Captured once in Awake. Earthquake snaps the camera back to it after the shake, so the small
	/// rotations never build up.
	/// </summary>
	private Vector3 STARTING_CAMERA_ANGLES;

	/// <summary>
	/// The three coin lists are untyped UnityScript arrays, so every read coerces the entry back to
	/// GameObject.
	/// </summary>
	public Array m_gold_coins_in_game = new Array();

	public Array m_gold_coins_using_box_in_game = new Array();

	public Array m_special_coins_in_game = new Array();

	[SerializeField]
	public float m_giant_coin_screen_offset = 1f;

	/// <summary>
	/// Pairs of (x, z) world positions for the four Special_Coins_Effect coins. The Vector2 y
	/// component is written to the coin's z.
	/// </summary>
	private Vector2[] SCE_Offsets = new Vector2[]
	{
		new Vector2(-0.5f, 1.2f),
		new Vector2(-0.35f, 0.7f),
		new Vector2(0.35f, 0.7f),
		new Vector2(0.5f, 1.2f)
	};

	/// <summary>
	/// Added to each coin's velocity, not assigned: an upward kick combined with a push toward
	/// negative z.
	/// </summary>
	private Vector3 EARTH_QUAKE_VELOCITY = new Vector3(0f, 1.2f, -1.05f);

	/// <summary>
	/// Coins at or behind this z get no earthquake kick. The check is made both before and after
	/// the stagger delay.
	/// </summary>
	private float MIN_Z_FOR_QUAKE = -2.1f;

	/// <summary>
	/// Reference line for the earthquake stagger: a coin waits (0.3 - z) * 0.15 seconds, so coins
	/// nearer this line react first.
	/// </summary>
	private float MAX_Z_FOR_QUAKE = 0.3f;

	private float QUAKE_YIELD_MULTIPLIER = 1f;

	/// <summary>
	/// Three rows of three slots, with the centre slot skipped in Coin_Shower, gives eight coins
	/// per shower.
	/// </summary>
	private int COIN_ROWS_PER_SHOWER = 3;

	private int COINS_PER_SHOWER_ROW = 3;

	/// <summary>
	/// Index of the friction tier last applied. It starts at tier 0 without any coin having been
	/// changed.
	/// </summary>
	private int m_friction_level;

	/// <summary>
	/// Coin-count thresholds, paired by index with m_friction_values. Tier i is the first one whose
	/// threshold is above the current count.
	/// </summary>
	private int[] m_friction_levels = new int[]
	{
		55,
		65,
		75,
		85,
		100
	};

	/// <summary>
	/// Dynamic friction per tier, falling as the bed fills. For example, below 55 coins the value
	/// is 0.2, and from 85 to 99 coins it is 0.01.
	/// </summary>
	private float[] m_friction_values = new float[]
	{
		0.2f,
		0.15f,
		0.1f,
		0.04f,
		0.01f
	};

	/// <summary>
	/// Guards Save_Special_Coins_In_Game. Until Load_Special_Coins_In_Game has run, a save would
	/// overwrite the stored list with the still-empty in-memory one, so saving is skipped.
	/// </summary>
	private bool m_loaded_special_coins;

	private float SPECIAL_COIN_LOADING_SPAWN_POS_Y = 0.1f;

	/// <summary>
	/// The six LOAD_* values form the box that reloaded special coins must lie in, bounds included.
	/// Destroy_If_Out_Of_Bounds removes any coin outside it on any axis.
	/// </summary>
	private float LOAD_MIN_X = -1.3f;

	private float LOAD_MAX_X = 1.3f;

	private float LOAD_MIN_Y = -0.5f;

	private float LOAD_MAX_Y = 1.5f;

	private float LOAD_MIN_Z = -2.4f;

	private float LOAD_MAX_Z = 1.6f;

	/// <summary>
	/// Counts entries in the three lists, not live objects. This class removes entries only through
	/// Remove_Coin.
	/// </summary>
	public virtual int Get_Total_Coins()
	{
		return m_gold_coins_in_game.length + m_gold_coins_using_box_in_game.length + m_special_coins_in_game.length;
	}

	public virtual void Awake()
	{
		// Registers this as the shared instance. Start_Spawner and Setup_Gold_Coin_Friction also
		// reach it through GameState.spawner_script.
		GameState.spawner_script = this;
		TRANS_CAMERA = transform;
		STARTING_CAMERA_ANGLES = TRANS_CAMERA.eulerAngles;
		// Registered with SessionListener here; OnDestroy clears the registration so no reference
		// to a destroyed spawner is left behind.
		SessionListener.set_spawner(this);
	}

	public virtual void OnDestroy()
	{
		SessionListener.set_spawner(null);
	}

	/// <summary>
	/// Accepts every index from 1 to 11 except 5 (GC). Gold (0) and out-of-range values are
	/// rejected, so unsuitable ABVariables values fall back to the defaults in Start_Spawner.
	/// </summary>
	public virtual bool Get_Is_Valid_Starting_Christmas_Special_Coin(int coin_index)
	{
		return (coin_index == COIN_PREFAB_INDEX_BLUE_SILVER || coin_index == COIN_PREFAB_INDEX_RED_RED || coin_index == COIN_PREFAB_INDEX_SILVER_PINK || coin_index == COIN_PREFAB_INDEX_GREEN_PURPLE || coin_index == COIN_PREFAB_INDEX_15XP || coin_index == COIN_PREFAB_INDEX_30XP || coin_index == COIN_PREFAB_INDEX_50XP || coin_index == COIN_PREFAB_INDEX_GIANT || coin_index == COIN_PREFAB_INDEX_GIFT || coin_index == COIN_PREFAB_INDEX_WHITE);
	}

	/// <summary>
	/// The order matters. The layout is spawned first, then after one short wait the saved special
	/// coins and trinkets are restored. Loading also enables saving, which the seeding below
	/// depends on.
	/// </summary>
	public virtual IEnumerator Start_Spawner()
	{
		Spawn_Coins();
		yield return new WaitForSeconds(0.01f);
		Load_Special_Coins_In_Game();
		GameState.collections_manager_script.Load_Trinkets_In_Game();
		// The flag is keyed by game type, so each game type seeds its starting coins exactly once.
		if (1 == sTools.Get_Pref(GameState.game_type + "_not_a_fresh_install", 0))
		{
			yield break;
		}
		// The flag is set before seeding, so the seeded coins are not placed again on the next
		// launch.
		sTools.Set_Pref(GameState.game_type + "_not_a_fresh_install", 1);
		int starting_front_coin_index = COIN_PREFAB_INDEX_GIFT;
		int starting_rear_coin_index = COIN_PREFAB_INDEX_RED_RED;
		if (GameState.game_type == "Christmas")
		{
			if (Get_Is_Valid_Starting_Christmas_Special_Coin(ABVariables.christmas_starting_front_coin))
			{
				starting_front_coin_index = ABVariables.christmas_starting_front_coin;
			}
			if (Get_Is_Valid_Starting_Christmas_Special_Coin(ABVariables.christmas_starting_rear_coin))
			{
				starting_rear_coin_index = ABVariables.christmas_starting_rear_coin;
			}
		}
		// The front coin lies flat (-90 degrees on x) at the first startup location and is then
		// widened by 1.25 in x and y only. The rear coin below gets the same treatment.
		GameObject special_coin = (GameObject)UnityEngine.Object.Instantiate(SPECIAL_COIN_PREFABS[starting_front_coin_index], STARTUP_LOCATION_OF_SPECIAL_COIN_01.position, Quaternion.Euler(-90f, 0f, 0f));
		float scale_x = special_coin.transform.localScale.x * SPECIAL_COIN_FINAL_SCALE;
		Vector3 scale = special_coin.transform.localScale;
		scale.x = scale_x;
		special_coin.transform.localScale = scale;
		float scale_y = special_coin.transform.localScale.y * SPECIAL_COIN_FINAL_SCALE;
		scale = special_coin.transform.localScale;
		scale.y = scale_y;
		special_coin.transform.localScale = scale;
		GameState.spawner_script.Add_New_Special_Coin(special_coin);
		special_coin = (GameObject)UnityEngine.Object.Instantiate(SPECIAL_COIN_PREFABS[starting_rear_coin_index], STARTUP_LOCATION_OF_SPECIAL_COIN_02.position, Quaternion.Euler(-90f, 0f, 0f));
		float scale_x2 = special_coin.transform.localScale.x * SPECIAL_COIN_FINAL_SCALE;
		scale = special_coin.transform.localScale;
		scale.x = scale_x2;
		special_coin.transform.localScale = scale;
		float scale_y2 = special_coin.transform.localScale.y * SPECIAL_COIN_FINAL_SCALE;
		scale = special_coin.transform.localScale;
		scale.y = scale_y2;
		special_coin.transform.localScale = scale;
		GameState.spawner_script.Add_New_Special_Coin(special_coin);
		// Saved immediately, so the seeded coins survive a quit that happens before any later
		// save.
		GameState.spawner_script.Save_Special_Coins_In_Game();
		Quaternion trinket_rotation = new Quaternion(0f, 0f, 0f, 0f);
		if (GameState.game_type == "Christmas")
		{
			trinket_rotation = Quaternion.Euler(-90f, 0f, 180f);
		}
		// Looks up the startup trinket through the two inspector indices. The same pair is pushed
		// as a Vector2 next to the object so the collections manager can save and restore it.
		GameObject trinket_prefab = GameState.collections_manager_script.COLLECTIONS_ARRAY[STARTUP_COLLECTIONS_ARRAY_INDEX_OF_PREFAB].A_TRINKET_PREFABS[STARTUP_TRINKET_ARRAY_INDEX_OF_PREFAB];
		GameObject new_trinket = (GameObject)UnityEngine.Object.Instantiate(trinket_prefab, STARTUP_LOCATION_OF_GIFT.position, trinket_rotation);
		new_trinket.rigidbody.drag = 3f;
		GameState.collections_manager_script.a_obj_trinkets_in_play_area.Push(new_trinket);
		GameState.collections_manager_script.a_indices_trinkets_in_play_area.Push(new Vector2((float)STARTUP_COLLECTIONS_ARRAY_INDEX_OF_PREFAB, (float)STARTUP_TRINKET_ARRAY_INDEX_OF_PREFAB));
		GameState.collections_manager_script.Save_Trinkets_In_Game();
		yield break;
	}

	/// <summary>
	/// Drops four random special coins, one at each SCE_Offsets position, all sparkling and tracked
	/// as special coins. The coins are not saved here.
	/// </summary>
	public virtual void Special_Coins_Effect()
	{
		int num_coins_for_SCE = 4;
		for (int i = 0; i < num_coins_for_SCE; i++)
		{
			// The integer Range excludes its maximum, so this rolls 1 to 8, and the loop rerolls
			// 5. Gift, white and giant coins therefore never appear here.
			int random_index = Random.Range(1, COIN_PREFAB_INDEX_GIANT);
			while (random_index == COIN_PREFAB_INDEX_GC)
			{
				random_index = Random.Range(1, COIN_PREFAB_INDEX_GIANT);
			}
			// Starts at the giant-coin spawn point with the coin-spawn rotation. Only x and z are
			// then replaced, so the height comes from TRANS_GIANT_COIN_SPAWN.
			GameObject special_coin = (GameObject)UnityEngine.Object.Instantiate(SPECIAL_COIN_PREFABS[random_index], TRANS_GIANT_COIN_SPAWN.position, TRANS_COIN_SPAWN.rotation);
			Coin coin_script = default(Coin);
			Vector3 position = special_coin.transform.position;
			position.x = SCE_Offsets[i].x;
			special_coin.transform.position = position;
			position = special_coin.transform.position;
			position.z = SCE_Offsets[i].y;
			special_coin.transform.position = position;
			// Unlike the startup coins, these are scaled by 1.25 on all three axes.
			float scale_x = special_coin.transform.localScale.x * SPECIAL_COIN_FINAL_SCALE;
			Vector3 scale = special_coin.transform.localScale;
			scale.x = scale_x;
			special_coin.transform.localScale = scale;
			float scale_y = special_coin.transform.localScale.y * SPECIAL_COIN_FINAL_SCALE;
			scale = special_coin.transform.localScale;
			scale.y = scale_y;
			special_coin.transform.localScale = scale;
			float scale_z = special_coin.transform.localScale.z * SPECIAL_COIN_FINAL_SCALE;
			scale = special_coin.transform.localScale;
			scale.z = scale_z;
			special_coin.transform.localScale = scale;
			// On device generations 1 and 2, each axis s becomes (s + 0.25) * 0.9. For example,
			// 1.25 becomes 1.35.
			if (GameState.device_generation == 1 || GameState.device_generation == 2)
			{
				special_coin.transform.localScale = (special_coin.transform.localScale + new Vector3(0.25f, 0.25f, 0.25f)) * 0.9f;
			}
			Add_New_Special_Coin(special_coin);
			coin_script = (Coin)special_coin.GetComponent(typeof(Coin));
			coin_script.Set_Coin_Type(random_index);
			StartCoroutine_Auto(coin_script.Sparkle());
			// Left at 0 here, while the starting layout and a reloaded giant coin set touched_down
			// to 1.
			coin_script.touched_down = 0;
		}
	}

	/// <summary>
	/// Plays the falling cue, then one second later drops the giant coin with a forward push.
	/// </summary>
	public virtual IEnumerator Spawn_Giant_Coin()
	{
		GameState.sound_script.play_character_sfx("giant_coin_falling");
		yield return new WaitForSeconds(1f);
		GameObject giant_coin = (GameObject)UnityEngine.Object.Instantiate(SPECIAL_COIN_PREFABS[COIN_PREFAB_INDEX_GIANT], TRANS_GIANT_COIN_SPAWN.position, TRANS_GIANT_COIN_SPAWN.rotation);
		float forward_speed = 0.67f;
		Vector3 velocity = giant_coin.rigidbody.velocity;
		// Only the z velocity is replaced; x and y keep the values the new rigidbody starts with.
		velocity.z = forward_speed;
		giant_coin.rigidbody.velocity = velocity;
		// For these two aspect-ratio codes the coin is raised by m_giant_coin_screen_offset.
		if (AspectRatios.GetAspectRatio() == 916 || AspectRatios.GetAspectRatio() == 6001004)
		{
			float offset = giant_coin.transform.position.y + m_giant_coin_screen_offset;
			Vector3 position = giant_coin.transform.position;
			position.y = offset;
			giant_coin.transform.position = position;
		}
		// Tracked as a special coin, so it is saved with the others. Load_Special_Coins_In_Game
		// restores the giant type without the extra scaling.
		Add_New_Special_Coin(giant_coin);
	}

	/// <summary>
	/// Runs in three phases. First it schedules a delayed kick for every tracked coin and trinket,
	/// then it shakes the camera, then it drops extra coins one by one.
	/// </summary>
	public virtual IEnumerator Earthquake()
	{
		IEnumerator iterator = UnityRuntimeServices.GetEnumerator(m_gold_coins_in_game);
		while (iterator.MoveNext())
		{
			object o = iterator.Current;
			if (!(o is GameObject))
			{
				o = RuntimeServices.Coerce(o, typeof(GameObject));
			}
			GameObject coin = (GameObject)o;
			StartCoroutine_Auto(Apply_Earthquake_Velocity(coin));
			// The coerced GameObject is written back into the list through the iterator.
			UnityRuntimeServices.Update(iterator, coin);
		}
		IEnumerator iterator2 = UnityRuntimeServices.GetEnumerator(m_gold_coins_using_box_in_game);
		while (iterator2.MoveNext())
		{
			object o2 = iterator2.Current;
			if (!(o2 is GameObject))
			{
				o2 = RuntimeServices.Coerce(o2, typeof(GameObject));
			}
			GameObject coin = (GameObject)o2;
			StartCoroutine_Auto(Apply_Earthquake_Velocity(coin));
			UnityRuntimeServices.Update(iterator2, coin);
		}
		IEnumerator iterator3 = UnityRuntimeServices.GetEnumerator(m_special_coins_in_game);
		while (iterator3.MoveNext())
		{
			object o3 = iterator3.Current;
			if (!(o3 is GameObject))
			{
				o3 = RuntimeServices.Coerce(o3, typeof(GameObject));
			}
			GameObject coin = (GameObject)o3;
			StartCoroutine_Auto(Apply_Earthquake_Velocity(coin));
			UnityRuntimeServices.Update(iterator3, coin);
		}
		// Trinkets in the play area get the same delayed kick as coins.
		IEnumerator iterator4 = UnityRuntimeServices.GetEnumerator(GameState.collections_manager_script.a_obj_trinkets_in_play_area);
		while (iterator4.MoveNext())
		{
			object o4 = iterator4.Current;
			if (!(o4 is GameObject))
			{
				o4 = RuntimeServices.Coerce(o4, typeof(GameObject));
			}
			GameObject prize = (GameObject)o4;
			StartCoroutine_Auto(Apply_Earthquake_Velocity(prize));
			UnityRuntimeServices.Update(iterator4, prize);
		}
		Handheld.Vibrate();
		// Four rotations 0.01 seconds apart, whose sum is (-1, -1, 0). The final assignment
		// restores the angles captured in Awake instead of relying on the steps cancelling out.
		TRANS_CAMERA.Rotate(1f, 1f, 0f);
		yield return new WaitForSeconds(0.01f);
		TRANS_CAMERA.Rotate(-2f, 0f, 0f);
		yield return new WaitForSeconds(0.01f);
		TRANS_CAMERA.Rotate(2f, -2f, 0f);
		yield return new WaitForSeconds(0.01f);
		TRANS_CAMERA.Rotate(-2f, 0f, 0f);
		yield return new WaitForSeconds(0.01f);
		TRANS_CAMERA.eulerAngles = STARTING_CAMERA_ANGLES;
		// The ABVariables value is clamped to 0 to 6 before the collection bonus is added. For
		// example, 4 plus a bonus of 2 drops 6 coins.
		int default_extra_coins = Mathf.Clamp(ABVariables.extra_coins_after_giant, 0, 6);
		int extra_coins_to_drop = default_extra_coins + CollectionBonus.Get_Current_Giant_Coin_Bonus_Coins_Value();
		Vector3 offset_location = default(Vector3);
		// Christmas uses the spawn x unchanged; other game types start at 0.68 of it.
		offset_location.x = ((!(GameState.game_type == "Christmas")) ? (TRANS_COIN_SPAWN.position.x * 0.68f) : TRANS_COIN_SPAWN.position.x);
		offset_location.y = TRANS_COIN_SPAWN.position.y + 2.4f;
		// The first drop row is 1 unit in front of the game's maximum drop z.
		offset_location.z = GameState.game_script.get_max_coin_drop_z() - 1f;
		for (int i = 0; i < extra_coins_to_drop; i++)
		{
			yield return new WaitForSeconds(0.1f);
			Debug.Log("offset_location.x  = " + offset_location.x);
			GameObject new_coin = Spawn_Coin(offset_location, TRANS_COIN_SPAWN.rotation);
			Coin coin_script = (Coin)new_coin.GetComponent(typeof(Coin));
			StartCoroutine_Auto(coin_script.Arrive_From_Shower(true));
			// Each drop mirrors x. After every second coin the row moves 0.3 further in z, capped
			// at the maximum drop z, and x shrinks by 0.66. With a starting x of 0.68, coins land
			// at 0.68, -0.68, 0.4488, -0.4488, then about 0.296.
			offset_location.x = offset_location.x * -1f;
			if (i % 2 == 1)
			{
				offset_location.z = offset_location.z + 0.3f;
				if (!(offset_location.z <= GameState.game_script.get_max_coin_drop_z()))
				{
					offset_location.z = GameState.game_script.get_max_coin_drop_z();
				}
				offset_location.x = offset_location.x * 0.66f;
			}
		}
	}

	public virtual IEnumerator Coin_Shower()
	{
		Transform spawn_trans = TRANS_COIN_SPAWN;
		Vector3 offset_location = default(Vector3);
		// Origin of the shower grid, offset from the coin-spawn point.
		offset_location.x = spawn_trans.position.x + 0.31f;
		offset_location.y = spawn_trans.position.y + 1.4f;
		offset_location.z = spawn_trans.position.z + 2.3f;
		int coins_rows = COIN_ROWS_PER_SHOWER;
		GameObject new_coin = default(GameObject);
		Coin coin_script = default(Coin);
		Transform coin_trans = default(Transform);
		for (int i = 0; i < COINS_PER_SHOWER_ROW; i++)
		{
			for (int j = 0; j < coins_rows; j++)
			{
				// Skipping the centre slot leaves eight coins.
				if (i == 1 && j == 1)
				{
					continue;
				}
				new_coin = Spawn_Coin(offset_location, spawn_trans.rotation);
				coin_script = (Coin)new_coin.GetComponent(typeof(Coin));
				StartCoroutine_Auto(coin_script.Arrive_From_Shower(false));
				// Adds a small extra forward velocity to the initial shower velocity.
				float new_vel_z = new_coin.rigidbody.velocity.z + 0.08f;
				Vector3 velocity = new_coin.rigidbody.velocity;
				velocity.z = new_vel_z;
				new_coin.rigidbody.velocity = velocity;
				coin_trans = new_coin.transform;
				// Columns are spaced 0.46 apart. The middle row is pulled 0.25 inward at both ends
				// and set 0.25 further in z. For example, the middle row's outer coins sit at
				// origin + 0.25 and origin + 0.67.
				float new_x = coin_trans.position.x + (float)j * 0.46f;
				Vector3 position = coin_trans.position;
				position.x = new_x;
				coin_trans.position = position;
				if (i == 1)
				{
					if (j == 0)
					{
						float shifted_x = coin_trans.position.x + 0.25f;
						position = coin_trans.position;
						position.x = shifted_x;
						coin_trans.position = position;
					}
					else if (j == 2)
					{
						float shifted_x2 = coin_trans.position.x - 0.25f;
						position = coin_trans.position;
						position.x = shifted_x2;
						coin_trans.position = position;
					}
				}
				float new_z = coin_trans.position.z + (float)i * 0.25f;
				position = coin_trans.position;
				position.z = new_z;
				coin_trans.position = position;
				// One coin every 0.1 seconds, so the eight grid coins take about 0.8 seconds.
				yield return new WaitForSeconds(0.1f);
			}
		}
		// Bonus coins fall every 0.2 seconds at random spots within the grid's footprint: up to
		// 0.92 to the right of the origin and up to 0.5 further in z.
		int extra_coins_from_bonus = CollectionBonus.Get_Current_Coin_Shower_Bonus_Amount();
		for (int k = 0; k < extra_coins_from_bonus; k++)
		{
			yield return new WaitForSeconds(0.2f);
			new_coin = Spawn_Coin(offset_location, spawn_trans.rotation);
			coin_script = (Coin)new_coin.GetComponent(typeof(Coin));
			StartCoroutine_Auto(coin_script.Arrive_From_Shower(true));
			coin_trans = new_coin.transform;
			float bonus_x = coin_trans.position.x + Random.Range(0f, 0.92f);
			Vector3 position = coin_trans.position;
			position.x = bonus_x;
			coin_trans.position = position;
			float bonus_z = coin_trans.position.z + Random.Range(0f, 0.5f);
			position = coin_trans.position;
			position.z = bonus_z;
			coin_trans.position = position;
		}
	}

	public virtual GameObject Spawn_Coin(Vector3 location, Quaternion rotation_to_use)
	{
		GameObject chosen_coin_prefab = null;
		// Range(-1, gen) returns -1 to gen - 1, and -1 selects the box prefab. A box coin is
		// therefore one draw in gen + 1; for example, generation 2 gives one in three, and
		// generation 0 always gives a box coin.
		int randomCoinNumber = Random.Range(-1, GameState.device_generation);
		if (randomCoinNumber == -1)
		{
			chosen_coin_prefab = PREFAB_GOLD_COIN_W_BOX;
		}
		else
		{
			chosen_coin_prefab = PREFAB_GOLD_COIN;
		}
		GameObject spawned_coin = (GameObject)UnityEngine.Object.Instantiate(chosen_coin_prefab, location, rotation_to_use);
		if (GameState.device_generation == 1 || GameState.device_generation == 2)
		{
			// On device generations 1 and 2 the size comes from the plain gold prefab, whichever
			// prefab was used. For example, a prefab scale of 0.3 becomes (0.55) * 0.95 = 0.5225.
			spawned_coin.transform.localScale = (PREFAB_GOLD_COIN.transform.localScale + new Vector3(0.25f, 0.25f, 0.25f)) * 0.95f;
		}
		// The same roll decides which list the coin joins.
		Add_New_Gold_Coin(spawned_coin, randomCoinNumber == -1);
		return spawned_coin;
	}

	public virtual IEnumerator Apply_Earthquake_Velocity(GameObject coin)
	{
		if (!coin)
		{
			yield break;
		}
		// Delay example: a coin at z = -1.7 waits (0.3 + 1.7) * 0.15 = 0.3 seconds before its
		// kick.
		float distance_from_coin_drop_area = MAX_Z_FOR_QUAKE - coin.transform.position.z;
		if (coin.transform.position.z - MIN_Z_FOR_QUAKE <= 0f)
		{
			yield break;
		}
		yield return new WaitForSeconds(distance_from_coin_drop_area * 0.15f);
		// Rechecked after the wait, because the coin may have been destroyed or may have moved
		// behind MIN_Z_FOR_QUAKE in the meantime.
		if ((bool)coin && (!(coin.transform.position.z - MIN_Z_FOR_QUAKE <= 0f)))
		{
			coin.rigidbody.velocity = coin.rigidbody.velocity + EARTH_QUAKE_VELOCITY;
		}
	}

	public virtual void Add_New_Gold_Coin(GameObject coin, bool using_box_collider)
	{
		if (using_box_collider)
		{
			m_gold_coins_using_box_in_game.Push(coin);
		}
		else
		{
			m_gold_coins_in_game.Push(coin);
		}
	}

	public virtual void Add_New_Special_Coin(GameObject coin)
	{
		m_special_coins_in_game.Push(coin);
	}

	/// <summary>
	/// Moves every gold coin to a new friction tier when the coin count crosses into one. Nothing
	/// changes while the count stays in the current tier.
	/// </summary>
	public virtual void Setup_Gold_Coin_Friction()
	{
		// Device generations 1 and 2 pad the count by 10 and 5, so they reach the lower-friction
		// tiers with fewer coins.
		int extra_coins = 0;
		if (GameState.device_generation == 2)
		{
			extra_coins = 5;
		}
		if (GameState.device_generation == 1)
		{
			extra_coins = 10;
		}
		int total_coins = GameState.spawner_script.Get_Total_Coins() + extra_coins;
		// Finds the first tier whose threshold is above the count. For example, a count of 70
		// selects tier 2 (threshold 75), giving friction 0.1. If that is already the current tier
		// nothing happens, and at 100 or more coins no tier matches and nothing is applied.
		for (int i = 0; i < Extensions.get_length(m_friction_levels); i++)
		{
			if (total_coins >= m_friction_levels[i])
			{
				continue;
			}
			if (i == m_friction_level)
			{
				break;
			}
			if (i != m_friction_level)
			{
				Coin coin_script = null;
				IEnumerator iterator = UnityRuntimeServices.GetEnumerator(m_gold_coins_using_box_in_game);
				while (iterator.MoveNext())
				{
					object o = iterator.Current;
					if (!(o is GameObject))
					{
						o = RuntimeServices.Coerce(o, typeof(GameObject));
					}
					GameObject coin = (GameObject)o;
					// Destroyed entries are skipped, so they never get a friction change.
					if ((bool)coin)
					{
						coin_script = (Coin)coin.GetComponent(typeof(Coin));
						UnityRuntimeServices.Update(iterator, coin);
						coin_script.Set_Coin_Dynamic_Friction(m_friction_values[i]);
					}
				}
				IEnumerator iterator2 = UnityRuntimeServices.GetEnumerator(m_gold_coins_in_game);
				while (iterator2.MoveNext())
				{
					object o2 = iterator2.Current;
					if (!(o2 is GameObject))
					{
						o2 = RuntimeServices.Coerce(o2, typeof(GameObject));
					}
					GameObject coin2 = (GameObject)o2;
					if ((bool)coin2)
					{
						coin_script = (Coin)coin2.GetComponent(typeof(Coin));
						UnityRuntimeServices.Update(iterator2, coin2);
						coin_script.Set_Coin_Dynamic_Friction(m_friction_values[i]);
					}
				}
				// Remembering the tier stops the next call from re-applying it to every coin.
				m_friction_level = i;
				break;
			}
		}
	}

	public virtual void Spawn_Random_Trinket()
	{
		StartCoroutine_Auto(GameState.collections_manager_script.Spawn_Random_Trinket(false));
	}

	/// <summary>
	/// Replaces the given coin with a special coin of coin_type at the same pose, then grows it in
	/// three steps of 1.08. Unlike Convert_Random_Coin_To_Special, it neither rescales for device
	/// generation nor saves.
	/// </summary>
	public virtual IEnumerator Convert_Coin_To_Special(GameObject coin_to_convert, int coin_type, bool play_SFX)
	{
		GameObject new_special_coin = null;
		new_special_coin = (GameObject)UnityEngine.Object.Instantiate(SPECIAL_COIN_PREFABS[coin_type], coin_to_convert.transform.position, coin_to_convert.transform.rotation);
		Remove_Coin(coin_to_convert);
		Add_New_Special_Coin(new_special_coin);
		Coin coin_script = (Coin)new_special_coin.GetComponent(typeof(Coin));
		coin_script.Set_Coin_Type(coin_type);
		StartCoroutine_Auto(coin_script.Sparkle());
		if (play_SFX)
		{
			GameState.sound_script.play_character_sfx("create_special_coin");
		}
		float scale_multiplier = 1.08f;
		for (int i = 0; i < 3; i++)
		{
			// The coin can be destroyed between frames; once it is, the remaining growth steps are
			// skipped.
			if (!new_special_coin)
			{
				continue;
			}
			float scale_x = new_special_coin.transform.localScale.x * scale_multiplier;
			Vector3 scale = new_special_coin.transform.localScale;
			scale.x = scale_x;
			new_special_coin.transform.localScale = scale;
			float scale_y = new_special_coin.transform.localScale.y * scale_multiplier;
			scale = new_special_coin.transform.localScale;
			scale.y = scale_y;
			new_special_coin.transform.localScale = scale;
			yield return new WaitForSeconds(0.01f);
		}
	}

	public virtual void Convert_Random_Coin_To_Special()
	{
		// In random mode the coin_type argument is ignored, so 0 is only a placeholder.
		StartCoroutine_Auto(Convert_Random_Coin_To_Special(true, 0));
	}

	public virtual void convert_random_coin_to_specific_special(int coin_type)
	{
		// Accepts types 0 to 11; anything else is ignored without starting the coroutine.
		if (coin_type >= COIN_PREFAB_INDEX_GOLD && coin_type <= COIN_PREFAB_INDEX_WHITE)
		{
			StartCoroutine_Auto(Convert_Random_Coin_To_Special(false, coin_type));
		}
	}

	public virtual IEnumerator Convert_Random_Coin_To_Special(bool random, int coin_type)
	{
		int random_coin_type = 0;
		if (random)
		{
			int GC_coin_type = COIN_PREFAB_INDEX_GC;
			int _15XP_coin_type = COIN_PREFAB_INDEX_15XP;
			int _30XP_coin_type = COIN_PREFAB_INDEX_30XP;
			int _50XP_coin_type = COIN_PREFAB_INDEX_50XP;
			int giant_coin_type = COIN_PREFAB_INDEX_GIANT;
			int giftbox_coin_type = COIN_PREFAB_INDEX_GIFT;
			// Setting an excluded type's variable to 0 lifts the exclusion, because the draw below
			// never yields 0. Gift and 15XP coins unlock at min_level_15_xp_coin, while GC is
			// rejected separately no matter the level.
			if (Progression.current_level >= Progression.min_level_15_xp_coin)
			{
				GC_coin_type = 0;
				giftbox_coin_type = 0;
				_15XP_coin_type = 0;
			}
			if (Progression.current_level >= Progression.min_level_30_xp_coin)
			{
				_30XP_coin_type = 0;
			}
			if (Progression.current_level >= Progression.min_level_50_xp_coin)
			{
				_50XP_coin_type = 0;
			}
			int temp_random_coin_type = 0;
			while (temp_random_coin_type == 0)
			{
				// Draws from 1 to length - 1 and repeats until an allowed type comes up. Index 1
				// is never excluded, so the loop ends whenever there are at least two prefabs.
				temp_random_coin_type = Random.Range(1, Extensions.get_length(SPECIAL_COIN_PREFABS));
				if (temp_random_coin_type == COIN_PREFAB_INDEX_GC)
				{
					temp_random_coin_type = 0;
				}
				if (temp_random_coin_type == giant_coin_type)
				{
					temp_random_coin_type = 0;
				}
				else if (temp_random_coin_type == GC_coin_type)
				{
					temp_random_coin_type = 0;
				}
				else if (temp_random_coin_type == giftbox_coin_type)
				{
					temp_random_coin_type = 0;
				}
				else if (temp_random_coin_type == _15XP_coin_type)
				{
					temp_random_coin_type = 0;
				}
				else if (temp_random_coin_type == _30XP_coin_type)
				{
					temp_random_coin_type = 0;
				}
				else if (temp_random_coin_type == _50XP_coin_type)
				{
					temp_random_coin_type = 0;
				}
			}
			random_coin_type = temp_random_coin_type;
		}
		else
		{
			random_coin_type = coin_type;
		}
		GameObject coin_to_convert = null;
		// The plain gold list is preferred; box coins are used only when that list is empty.
		if (m_gold_coins_in_game.length > 0)
		{
			int random_coin_index = Random.Range(0, m_gold_coins_in_game.length);
			object o = m_gold_coins_in_game[random_coin_index];
			if (!(o is GameObject))
			{
				o = RuntimeServices.Coerce(o, typeof(GameObject));
			}
			coin_to_convert = (GameObject)o;
			if (!coin_to_convert)
			{
				yield break;
			}
			// A coin with |x| above 0.75 is treated as near the side edge, and another candidate
			// is searched for.
			if (!(Mathf.Abs(coin_to_convert.transform.position.x) <= 0.75f))
			{
				object o2 = Find_Coin_Not_On_Edge(random_coin_index, true);
				if (!(o2 is GameObject))
				{
					o2 = RuntimeServices.Coerce(o2, typeof(GameObject));
				}
				coin_to_convert = (GameObject)o2;
				if (!coin_to_convert)
				{
					yield break;
				}
			}
		}
		else if (m_gold_coins_using_box_in_game.length > 0)
		{
			int random_coin_index2 = Random.Range(0, m_gold_coins_using_box_in_game.length);
			object o3 = m_gold_coins_using_box_in_game[random_coin_index2];
			if (!(o3 is GameObject))
			{
				o3 = RuntimeServices.Coerce(o3, typeof(GameObject));
			}
			coin_to_convert = (GameObject)o3;
			if (!coin_to_convert)
			{
				yield break;
			}
			if (!(Mathf.Abs(coin_to_convert.transform.position.x) <= 0.75f))
			{
				object o4 = Find_Coin_Not_On_Edge(random_coin_index2, false);
				if (!(o4 is GameObject))
				{
					o4 = RuntimeServices.Coerce(o4, typeof(GameObject));
				}
				coin_to_convert = (GameObject)o4;
				if (!coin_to_convert)
				{
					yield break;
				}
			}
		}
		// Ends here when both gold lists are empty.
		if (!coin_to_convert)
		{
			yield break;
		}
		GameObject new_special_coin = null;
		new_special_coin = (GameObject)UnityEngine.Object.Instantiate(SPECIAL_COIN_PREFABS[random_coin_type], coin_to_convert.transform.position, coin_to_convert.transform.rotation);
		// The device-generation enlargement is applied before the three growth steps, so it is
		// multiplied by them.
		if (GameState.device_generation == 1 || GameState.device_generation == 2)
		{
			new_special_coin.transform.localScale = (new_special_coin.transform.localScale + new Vector3(0.25f, 0.25f, 0.25f)) * 0.9f;
		}
		Remove_Coin(coin_to_convert);
		Add_New_Special_Coin(new_special_coin);
		Coin coin_script = (Coin)new_special_coin.GetComponent(typeof(Coin));
		coin_script.Set_Coin_Type(random_coin_type);
		StartCoroutine_Auto(coin_script.Sparkle());
		GameState.sound_script.play_character_sfx("create_special_coin");
		for (int i = 0; i < 3; i++)
		{
			if (!new_special_coin)
			{
				continue;
			}
			float scale_x = new_special_coin.transform.localScale.x * INCREMENTAL_SPECIAL_SCALE;
			Vector3 scale = new_special_coin.transform.localScale;
			scale.x = scale_x;
			new_special_coin.transform.localScale = scale;
			float scale_y = new_special_coin.transform.localScale.y * INCREMENTAL_SPECIAL_SCALE;
			scale = new_special_coin.transform.localScale;
			scale.y = scale_y;
			new_special_coin.transform.localScale = scale;
			yield return new WaitForSeconds(0.01f);
		}
		// Saves after the growth steps, so the new coin's type is stored together with the others.
		Save_Special_Coins_In_Game();
	}

	/// <summary>
	/// Walks forward from original_index with wrap-around, at most 20 steps, stopping when it
	/// returns to the start. It returns the first coin with |x| at most 0.75, or null. With
	/// pentagon_list true the plain list is searched first, then the box list from the same index;
	/// otherwise only the box list is searched. For example, a plain list of 5 starting at 3 checks
	/// 4, 0, 1, 2.
	/// </summary>
	public virtual object Find_Coin_Not_On_Edge(int original_index, bool pentagon_list)
	{
		int j = original_index;
		int safety = 0;
		GameObject returned_coin;
		if (pentagon_list)
		{
			while (safety < 20)
			{
				safety++;
				j++;
				if (j >= m_gold_coins_in_game.length)
				{
					j = 0;
				}
				if (j == original_index)
				{
					break;
				}
				object o = m_gold_coins_in_game[j];
				if (!(o is GameObject))
				{
					o = RuntimeServices.Coerce(o, typeof(GameObject));
				}
				returned_coin = (GameObject)o;
				if (Mathf.Abs(returned_coin.transform.position.x) <= 0.75f)
				{
					return m_gold_coins_in_game[j];
				}
			}
		}
		safety = 0;
		// The box list is searched only when it has entries.
		if (m_gold_coins_using_box_in_game.length > 0)
		{
			j = original_index;
			while (safety < 20)
			{
				safety++;
				j++;
				if (j >= m_gold_coins_using_box_in_game.length)
				{
					j = 0;
				}
				if (j == original_index)
				{
					break;
				}
				object o2 = m_gold_coins_using_box_in_game[j];
				if (!(o2 is GameObject))
				{
					o2 = RuntimeServices.Coerce(o2, typeof(GameObject));
				}
				returned_coin = (GameObject)o2;
				if (Mathf.Abs(returned_coin.transform.position.x) <= 0.75f)
				{
					return m_gold_coins_using_box_in_game[j];
				}
			}
		}
		GameObject trying_to_catch_exceptions = null;
		return trying_to_catch_exceptions;
	}

	/// <summary>
	/// Picks uniformly from the plain gold list; box-collider coins are never returned.
	/// </summary>
	public virtual GameObject Get_Random_Gold_Coin()
	{
		int weighted_random = Random.Range(0, m_gold_coins_in_game.length);
		object o = m_gold_coins_in_game[weighted_random];
		if (!(o is GameObject))
		{
			o = RuntimeServices.Coerce(o, typeof(GameObject));
		}
		return (GameObject)o;
	}

	/// <summary>
	/// Builds the starting bed: a grid of coin_columns coins per row, then a front row shifted by
	/// half a coin. Each coin gets a random spin about z.
	/// </summary>
	public virtual void Spawn_Coins()
	{
		Transform spawn_trans = TRANS_COIN_SPAWN;
		int coin_columns = 6;
		// curve_start is the total number of coins and curve_end the grid size. The defaults give
		// a 6 by 6 grid plus 5 front-row coins.
		int curve_start = 41;
		int curve_end = 36;
		int end_column_normal_size = 41;
		int mid_column_normal_size = 41;
		float coin_scale = 0.33f;
		Vector3 coin_scale_vector = default(Vector3);
		float normal_scale = 0.96f;
		float center_side_offset = -0.02f;
		// Easter and Valentines use slightly smaller spacing and scale, with their own centring
		// offset.
		if (GameState.game_type == "Easter")
		{
			normal_scale = 0.92f;
			coin_scale = 0.32f;
			center_side_offset = 0.005f;
		}
		else if (GameState.game_type == "Valentines")
		{
			normal_scale = 0.93f;
			coin_scale = 0.32f;
			center_side_offset = -0.03f;
		}
		Vector3 low_end_extra_scale_vec = new Vector3(0f, 0f, 0f);
		Vector3 def_coin_size = PREFAB_GOLD_COIN.transform.localScale;
		Vector3 coin_w_box_size = PREFAB_GOLD_COIN_W_BOX.transform.localScale;
		// Device generations 1 and 2 use 5 columns and 29 coins (a 5 by 5 grid plus 4 in the front
		// row), with wider spacing and extra scale.
		if (GameState.device_generation == 1 || GameState.device_generation == 2)
		{
			coin_columns = 5;
			curve_start = 29;
			curve_end = 25;
			end_column_normal_size = 29;
			mid_column_normal_size = 29;
			coin_scale = 0.38f;
			low_end_extra_scale_vec = new Vector3(0.23f, 0.23f, 0.25f);
		}
		for (int i = 0; i < curve_start; i++)
		{
			GameObject coin_to_spawn = null;
			int device_generation = GameState.device_generation;
			// Grid coins use the box prefab when the roll is below 3. The roll never exceeds gen -
			// 1, so at generation 3 or lower every grid coin is a box coin, and front-row coins
			// are always plain.
			int weighted_rnd = Random.Range(-1, device_generation);
			bool feeding_box_collider = false;
			if (i < curve_end && weighted_rnd < 3)
			{
				coin_scale_vector = coin_w_box_size + low_end_extra_scale_vec;
				coin_to_spawn = PREFAB_GOLD_COIN_W_BOX;
				feeding_box_collider = true;
			}
			else
			{
				coin_scale_vector = def_coin_size + low_end_extra_scale_vec;
				coin_to_spawn = PREFAB_GOLD_COIN;
			}
			GameObject new_coin = (GameObject)UnityEngine.Object.Instantiate(coin_to_spawn, spawn_trans.position, spawn_trans.rotation);
			Add_New_Gold_Coin(new_coin, feeding_box_collider);
			Transform coin_trans = new_coin.transform;
			Vector3 position;
			Vector3 angles;
			if (i < curve_end)
			{
				// Grid position uses column i % coin_columns and row i / coin_columns, both spaced
				// by coin_scale. For example, i = 13 with 6 columns is column 1, row 2, giving x +
				// 0.33 - 0.02 and z + 0.66.
				float new_x = coin_trans.position.x + ((float)(i % coin_columns) * coin_scale + center_side_offset);
				position = coin_trans.position;
				position.x = new_x;
				coin_trans.position = position;
				float new_z = coin_trans.position.z + (float)(i / coin_columns) * coin_scale;
				position = coin_trans.position;
				position.z = new_z;
				coin_trans.position = position;
				int zRot = Random.Range(0, 360);
				angles = coin_trans.eulerAngles;
				angles.z = zRot;
				coin_trans.eulerAngles = angles;
				// The scale factor is normal_scale capped at 1, for example 0.96.
				float scale = 1f;
				scale *= normal_scale;
				if (!(scale <= 1f))
				{
					scale = 1f;
				}
				coin_trans.localScale = coin_scale_vector * scale;
			}
			else if (i < end_column_normal_size)
			{
				int index = i - curve_end;
				// The front row is shifted half a coin in x, then x is scaled by 0.9 toward 0. Its
				// z is coin_columns * coin_scale minus a fifth of a coin, for example 6 * 0.33 -
				// 0.066 = 1.914.
				float new_x = coin_trans.position.x + ((float)(index % coin_columns) * coin_scale + 0.5f * coin_scale + center_side_offset);
				position = coin_trans.position;
				position.x = new_x;
				coin_trans.position = position;
				float narrowed_x = coin_trans.position.x * 0.9f;
				position = coin_trans.position;
				position.x = narrowed_x;
				coin_trans.position = position;
				float new_z = coin_trans.position.z + ((float)coin_columns * coin_scale - coin_scale * 0.2f);
				position = coin_trans.position;
				position.z = new_z;
				coin_trans.position = position;
				int zRot = Random.Range(0, 360);
				angles = coin_trans.eulerAngles;
				angles.z = zRot;
				coin_trans.eulerAngles = angles;
				// Front-row coins come out slightly larger than grid coins (normal_scale + 0.02).
				coin_trans.localScale = coin_scale_vector * (normal_scale + 0.02f);
				// Two front-row coins are pushed 0.6 of a coin further back. With the 29-coin
				// layout these indices are never reached.
				if (i == 37 || i == 39)
				{
					float pushed_z = coin_trans.position.z + coin_scale * 0.6f;
					position = coin_trans.position;
					position.z = pushed_z;
					coin_trans.position = position;
				}
			}
			else if (i < mid_column_normal_size)
			{
				int index = i - end_column_normal_size;
				float new_x = coin_trans.position.x + ((float)(index % (coin_columns - 1)) * coin_scale + coin_scale + center_side_offset);
				position = coin_trans.position;
				position.x = new_x;
				coin_trans.position = position;
				float new_z = coin_trans.position.z + ((float)(coin_columns + 1) * coin_scale - coin_scale * 0.2f);
				position = coin_trans.position;
				position.z = new_z;
				coin_trans.position = position;
				int zRot = Random.Range(0, 360);
				angles = coin_trans.eulerAngles;
				angles.z = zRot;
				coin_trans.eulerAngles = angles;
				coin_trans.localScale = coin_scale_vector * (normal_scale + 0.02f);
			}
			// Every starting coin gets touched_down set to 1 and its own Temporary_Drag_Increase
			// coroutine.
			Coin coin_script = (Coin)new_coin.GetComponent(typeof(Coin));
			coin_script.touched_down = 1;
			StartCoroutine_Auto(coin_script.Temporary_Drag_Increase());
		}
	}

	/// <summary>
	/// Pause and quit both save the special coins; session_ending is not used.
	/// </summary>
	public virtual void on_application_pause(bool session_ending)
	{
		Save_Special_Coins_In_Game();
	}

	public virtual void on_application_quit()
	{
		Save_Special_Coins_In_Game();
	}

	/// <summary>
	/// Writes each live special coin under a compact counter, skipping destroyed entries so the
	/// stored numbering has no gaps. The count is written last, and loading reads only that many
	/// entries, so leftover keys from a longer earlier save are ignored.
	/// </summary>
	public virtual void Save_Special_Coins_In_Game()
	{
		if (!m_loaded_special_coins)
		{
			return;
		}
		int special_coins_saved = 0;
		for (int i = 0; i < m_special_coins_in_game.length; i++)
		{
			object o = m_special_coins_in_game[i];
			if (!(o is GameObject))
			{
				o = RuntimeServices.Coerce(o, typeof(GameObject));
			}
			GameObject special_coin = (GameObject)o;
			if (!special_coin)
			{
				continue;
			}
			Coin coin_script = (Coin)special_coin.GetComponent(typeof(Coin));
			Transform special_coin_transform = special_coin.transform;
			PlayerPrefs.SetInt(GameState.game_type + "_s_sp_coin_type" + special_coins_saved, coin_script.m_coin_type);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_sp_coin_x" + special_coins_saved, special_coin_transform.position.x);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_sp_coin_y" + special_coins_saved, special_coin_transform.position.y);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_sp_coin_z" + special_coins_saved, special_coin_transform.position.z);
			special_coins_saved++;
		}
		PlayerPrefs.SetInt(GameState.game_type + "_sp_coins_saved", special_coins_saved);
	}

	public virtual void Load_Special_Coins_In_Game()
	{
		// Set first, so later saves in the session are allowed even when nothing was stored.
		m_loaded_special_coins = true;
		int special_coins_saved = sTools.Get_Pref(GameState.game_type + "_sp_coins_saved", 0);
		for (int i = 0; i < special_coins_saved; i++)
		{
			// A missing type defaults to 1.
			int coin_type = sTools.Get_Pref(GameState.game_type + "_s_sp_coin_type" + i, 1);
			GameObject special_coin = (GameObject)UnityEngine.Object.Instantiate(SPECIAL_COIN_PREFABS[coin_type], TRANS_COIN_SPAWN.position, TRANS_COIN_SPAWN.rotation);
			Add_New_Special_Coin(special_coin);
			Transform special_coin_transform = special_coin.transform;
			// The giant coin keeps its prefab scale; other types are enlarged the same way as the
			// startup coins.
			if (coin_type != COIN_PREFAB_INDEX_GIANT)
			{
				float scale_x = special_coin_transform.localScale.x * SPECIAL_COIN_FINAL_SCALE;
				Vector3 scale = special_coin_transform.localScale;
				scale.x = scale_x;
				special_coin_transform.localScale = scale;
				float scale_y = special_coin_transform.localScale.y * SPECIAL_COIN_FINAL_SCALE;
				scale = special_coin_transform.localScale;
				scale.y = scale_y;
				special_coin_transform.localScale = scale;
				if (GameState.device_generation == 1 || GameState.device_generation == 2)
				{
					special_coin_transform.localScale = (special_coin_transform.localScale + new Vector3(0.25f, 0.25f, 0.25f)) * 0.9f;
				}
			}
			float loaded_x = sTools.Get_Pref(GameState.game_type + "_s_sp_coin_x" + i, 0f);
			Vector3 position = special_coin_transform.position;
			position.x = loaded_x;
			special_coin_transform.position = position;
			// The coin is placed 0.1 above its saved height; when no height is stored it goes to
			// 0.27.
			float loaded_y = sTools.Get_Pref(GameState.game_type + "_s_sp_coin_y" + i, 0.17f) + 0.1f;
			position = special_coin_transform.position;
			position.y = loaded_y;
			special_coin_transform.position = position;
			float loaded_z = sTools.Get_Pref(GameState.game_type + "_s_sp_coin_z" + i, 0f);
			position = special_coin_transform.position;
			position.z = loaded_z;
			special_coin_transform.position = position;
			if (coin_type == COIN_PREFAB_INDEX_GIANT)
			{
				Coin coin_script = (Coin)special_coin.GetComponent(typeof(Coin));
				coin_script.touched_down = 1;
			}
			// The coin is already in the list at this point, so Remove_Coin can take it out again
			// if it lies outside the bounds.
			Destroy_If_Out_Of_Bounds(special_coin_transform);
		}
	}

	public virtual void GetCoinTypeIndex(GameObject go)
	{
	}

	/// <summary>
	/// A coin is removed if any axis falls outside the LOAD_* bounds. For example, x = 1.4 exceeds
	/// 1.3 and the coin is removed.
	/// </summary>
	public virtual void Destroy_If_Out_Of_Bounds(Transform coin_transform)
	{
		bool destroy_coin = false;
		if (coin_transform.position.x < LOAD_MIN_X || !(coin_transform.position.x <= LOAD_MAX_X))
		{
			destroy_coin = true;
		}
		if (coin_transform.position.y < LOAD_MIN_Y || !(coin_transform.position.y <= LOAD_MAX_Y))
		{
			destroy_coin = true;
		}
		if (coin_transform.position.z < LOAD_MIN_Z || !(coin_transform.position.z <= LOAD_MAX_Z))
		{
			destroy_coin = true;
		}
		if (destroy_coin)
		{
			Remove_Coin(coin_transform.gameObject);
		}
	}

	public virtual void Remove_Coin(GameObject coin)
	{
		// Scans all three lists backwards, so RemoveAt never skips the next entry, and removes
		// every occurrence, compared by reference.
		foreach (Array coins in new Array[] { m_gold_coins_in_game, m_gold_coins_using_box_in_game, m_special_coins_in_game })
			for (int i = coins.length - 1; i >= 0; i--)
				if (coins[i] == coin)
					coins.RemoveAt(i);
		// The object is destroyed only after every list entry has been removed.
		UnityEngine.Object.Destroy(coin);
	}

	public virtual void Main()
	{
	}
}
