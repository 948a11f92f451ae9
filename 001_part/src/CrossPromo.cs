using UnityEngine;
using System.Collections;

[System.Serializable]
public class CrossPromo : MonoBehaviour
{
	GameObject gameSelectionGUI = null;
	GameObject coinAmountPopupText = null;

	public int m_this_app_ID = 6;
	public bool m_should_poll_crosspromo_featured_app = true;
	[System.NonSerialized]
	public static string last_game_played_hack_for_delay = "unknown";
	
	private string m_cross_promo_id = null;
	private bool m_checking_rules = false;
	
	// Use this for initialization
	public void Awake() 
	{
		GameState.cross_promo_script = this;
	}
	
	public void Start () 
	{
		// Kept across scene loads so server callbacks still reach this object.
		DontDestroyOnLoad(this);

		m_this_app_ID = System.Convert.ToInt32( AppIDs.get_string_id(ValidAppIDs.InternalCrossPromotionID) );
		
		m_cross_promo_id = PlayerPrefs.GetString("m_cross_promo_id", string.Empty);
		
		CrossPromoBinding.init(m_this_app_ID, SystemInfo.deviceUniqueIdentifier);
		CrossPromoBinding.getPoints();
	}
	
	/*****
	 * PUBLIC FUNCTIONS
	 */
	
	public void poll_crosspromo_featured_app()
	{
		if( !m_should_poll_crosspromo_featured_app )
			return;
		
		if( CrossPromoBinding.isFeaturedAppAvailable() )
		{
			// Cleared before showing so the featured app is shown at most once per instance.
			m_should_poll_crosspromo_featured_app = false;
			CrossPromoBinding.showFeaturedApp();
		}
	}
	
	// Do what I want with the server's value.
	public void Redeem_CP_Points(int total_cp_points_on_server)
	{
		// First time on this device the server total is stored as already received, so earlier
		// points are not paid out again.
		if( m_cross_promo_id != SystemInfo.deviceUniqueIdentifier )
		{
			m_cross_promo_id = SystemInfo.deviceUniqueIdentifier;
			PlayerPrefs.SetString("m_cross_promo_id", m_cross_promo_id);
			PlayerPrefs.SetInt("Christmas_cp_points_rec", total_cp_points_on_server);
		}
		else
		{
			// Look over user's previously recorded points. sum off points from each game.
			int total_points = 0;
			
			// Points already credited are summed over every game; only the surplus becomes coins,
			// e.g. server 50, recorded 30 adds 20.
			if( total_cp_points_on_server < 1 )
				return;
			
			foreach( string game_type in GameState.game_types )
				total_points += sTools.Get_Pref(game_type + "_cp_points_rec", 0);

			int new_coins_to_add = total_cp_points_on_server - total_points;	// I need to add this many coins to the user's inventory.
			
			if( new_coins_to_add < 1)
				return;
			
			// To avoid visual and saving bugs, must wait till automaticly transitions to the game selection screen
			if( last_game_played_hack_for_delay == "unknown" )
			{
				return;
			}
			
			// update last game played saved cp_points_rec. Add the difference
			int prev_cp_points = sTools.Get_Pref(last_game_played_hack_for_delay + "_cp_points_rec", 0);
			PlayerPrefs.SetInt(last_game_played_hack_for_delay + "_cp_points_rec", prev_cp_points + new_coins_to_add);
			
			// Update last_game_played coins and resave those coins in the total_coins of the last game played
			int prev_coins = sTools.Get_Pref(last_game_played_hack_for_delay + "_total_coins", 0);
			sTools.Set_Pref(last_game_played_hack_for_delay + "_total_coins", prev_coins + new_coins_to_add);
			
			// if the last_game_played is the current machien, update the coin amount on scene
			if( last_game_played_hack_for_delay == sTools.Get_Pref("last_game_played", "unknown") )
			{
				GameState.player_coins += new_coins_to_add;
				GameObject queried_go = GameObject.Find("Text_Coins");
				if( queried_go )
				{
					TextMesh queried_text = queried_go.GetComponent("TextMesh") as TextMesh;
					if( queried_text )
						queried_text.text = GameState.player_coins.ToString();
				} 
			}
				
			// Find text script and popup "+"coins text
			coinAmountPopupText = GameObject.Find("Text_Bought_Coins_Message");
			
			if( coinAmountPopupText )
			{
				CoinAmountPopupBehavior script_accessor = coinAmountPopupText.GetComponent(typeof(CoinAmountPopupBehavior)) as CoinAmountPopupBehavior;

				if( ! script_accessor ) 
				{
					Debug.Log("Could not fetch coinAmountPopupBehavior script.");
				} 
				else 
				{
					// The popup only appears in the game that got the coins or on the selection
					// screen.
					if( Application.loadedLevelName == last_game_played_hack_for_delay ||
					    Application.loadedLevelName == "GameSelection")
						script_accessor.DisplayPopup(new_coins_to_add);
				}
			}
			else
				gameSelectionGUI = GameObject.Find("GameSelectionGUI");
			
			// If update in value was detected when we are on the gameselection screen
			if( gameSelectionGUI )
			{
				GameSelectionGUIBehavior script_accessor
									= gameSelectionGUI.GetComponent(typeof(GameSelectionGUIBehavior))
									as GameSelectionGUIBehavior;
				script_accessor.closestGameModelChanged = true; // flags the gui to load the stats for this machine again
				script_accessor.UpdateStats();
			}
		}
	}
		
	public IEnumerator Check_Rules_And_Pop_Up()
	{
		// Guard flag; it must be cleared on every exit path or no later check would run.
		if( m_checking_rules ) // Only allow one coroutine to exist at a time
			yield break;
		
		m_checking_rules = true;
		
		// poll a few times to make sure the app is ready. Takes a few milliseconds to start servics
		for( int i = 0; i < 6; i++)
		{
			yield return new WaitForSeconds(1);

			// Evaluate whether client has coins
			if( GameState.player_coins > 0 )
			{
				m_checking_rules = false;
				yield break;
			}
		}
		m_checking_rules = false;

		if( GameState.player_coins > 0 )
			yield break;
		
		poll_crosspromo_featured_app();
	}
}
