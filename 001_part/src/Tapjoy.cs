/*
 * Subscribes to the FreeCoins video-reward and input-suppression events in Start and unsubscribes
 * in OnDestroy. A reward goes to the live player when the last-played game's scene is loaded.
 * Otherwise it goes to that game's stored coin total, if one exists.
 */
using System;
using UnityEngine;

[Serializable]
public class Tapjoy : MonoBehaviour
{
	public Tapjoy ()
	{
	}

	public virtual void Start ()
	{
		FreeCoins.VideoRewardEvent += award_tapjoy_coins;
		FreeCoins.SupressInputOfferWal += supress_input;
	}

	public virtual void OnDestroy ()
	{
		FreeCoins.VideoRewardEvent -= award_tapjoy_coins;
		FreeCoins.SupressInputOfferWal -= supress_input;
	}

	public virtual void award_tapjoy_coins (int points)
	{
		// A zero or negative reward does nothing, not even the sound.
		if (points <= 0) {
			return;
		}
		string key = PlayerPrefs.GetString ("last_game_played", "Christmas");
		if (key == Application.loadedLevelName) {
			// Looks up the player object by the name "Pan_Player" each time a reward arrives.
			Pan_Player script = ((Pan_Player)(GameObject.Find ("Pan_Player")).GetComponent (typeof(Pan_Player)));
			StartCoroutine (script.Add_Coin_To_Player (points, true));
		} else {
			if (PlayerPrefs.HasKey (key + "_total_coins")) {
				int total_coins = PlayerPrefs.GetInt (key + "_total_coins");
				total_coins += points;
				PlayerPrefs.SetInt (key + "_total_coins", total_coins);
			}
		}
		if (GameState.sound_script != null) {
			GameState.sound_script.play_menu_sfx ("sell");
		}
	}
	
	public virtual void supress_input (bool supress)
	{
		InputTools.Supress_Input = supress;
	}
	
	public virtual void Main ()
	{
	}
}
