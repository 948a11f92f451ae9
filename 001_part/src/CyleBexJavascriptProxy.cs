/*
 * Holds handlers that unlock the Valentines or Easter machine, turn off ads and grant purchased
 * coins, each ending with a menu sound where the sound object exists. Coins go to the live player
 * when the scene of the last-played game is loaded; otherwise they go into that game's stored
 * total. The private regen helpers search game types in a set order: the last-played game, the
 * previous one, then another listed type. They give a notification the minutes until a coin target
 * is reached.
 */
using System;
using UnityEngine;

[Serializable]
public class CyleBexJavascriptProxy : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance to wake, and later instances leave it unchanged.
	/// </summary>
	[NonSerialized]
	public static CyleBexJavascriptProxy s_instance;
	
	public CyleBexJavascriptProxy ()
	{
	}
	
	static CyleBexJavascriptProxy ()
	{
	}
	
	public virtual CyleBexJavascriptProxy get_instance ()
	{
		return s_instance;
	}
	
	private void Awake ()
	{
		if (s_instance != null) {
			return;
		}
		s_instance = this;
	}
	
	/// <summary>
	/// Only "Valentines" and "Easter" change state. Each sets its purchase flag, clears the lock
	/// flag in GameState and sets "&lt;name&gt;_machine_unlocked", which the regen helpers test. In
	/// the GameSelection scene it also removes the in-game UI's screen-change handler and fires the
	/// scene-unload notification. It then asks the GameSelectionGUI component to refresh.
	/// </summary>
	public virtual void unlock_machine (string  machine_name)
	{
		if (machine_name == "Valentines")
		{
			PlayerPrefs.SetInt("IAB_valentine",1);
	        GameState.is_valentines_locked = false;
			
			PlayerPrefs.SetInt ("Valentines_machine_unlocked", 1);
			if (Application.loadedLevelName == "GameSelection") {
				if (GameState.ingameui_script)
				{
					ScreenManager.on_screen_change_event -= new System.Action<ScreenManager.ScreenType,ScreenManager.ScreenType>(GameState.ingameui_script.on_screen_change_event);
				}
				SceneUnloadNotifier.on_scene_unload();
				GameObject gameSelectionGUI = GameObject.Find("GameSelectionGUI");
				if (gameSelectionGUI != null)
				{
					GameSelectionGUIBehavior gameSelections = (GameSelectionGUIBehavior) gameSelectionGUI.GetComponent(typeof(GameSelectionGUIBehavior));
					if (gameSelections != null)
					{
						gameSelections.RefreshSelectionScreenFromUnlock("Valentines");
					}
				}				
			}
		}	
		else if (machine_name == "Easter")
		{
			PlayerPrefs.SetInt("IAB_easter",1);
	        GameState.is_easter_locked = false;
			
			PlayerPrefs.SetInt ("Easter_machine_unlocked", 1);
			if (Application.loadedLevelName == "GameSelection") {
				if (GameState.ingameui_script)
				{
					ScreenManager.on_screen_change_event -= new System.Action<ScreenManager.ScreenType,ScreenManager.ScreenType>(GameState.ingameui_script.on_screen_change_event);
				}
				SceneUnloadNotifier.on_scene_unload();
				GameObject gameSelectionGUI = GameObject.Find("GameSelectionGUI");
				if (gameSelectionGUI != null)
				{
					GameSelectionGUIBehavior gameSelections = (GameSelectionGUIBehavior) gameSelectionGUI.GetComponent(typeof(GameSelectionGUIBehavior));
					if (gameSelections != null)
					{
						gameSelections.RefreshSelectionScreenFromUnlock("Easter");
					}
				}				
			}
		}		
		// Runs for any name, including names that match neither branch.
		if (GameState.sound_script != null) {
			GameState.sound_script.play_menu_sfx ("sell");
		}
	}
	
	/// <summary>
	/// Stores the no-ads flag, shows a popup, disables ads and hides the in-game remove-ads button
	/// if the UI exists.
	/// </summary>
	public virtual void remove_ads ()
	{
		PlayerPrefs.SetInt("IAB_no_ads",1);
		PopupMessage.show(PopupMessage.PopupType.NORMAL,"Ads Removed");
		AdSystemForSeasons.set_ads_disabled(true);
		if (GameState.ingameui_script != null)
		{
			GameState.ingameui_script.disable_remove_ads_button();
		}
		if (GameState.sound_script != null) {
			GameState.sound_script.play_menu_sfx ("sell");
		}
	}
	/// <summary>
	/// The game defaults to "Christmas" when none was stored. Outside that game's scene, coins are
	/// added only if a "&lt;game&gt;_total_coins" total exists: a stored 100 for "Easter" plus 50
	/// becomes 150. With no total, nothing is recorded and no popup is shown.
	/// </summary>
	public virtual void purchase_coins (int number_of_coins)
	{
		string key = PlayerPrefs.GetString ("last_game_played", "Christmas");
		if (Application.loadedLevelName == key) {
			PopupMessage.show (PopupMessage.PopupType.COIN, "+" + number_of_coins + "\nCoins!", 5f);
			StartCoroutine (GameState.pan_player_script.Add_Coin_To_Player (number_of_coins, true));
			GameState.sound_script.play_menu_sfx ("sell");
		} else {
			if (PlayerPrefs.HasKey (key + "_total_coins")) {
				PopupMessage.show (PopupMessage.PopupType.NORMAL, "+" + number_of_coins + " Coins! in " + key, 5f);
				int total_coins = PlayerPrefs.GetInt (key + "_total_coins");
				total_coins += number_of_coins;
				PlayerPrefs.SetInt (key + "_total_coins", total_coins);
			}
		}
	}
	
	/// <summary>
	/// Stops at the first game type that yields a notification. The loop tries only the first
	/// listed type that is neither of the two already checked, then returns whatever the result.
	/// </summary>
	private void calculate_regen (MaxRegenNotification notification) 
	{
		string game_type = sTools.Get_Pref ("last_game_played", "Christmas");
		string previous_game_type = sTools.Get_Pref ("previous_last_game_played", "Valentines");
		if (schedule_regen_notification (game_type, notification)) {
			return;
		}
		if (schedule_regen_notification (previous_game_type, notification)) {
			return;
		}
		for (int i = 0; i < GameState.game_types.Length; i++) {
			if (GameState.game_types[i] == game_type || GameState.game_types[i] == previous_game_type) {
				continue;
			}
			schedule_regen_notification (GameState.game_types[i], notification);
			return;
		}
	}
	
	private bool schedule_regen_notification (string game_type, MaxRegenNotification notification) 
	{
		// "Christmas" counts as unlocked without a key, and any other game type needs its unlock
		// key.
		if (game_type != "Christmas" && !PlayerPrefs.HasKey (game_type + "_machine_unlocked")) {
			return false;
		}
		// A game type with no stored total counts as having 40 coins.
		int projected_coins = GameState.calculate_coins_gained_from_regen_rate (game_type) + sTools.Get_Pref (game_type + "_total_coins", 40);
		int regen_limit = CollectionBonus.get_coin_regen_limit (game_type);
		int missing_coins = regen_limit - projected_coins;
		// A game type already at or over its limit is skipped, so the caller moves on to the next
		// game type.
		if (missing_coins <= 0) {
			return false;
		}
		float offline_regen_rate = CollectionBonus.get_offline_regen_rate (game_type);
		// Minutes until full are the missing coins times the rate, for example 30 missing at 2.0
		// gives 60 minutes.
		int in_minutes = (int)((float)missing_coins * offline_regen_rate);
		RegenNotificationData data = new RegenNotificationData (game_type, in_minutes, regen_limit);
		notification.set_regen_data (data);
		return true;
	}
	
	/// <summary>
	/// Searches game types in the same order as calculate_regen, using the half-regen rule.
	/// </summary>
	private void calculate_half_regen (HalfRegenNotification notification)
	{
		string game_type = sTools.Get_Pref ("last_game_played", "Christmas");
		string previous_game_type = sTools.Get_Pref ("previous_last_game_played", "Valentines");
		if (schedule_half_regen_notification (game_type, notification)) {
			return;
		}
		if (schedule_half_regen_notification (previous_game_type, notification)) {
			return;
		}
		for (int i = 0; i < GameState.game_types.Length; i++) {
			if (GameState.game_types[i] == game_type || GameState.game_types[i] == previous_game_type) {
				continue;
			}
			schedule_half_regen_notification (GameState.game_types[i], notification);
			return;
		}
	}
	
	private bool schedule_half_regen_notification (string game_type, HalfRegenNotification notification)
	{
		if (game_type != "Christmas" && !PlayerPrefs.HasKey (game_type + "_machine_unlocked")) {
			return false;
		}
		// Schedules only when projected coins are 4 or fewer, timing the rise to 20. For 4 coins
		// at rate 1.5 this gives (20 − 4) × 1.5 = 24 minutes, and a result such as 20.8 is
		// truncated to 20.
		int target_coins = 20;
		int projected_coins = GameState.calculate_coins_gained_from_regen_rate (game_type) + sTools.Get_Pref (game_type + "_total_coins", 40);
		if (projected_coins > 4) {
			return false;
		}
		float offline_regen_rate = CollectionBonus.get_offline_regen_rate (game_type);
		int in_minutes = (int)((float)(target_coins - projected_coins) * offline_regen_rate);
		RegenNotificationData data = new RegenNotificationData (game_type, in_minutes, target_coins);
		notification.set_regen_data (data);
		return true;
	}	
	
	public virtual void Main ()
	{
	}
}
