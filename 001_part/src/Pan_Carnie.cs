/*
 * Handles coins and Trinket-tagged objects that enter this trigger. Type 0 coins are counted and
 * removed. Other coin types and trinkets are passed to the player pan's trigger when
 * CollectionBonus says to save them; otherwise they are removed.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class Pan_Carnie : MonoBehaviour
{
	private	int m_gutter_count;
	private float m_gutter_message_duration = 3;
	[NonSerialized]
	private static int m_guttered_coins;
	public virtual void OnTriggerEnter(Collider other_collider)
	{
		GameObject other_object = other_collider.gameObject;
		Coin coin_script = (Coin)other_object.GetComponent(typeof(Coin));
		if (coin_script)
		{
			// A non-zero coin type that is not saved falls through to removal without being
			// counted.
			if ((coin_script.m_coin_type != 0))
			{
				if (CollectionBonus.Get_Should_Save_Special_Coin_From_Side())
				{
					GameState.pan_player_script.OnTriggerEnter(other_collider);
					return;
				}
			}
			else
			{
				m_guttered_coins++;
			}
			GameState.spawner_script.Remove_Coin(other_object);
			GameState.sound_script.play_collision_sfx("coin_side_drop");
		}
		else
		{
			if ((other_object.tag == "Trinket"))
			{
				if (CollectionBonus.Get_Should_Save_Prize_From_Side())
				{
					GameState.pan_player_script.OnTriggerEnter(other_collider);
				}
				else
				{
					GameState.sound_script.play_character_sfx("gutter_prize");
					GameState.collections_manager_script.Remove_Trinket_From_Play(other_object);
				}
			}
		}
	}
	/// <summary>
	/// Returns the count since the previous call and resets it to zero; the counter is static, so
	/// all instances share one total.
	/// </summary>
	public static int get_guttered_coins()
	{
		int temp = m_guttered_coins;
		m_guttered_coins = 0;
		return temp;
	}
	public virtual void Main()
	{
	}
}
