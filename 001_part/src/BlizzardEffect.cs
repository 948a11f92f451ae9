/*
 * Runs a timed blizzard that pushes coins and trinkets toward negative z while the floor check
 * component is enabled. Awake registers this instance in GameState and disables it until
 * Start_Blizzard is called. The first call starts a coroutine that turns on the particle emitters
 * and waits 2 seconds. It then starts the timed wind phase and spawns tagged extra coins. A call
 * during the wind phase only restarts the timer. While the wind phase lasts, FixedUpdate pushes
 * every gold, boxed gold and special coin and every trinket. When the duration passes,
 * End_Blizzard stops the emitters, untags the spawned coins, and disables itself and the floor.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BlizzardEffect : MonoBehaviour
{
	/// <summary>
	/// Objects whose z is below this value have their z velocity zeroed instead of being pushed.
	/// </summary>
	private float Z_VALUE_OBJECTS_SHOULD_STOP;

	/// <summary>
	/// The most negative z velocity allowed for ordinary pushed objects. It is recomputed from the
	/// bonus level on every Start_Blizzard.
	/// </summary>
	private float MAX_Z_VELOCITY;

	private float BASE_Z_VELOCITY;

	private float MIN_TRINKET_Z_VELOCITY;

	private float MIN_Y_FOR_MOVING_COINS;

	/// <summary>
	/// Applied as a z force with AddForce on each physics step of the wind phase.
	/// </summary>
	private float m_blizzard_force_per_update;

	private float m_blizzard_start_time;

	private float BLIZZARD_DURATION;

	public ParticleEmitter FX_BLIZZARD_BASE;

	public ParticleEmitter FX_BLIZZARD_WIND;

	public CoinBlizzardCheck m_floor;

	private bool m_blizzard_build_up_phase;

	/// <summary>
	/// Build-up and wind are never both true. When both are false, no blizzard is in progress.
	/// </summary>
	private bool m_blizzard_wind_phase;

	/// <summary>
	/// Coins spawned by the current blizzard, kept so End_Blizzard can clear their tag. Entries may
	/// already be destroyed by then, which is why it checks each one.
	/// </summary>
	private GameObject[] m_coins;

	public BlizzardEffect()
	{
		this.BASE_Z_VELOCITY = -0.1f;
		this.MIN_TRINKET_Z_VELOCITY = -0.05f;
		this.MIN_Y_FOR_MOVING_COINS = 0.11f;
		this.Z_VALUE_OBJECTS_SHOULD_STOP = -2.7f;
		this.m_blizzard_force_per_update = -22;
		this.BLIZZARD_DURATION = 5;
		this.m_coins = new GameObject[0];
	}

	public virtual void Awake()
	{
		GameState.blizzard_effect_script = this;
		this.enabled = false;
	}

	public virtual void Start_Blizzard()
	{
		// Each bonus level lowers the cap by 0.017. For example, bonus 2 gives -0.1 - 0.034 =
		// -0.134.
		this.MAX_Z_VELOCITY = this.BASE_Z_VELOCITY - 0.017f * (float)CollectionBonus.Get_Current_Blizzard_Bonus_Value();
		this.m_floor.enabled = true;
		this.enabled = true;
		// A call during the wind phase only restarts the 5 second timer. A call during build-up
		// only updates the cap and the enabled flags set above.
		if (this.m_blizzard_wind_phase)
		{
			this.m_blizzard_start_time = Time.time;
			GameState.sound_script.play_character_sfx("blizzard");
			return;
		}
		if (this.m_blizzard_build_up_phase)
		{
			return;
		}
		base.StartCoroutine_Auto(this.Blizzard_Build_Up());
	}

	private void End_Blizzard()
	{
		this.FX_BLIZZARD_BASE.emit = false;
		this.FX_BLIZZARD_WIND.emit = false;
		this.m_blizzard_wind_phase = false;
		this.m_blizzard_build_up_phase = false;
		int i = 0;
		GameObject[] coins = this.m_coins;
		for (int length = coins.Length; i < length; i++)
		{
			if (coins[i])
			{
				coins[i].tag = "Untagged";
			}
		}
		this.m_floor.enabled = false;
		this.enabled = false;
	}

	public virtual IEnumerator Blizzard_Build_Up()
	{
		// The base emitter starts only when device_generation is above 3. The wind emitter always
		// starts.
		if (GameState.device_generation > 3)
		{
			this.FX_BLIZZARD_BASE.emit = true;
		}
		this.FX_BLIZZARD_WIND.emit = true;
		this.m_blizzard_build_up_phase = true;
		yield return new WaitForSeconds(2f);
		this.m_blizzard_start_time = Time.time;
		GameState.sound_script.play_character_sfx("blizzard");
		this.m_blizzard_wind_phase = true;
		this.m_blizzard_build_up_phase = false;
		// For example, bonus 2 spawns 4 coins, one every 0.5 seconds, so spawning takes 2 seconds.
		int number_of_coins_to_spawn = 2 + CollectionBonus.Get_Current_Blizzard_Bonus_Value();
		this.m_coins = new GameObject[number_of_coins_to_spawn];
		int i = 0;
		while (i < number_of_coins_to_spawn)
		{
			yield return new WaitForSeconds(0.5f);
			this.m_coins[i] = this.Spawn_New_Coin(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-3f, 3f));
			i++;
		}
	}

	public virtual GameObject Spawn_New_Coin(float x_position, float angular_y_velocity)
	{
		GameObject coin = GameState.spawner_script.Spawn_Coin(new Vector3(x_position, 0.8374389f, 1.819697f), default(Quaternion));
		Vector3 eulerAngles = coin.transform.eulerAngles;
		eulerAngles.y = 90f;
		coin.transform.eulerAngles = eulerAngles;
		// This tag gives the coin its own velocity cap in Apply_Blizzard_Force. End_Blizzard
		// resets it to Untagged.
		coin.tag = "Blizzard Coin";
		return coin;
	}

	public virtual void FixedUpdate()
	{
		if (this.m_blizzard_wind_phase)
		{
			this.Blizzard_Update();
		}
	}

	private void Blizzard_Update()
	{
		// The duration check comes first, so no force is applied once 5 seconds have passed since
		// the wind phase began.
		if (Time.time - this.m_blizzard_start_time >= this.BLIZZARD_DURATION)
		{
			this.End_Blizzard();
			return;
		}
		// Entries are coerced to GameObject. Destroyed entries fail Unity's object truth check and
		// are skipped.
		IEnumerator gold_coin_enumerator = UnityRuntimeServices.GetEnumerator(GameState.spawner_script.m_gold_coins_in_game);
		while (gold_coin_enumerator.MoveNext())
		{
			object gold_coin_entry = gold_coin_enumerator.Current;
			if (!(gold_coin_entry is GameObject))
			{
				gold_coin_entry = Boo.Lang.Runtime.RuntimeServices.Coerce(gold_coin_entry, typeof(GameObject));
			}
			GameObject gold_coin = (GameObject)gold_coin_entry;
			if (gold_coin)
			{
				this.Apply_Blizzard_Force(gold_coin);
				UnityRuntimeServices.Update(gold_coin_enumerator, gold_coin);
			}
		}
		IEnumerator box_gold_coin_enumerator = UnityRuntimeServices.GetEnumerator(GameState.spawner_script.m_gold_coins_using_box_in_game);
		while (box_gold_coin_enumerator.MoveNext())
		{
			object box_gold_coin_entry = box_gold_coin_enumerator.Current;
			if (!(box_gold_coin_entry is GameObject))
			{
				box_gold_coin_entry = Boo.Lang.Runtime.RuntimeServices.Coerce(box_gold_coin_entry, typeof(GameObject));
			}
			GameObject box_gold_coin = (GameObject)box_gold_coin_entry;
			if (box_gold_coin)
			{
				this.Apply_Blizzard_Force(box_gold_coin);
				UnityRuntimeServices.Update(box_gold_coin_enumerator, box_gold_coin);
			}
		}
		IEnumerator special_coin_enumerator = UnityRuntimeServices.GetEnumerator(GameState.spawner_script.m_special_coins_in_game);
		while (special_coin_enumerator.MoveNext())
		{
			object special_coin_entry = special_coin_enumerator.Current;
			if (!(special_coin_entry is GameObject))
			{
				special_coin_entry = Boo.Lang.Runtime.RuntimeServices.Coerce(special_coin_entry, typeof(GameObject));
			}
			GameObject special_coin = (GameObject)special_coin_entry;
			if (special_coin)
			{
				this.Apply_Blizzard_Force(special_coin);
				UnityRuntimeServices.Update(special_coin_enumerator, special_coin);
			}
		}
		IEnumerator trinket_enumerator = UnityRuntimeServices.GetEnumerator(GameState.collections_manager_script.a_obj_trinkets_in_play_area);
		while (trinket_enumerator.MoveNext())
		{
			object trinket_entry = trinket_enumerator.Current;
			if (!(trinket_entry is GameObject))
			{
				trinket_entry = Boo.Lang.Runtime.RuntimeServices.Coerce(trinket_entry, typeof(GameObject));
			}
			GameObject trinket = (GameObject)trinket_entry;
			if (trinket)
			{
				this.Apply_Blizzard_Force(trinket);
				UnityRuntimeServices.Update(trinket_enumerator, trinket);
			}
		}
	}

	private void Apply_Blizzard_Force(GameObject obj_to_move)
	{
		Transform transform = obj_to_move.transform;
		Rigidbody rigidbody = obj_to_move.rigidbody;
		Coin coin = (Coin)obj_to_move.GetComponent(typeof(Coin));
		// Past the stop plane, the object keeps its x and y velocity but loses its z motion.
		if (transform.position.z < this.Z_VALUE_OBJECTS_SHOULD_STOP)
		{
			Vector3 stopped_velocity = rigidbody.velocity;
			stopped_velocity.z = 0f;
			rigidbody.velocity = stopped_velocity;
			return;
		}
		// Coins lying flat are left alone. Objects without a Coin component and tilted coins are
		// pushed.
		if (!coin || (coin && !coin.Is_Lying_Flat()))
		{
			// A trinket's z velocity is clamped between MAX_Z_VELOCITY - 0.3 and
			// MIN_TRINKET_Z_VELOCITY, and a clamp replaces the force for that step. For example,
			// with a cap of -0.1, a trinket at -0.5 is set to -0.4, and one at 0 is set to -0.05.
			if (rigidbody.gameObject.tag == "Trinket")
			{
				if (rigidbody.velocity.z < this.MAX_Z_VELOCITY - 0.3f)
				{
					Vector3 velocity = rigidbody.velocity;
					velocity.z = this.MAX_Z_VELOCITY - 0.3f;
					rigidbody.velocity = velocity;
					return;
				}
				if (rigidbody.velocity.z > this.MIN_TRINKET_Z_VELOCITY)
				{
					Vector3 velocity = rigidbody.velocity;
					velocity.z = this.MIN_TRINKET_Z_VELOCITY;
					rigidbody.velocity = velocity;
					return;
				}
			}
			else if (rigidbody.gameObject.tag == "Blizzard Coin")
			{
				// Spawned blizzard coins get a cap lower by 0.8, so they may move faster before
				// being clamped.
				if (rigidbody.velocity.z < this.MAX_Z_VELOCITY - 0.8f)
				{
					Vector3 velocity = rigidbody.velocity;
					velocity.z = this.MAX_Z_VELOCITY - 0.8f;
					rigidbody.velocity = velocity;
					return;
				}
			}
			else if (rigidbody.velocity.z < this.MAX_Z_VELOCITY)
			{
				Vector3 velocity = rigidbody.velocity;
				velocity.z = this.MAX_Z_VELOCITY;
				rigidbody.velocity = velocity;
				return;
			}
			// Reached only when no clamp was applied.
			rigidbody.AddForce(0f, 0f, this.m_blizzard_force_per_update);
		}
	}

	public virtual void Main()
	{
	}
}
