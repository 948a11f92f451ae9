/*
 * Runs a coin-dropping automation at raised game speed and tracks the average number of coins on
 * the board. Start waits one second, launches Dropping_Coins and applies the time scale. Update
 * then reapplies the time scale every frame before calling the Overrides hook. Dropping_Coins tops
 * the player up to a starting amount and drops coins across a six-position sweep. It stops at a
 * time limit, at a loop-count limit, or when the player stays at zero coins.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Automations : MonoBehaviour
{
	/// <summary>
	/// The settings use −1 to mean off. A time_scale of −1 makes maintain_time_scale force normal
	/// speed, and a −1 limit, pause or cooldown is not applied.
	/// </summary>
	private float time_scale;
	private float starting_coins;
	private float coin_dropping_time_limit;
	private float coin_dropping_time_between_actions;
	private float coin_limit;
	private float coin_drop_cooldown_percentage;
	private bool stop_at_zero_coins;
	private bool m_run_automations;
	[NonSerialized]
	public static bool dont_change_fiction_based_on_coin_count;
	[NonSerialized]
	public static bool dont_collect_prizes;
	/// <summary>
	/// m_drop_count is the current sweep position, from 1 to 6. coin_drops and
	/// coins_on_board_sum_of_totals feed the running average.
	/// </summary>
	private float m_drop_count;
	private float coin_drops;
	private float coins_on_board_sum_of_totals;
	
	public float m_average_coins_on_board;
	
	public Automations ()
	{
	    time_scale = 7f;
	    starting_coins = 1000;
		coin_dropping_time_limit = -1;
		coin_dropping_time_between_actions = 0.2f;
	    coin_limit = -1;
	    coin_drop_cooldown_percentage = 0.85f;
	    stop_at_zero_coins = true;
	    m_run_automations = true;
	}
	
	
    /// <summary>
    /// Empty here, and called every frame after the time scale is reapplied.
    /// </summary>
    public virtual void Overrides()
    {
    }
	public virtual IEnumerator Start ()
	{
		if (!m_run_automations) {
			yield break;
		}
		Debug.Log("WARNING: Dropping_Coins automation is running");
		yield return new WaitForSeconds(1);
		Debug.Log("WARNING: Dropping_Coins automation is running");
		StartCoroutine (Dropping_Coins ());
		if (time_scale != -1) {
			Time.timeScale = time_scale;
		}
	}
	
	/// <summary>
	/// China and Japan have 10 collections and other game types have 9. Each collection has 4
	/// members, and each member is added 6 times, so China makes 10 × 4 × 6 = 240 calls.
	/// </summary>
	public virtual void Add_6_of_each_Prize ()
	{
		int collection_count = 9;
		if (GameState.game_type == "China") {
			collection_count = 10;
		} else if (GameState.game_type == "Japan") {
			collection_count = 10;
		} else if (GameState.game_type == "Europe") {
			collection_count = 9;
		}
		for (int i = 0; i < collection_count; i++) {
			for (int j = 0; j < 4; j++) {
				for (int k = 0; k < 6; k++) {
					GameState.collections_manager_script.Add_To_Collection (i, j);
				}
			}
		}
	}
	
	public virtual void Update ()
	{
		maintain_time_scale ();
        Overrides();
	}
	
	/// <summary>
	/// Any other change to Time.timeScale is undone on the next frame while automations run.
	/// </summary>
	public virtual void maintain_time_scale ()
	{
		if (!m_run_automations) {
			return;
		}
		if (time_scale != -1) {
			if (Time.timeScale != time_scale) {
				Time.timeScale = time_scale;
			}
		} else {
			if (Time.timeScale != 1f) {
				Time.timeScale = 1f;
			}
		}
	}

    public virtual IEnumerator Dropping_Coins ()
    {
        // Adds the gap to the starting amount: a player with 300 coins receives 700.
        StartCoroutine (GameState.pan_player_script.Add_Coin_To_Player ((int)((starting_coins - (float)GameState.player_coins)), false));
        float start_time = Time.time;
        int coins_dropped = 0;
        if (coin_drop_cooldown_percentage != -1) {
            GameState.game_script.Automation_Set_Coin_Drop_Cooldown_Percentage (coin_drop_cooldown_percentage);
        }

        while (true) {
            if (coin_dropping_time_limit != -1 && Time.time >= start_time + coin_dropping_time_limit) {
                Debug.Log("Time.time >= start_time + coin_dropping_time_limit at time = " + (Time.time - start_time));
                yield break;
            }
            // This counts loop passes, including passes that drop no coin.
            if (coin_limit != -1) {
                if (coins_dropped >= coin_limit) {
                    Debug.Log("coins_dropped >= coin_limit at time = " + (Time.time - start_time));
                    yield break;
                } else {
                    coins_dropped++;
                }
            }
            // Stops only if coins are still at zero after a 5-second wait. The reported time
            // leaves that wait out.
            if (stop_at_zero_coins && GameState.player_coins <= 0) {
                float time_to_wait_for_more_coins = 5f;
                yield return new WaitForSeconds(time_to_wait_for_more_coins);
                if (GameState.player_coins <= 0) {
                    int total_seconds = (int)(Time.time - start_time - time_to_wait_for_more_coins);
                    Debug.Log("stop_at_zero_coins at = " + (float)total_seconds + " seconds.");
                        // For example, 125 seconds is logged as 2 minutes, 5 seconds.
                        int total_minutes = total_seconds/60;
                        int remainder = total_seconds%60;
                        Debug.Log ("stop_at_zero_coins at = " + (float)total_minutes + " minutes, " + (float)remainder + " seconds.");
                    Display_Average_Coins_On_Board();
                    yield break;
                }
            }
            if (coin_dropping_time_between_actions != -1) {
                yield return new WaitForSeconds(coin_dropping_time_between_actions);
            } else {
                yield return new WaitForSeconds(0.01f);
            }
            // While the plow moves in the negative direction and the sweep is at position 3 or
            // lower, the sweep restarts. Otherwise the position advances, and position 7 resets
            // without dropping a coin.
            if (GameState.plow_script.Get_Movement_Direction() < 0 && m_drop_count <= 3) {
                m_drop_count = 0;
            } else {
                float drop_location_offset_increment = 0.18f;
                m_drop_count += 1;
                if (m_drop_count > 6) {
                    m_drop_count = 0;
                } else {
                    // The first drop of each sweep waits an extra half second.
                    if (m_drop_count == 1) {
                        yield return new WaitForSeconds(0.5f);
                    }
                    float rx = 0;
                    float rz = 0;
                    Vector3 Drop_Hit_Point = new Vector3(0, 0.3f, 0.65f + rz);
                    // Centers the sweep on x = 0 with x = (count − 3.5) × 0.18. Position 1 gives
                    // −0.45 and position 6 gives 0.45, and with rx and rz at zero, z stays at
                    // 0.65.
                    Drop_Hit_Point.x = m_drop_count * drop_location_offset_increment - 3.5f * drop_location_offset_increment + rx;
                    GameState.game_script.Automation_Drop_Coin(Drop_Hit_Point);
                    Calculate_Average_Coins_On_Board();
                }
            }
        }
    }
	
	/// <summary>
	/// Samples the board after each drop. Totals of 10 and 14 over two drops give an average of 12.
	/// </summary>
	public virtual void Calculate_Average_Coins_On_Board ()
	{
		coins_on_board_sum_of_totals += GameState.spawner_script.Get_Total_Coins ();
		coin_drops += 1f;
		if (coin_drops != 0f) {
			m_average_coins_on_board = coins_on_board_sum_of_totals / coin_drops;
		}
	}
	
	public virtual void Display_Average_Coins_On_Board ()
	{
		if (coin_drops != 0f) {
			Debug.Log ("Average Coins on Board = " + (coins_on_board_sum_of_totals / coin_drops));
		}
	}
	
	public virtual void Main ()
	{
	}
	
	static Automations ()
	{
	}
}
