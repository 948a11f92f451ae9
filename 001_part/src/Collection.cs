using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

/*
This script is in control of managing the Collection with all its buttons, bonuses, and trophies.
*/

[System.Serializable]
public class Collection : MonoBehaviour
{
    // Collection index as it appears in the menu
    public int     m_collection_index;

    // Index of the object in the small display field in the menu
    [System.NonSerialized]
    public int m_object_on_display_index ;

    // Number of coins the trinket in the small display field is worth
    public int       TRINKET_VALUE;

    //all the weird texts and items
    public TextMesh[]    A_COLLECTABLES_TEXT ;

    // Store the type of collection
    public string COLLECTION_TYPE ;

    // The message from the perspective of the bonus at each level
    public string m_bonus_message ;
    string m_sell_message ;

    // Indexed according to how many of each collection piece has been found
    public GameObject[]  A_TRINKET_PREFABS ;

    // Best possible display position in the menu
    public float BEST_VISIBILITY_POS_Y;

    // Lock icon under the collection in the menu
    public GameObject    OBJ_LOCK;

    // The pref strings for saving in the PlayerPrefs
    string            m_bonus_pref_string;

    // Number of tiers there are
    int MAX_TIER = 6;

    public IEnumerator Start()
    { // Set the renderQueue of the lock so that the Higher Tier Icon can be displayed on top of it
        // 4000 is past Unity's transparent queue, so the lock and tier icon draw over the rest of
        // the menu.
        OBJ_LOCK.renderer.material.renderQueue = 4000 ;

        // Wait a second before setting up the collection
        yield return new WaitForSeconds (1);

        // Set the messages according to the type of collection
        Set_Messages();

        // Set item page to the appropriate tier icon
        Switch_Tier_Icon(CollectionBonus.Get_Tier(COLLECTION_TYPE));
    }

    public IEnumerator Attach_Lock_Icon()
    {   // Delay 
        // A short delay so the lock exists before it is parented to this collection.
        yield return new WaitForSeconds (0.1f);
        // Done after the object exists
        OBJ_LOCK.transform.parent = transform;
    }

    // Whenever opening the menu it switches the tier icon to the correct tier
    public void Switch_Tier_Icon(int tier){ 
        // The tier indexes the texture array directly, so it needs one entry per tier from 0 to
        // MAX_TIER.
        OBJ_LOCK.renderer.material.mainTexture = GameState.collections_manager_script.TEXTURE_LOCK_AND_TIERS[tier];
    }

    // When the menu is exited it checks to see if the collection is still at the correct tier
    public bool Update_Tier_Status(){
        int current_tier = CollectionBonus.Get_Tier(COLLECTION_TYPE);
        // The tier equals the smallest owned count across all items, so the collection reaches
        // tier N only when every item is owned at least N times. Example: counts 3, 1, 4 give tier
        // 1.
        int lowest_value = sTools.Get_Pref( GameState.game_type+"_collectable"+m_collection_index+"0",0);

        // It goes through all the items in the collection and finds the iteration that has the lowest value
        for (int x = 1; x < A_COLLECTABLES_TEXT.Length; x++){
            // Keys are game type, "_collectable", collection index and item index joined with no
            // separator, so collection 1 item 12 and collection 11 item 2 both read the same key.
            int iteration = sTools.Get_Pref( GameState.game_type+"_collectable"+m_collection_index+x,0);
            if(iteration < lowest_value)
                lowest_value = iteration;
        }

        // Don't let the collection tier go beyond the specified max tier
        if (lowest_value > MAX_TIER)
            lowest_value = MAX_TIER;

        // Either drop or raise the tier depending on the number of items in the player's possession
        if (current_tier > lowest_value){
            // The drop runs as a coroutine, so the icon changes half a second later while the pref
            // and bonus below are written at once.
            StartCoroutine(Drop_Tier(lowest_value));
        }
        else if(lowest_value > current_tier){
            // Only a rise gets the unlocking display; an unchanged tier changes no icon and plays
            // no sound.
            Raise_Tier(lowest_value);
        }

        // Save the new tier to the PlayerPrefs, and apply the bonus
        PlayerPrefs.SetInt(m_bonus_pref_string, lowest_value);
        Apply_Collection_Bonus(lowest_value);
        // Always returns true.
        return true;
    }

    /// <summary>
    /// Called when the lowest owned count falls below the saved tier.
    /// </summary>
    public IEnumerator Drop_Tier(int new_tier){       
        // Wait for 0.5 second and then update the new icon and play a sound
        yield return new WaitForSeconds (0.5f);    
        Switch_Tier_Icon(new_tier);
        GameState.sound_script.play_menu_sfx("collection_relocked");     
    }

    /// <summary>
    /// The unlocking display receives the collection index and the new tier.
    /// </summary>
    public void Raise_Tier(int tier){
      StartCoroutine( GameState.collections_manager_script.Unlocking_Display(m_collection_index, tier));
    }

    // When a button is clicked to sell an item
    public void Sell_Trinket(){
        // Set whether selling an item will result in the collection dropping a tier or not
        bool lower_item = Selling_Will_Lock_Bonus ();
       
        // The empty string keeps the two indices as text; without it the two ints would be added
        // as numbers before joining the key.
        string pref_key = GameState.game_type+"_collectable"+m_collection_index+""+m_object_on_display_index;

        // Finds out how many of the item the player has
        int item_count = sTools.Get_Pref( pref_key ,0);

        //if the number of items is not 0, sell it
        if (item_count > 0){ 
            // Sell it
            GameState.sound_script.play_menu_sfx("sell");
            // Only reached when the count is above zero, so the saved count never goes negative.
            item_count -= 1;

            // Save new number of items
            PlayerPrefs.SetInt(pref_key, item_count);

            // Update the on-screen number of items
            A_COLLECTABLES_TEXT[m_object_on_display_index].text = "x" + item_count ;

            // Coins are added only on a real sale; the coroutine handles saving the coin total.
            StartCoroutine( GameState.pan_player_script.Add_Coin_To_Player(TRINKET_VALUE, true)); // the coroutine handles saving
        }
        else GameState.sound_script.play_menu_sfx("cant_sell");

        // Runs after both a sale and a failed sale, so the tier and bonus are rechecked either
        // way.
        Update_Tier_Status();
    }

    public void Unclick_Collectable(){
        // Deselect the currently selected item
        GameState.collections_manager_script.TRANS_SELECTION_BOX.transform.position = new Vector3(GameState.collections_manager_script.TRANS_SELECTION_BOX.transform.position.x, GameState.collections_manager_script.TRANS_SELECTION_BOX.transform.position.y-100,GameState.collections_manager_script.TRANS_SELECTION_BOX.transform.position.z);
        // Resets the color set by Clicked_Collectable back to white.
        A_COLLECTABLES_TEXT[m_object_on_display_index].renderer.material.color = Color.white;
    }

    // If an item is clicked, it is raised forward, and the relevant sell prefab is set
    public GameObject Clicked_Collectable(GameObject clicked_object){
        //set index
        for (int i = 0; i < A_COLLECTABLES_TEXT.Length; i++)
            if (clicked_object == A_COLLECTABLES_TEXT[i].gameObject)
            {
                // If no text matches, the index keeps its previous value and the earlier selection
                // is redisplayed.
                m_object_on_display_index = i;
                break;
            }

        // Hide the lock icon for the selected item
        GameState.collections_manager_script.TRANS_SELECTED_LOCK_BOX.gameObject.SetActive (false);

        // Make the item text black
        A_COLLECTABLES_TEXT[m_object_on_display_index].renderer.material.color = Color.black;
        // A renderQueue of 3400 lifts the selected text above ordinary transparent items, still
        // below the lock at 4000.
        A_COLLECTABLES_TEXT[m_object_on_display_index].renderer.material.renderQueue = 3400 ;

        // Move the selection box to highlight the selected collectable
        GameState.collections_manager_script.TRANS_SELECTION_BOX.transform.position = A_COLLECTABLES_TEXT[m_object_on_display_index].transform.position;

        // Child the selection box to the manager
        GameState.collections_manager_script.TRANS_SELECTION_BOX.parent = GameState.collections_manager_script.transform;

        // Display the sell message
        GameState.collections_manager_script.Set_Sell_Display_Text(m_sell_message);

       // The returned prefab is the one for the selected item, for the sell display.
       return A_TRINKET_PREFABS[m_object_on_display_index];
    }

    // If the trinket being clicked to sell is the last piece of the collection, then return true
    public bool Selling_Will_Lock_Bonus(){
        // Checks to see if you are selling the last piece of any of the items
        bool current_bonus ;
        // True only when the shown item has exactly one left and every item in the collection has
        // at least one, so this sale takes the lowest count from at least one to zero and locks
        // the bonus.
        if (sTools.Get_Pref( GameState.game_type+"_collectable"+m_collection_index+""+m_object_on_display_index,0) == 1)
        {
            current_bonus = true;
            // The loop includes the shown item itself, which passes because its count is 1.
            for (int i = 0; i < A_COLLECTABLES_TEXT.Length; i++)
                if (sTools.Get_Pref(GameState.game_type+"_collectable"+m_collection_index+""+i, 0) < 1)                                            
                {
                    current_bonus = false;
                    break;
                }
        } 
        else current_bonus = false;                                           
        return current_bonus;
    }    

    // If the size of the bonus value changes, then it gets updated
    // If you add different bonuses, you must add a bit in this function with the correct properties
    public void Apply_Collection_Bonus(int completed_value){

        // Each branch groups one collection from each season that shares a bonus; a type not
        // listed here gets no bonus update. The completed value is not passed on.
        if ( COLLECTION_TYPE == "Figurines" || COLLECTION_TYPE == "Flowers" || COLLECTION_TYPE == "EggsOne")
            CollectionBonus.Set_Coin_Regeneration_Index();
        else if ( COLLECTION_TYPE == "Bells" || COLLECTION_TYPE == "Bears" || COLLECTION_TYPE == "ChocoBunny")
            CollectionBonus.Set_Current_Barrier_Duration_Index();
        else if ( COLLECTION_TYPE == "Santa Suit" || COLLECTION_TYPE == "Bracelets" || COLLECTION_TYPE == "Tulips")
            CollectionBonus.Set_Current_Special_Coin_Value_Index();
        else if ( COLLECTION_TYPE == "Christmas Trees" || COLLECTION_TYPE == "Hearts" || COLLECTION_TYPE == "Basket")
            CollectionBonus.Set_Current_Drop_Frequency_Index();
        else if ( COLLECTION_TYPE == "Wreaths" || COLLECTION_TYPE == "Roses" || COLLECTION_TYPE == "EasterBunny")
            CollectionBonus.Set_Current_Chance_To_Save_Index();
        else if ( COLLECTION_TYPE == "Stars" || COLLECTION_TYPE == "Chocolates" || COLLECTION_TYPE == "EggsTwo")
            CollectionBonus.Set_Current_Coin_Regeneration_Index();
        else if ( COLLECTION_TYPE == "Presents" || COLLECTION_TYPE == "Rings" || COLLECTION_TYPE == "ChocoBell")
            CollectionBonus.Set_Current_Coin_Shower_Index();
        else if ( COLLECTION_TYPE == "Ornaments" || COLLECTION_TYPE == "Candies" || COLLECTION_TYPE == "EasterHat")
            CollectionBonus.Set_Current_XP_Bonus_Value();
        else if ( COLLECTION_TYPE == "Sugar Cookies" || COLLECTION_TYPE == "Chicks")
            CollectionBonus.Set_Giant_Coin_Prize_Bonus_Value();
        else if ( COLLECTION_TYPE == "Candles")
            CollectionBonus.Set_Blizzard_Bonus_Value();
        else if ( COLLECTION_TYPE == "Charms")
            CollectionBonus.Set_Drop_Silver_Coin_Bonus_Value();
    }    

	// This just sets all the text messages that are displayed in the collection menu
    public void Set_Messages(){        

        // The pref key set here is where Update_Tier_Status saves the tier; a type not matched for
        // the current game type leaves the key and messages unset.
        if (GameState.game_type == "Christmas"){
	        if ( COLLECTION_TYPE == "Figurines"){
	            m_bonus_pref_string = "figs_cbonus";
                m_bonus_message = "Coins regenerate faster.\nHigher tiers give even faster\nregeneration.";
	            // TRINKET_VALUE is read once here, so the sell text keeps the value in place when
	            // Set_Messages runs.
	            m_sell_message = "Sell 1 Figurine for " + TRINKET_VALUE + " Coins.";
	        } 
			else if ( COLLECTION_TYPE == "Bells"){
	            m_bonus_pref_string = "bells_cbonus";
                m_bonus_message = "Coin Walls stay up longer.\nHigher tiers make Coin Walls\nstay up even longer.";
	            m_sell_message = "Sell 1 Bell for " + TRINKET_VALUE + " Coins.";
	        } 
			else if ( COLLECTION_TYPE == "Santa Suit"){
	            m_bonus_pref_string = "suit_cbonus";
                m_bonus_message = "Get extra Coins whenever\na Special Coin drops.  Higher tiers\ngive even more Coins.";
	            m_sell_message = "Sell 1 Santa Suit for " + TRINKET_VALUE + " Coins.";
	        } 
			else if ( COLLECTION_TYPE == "Christmas Trees"){
	            m_bonus_pref_string = "trees_cbonus";
                m_bonus_message = "Special Coins and Prizes appear\nmore often.  Higher tiers make\nthem appear even more often.";
	            m_sell_message = "Sell 1 Christmas Tree for " + TRINKET_VALUE + " Coins.";
	        } 
			else if ( COLLECTION_TYPE == "Wreaths"){
	            m_bonus_pref_string = "wreaths_cbonus";
                // The flag picks which of two bonus wordings is shown; the bonus key stays the
                // same.
                if (ABVariables.m_using_new_collection_bonus_values)
                    m_bonus_message = "Sometimes you get the Prizes and\nSpecial Coins that fall off the sides.\nHigher tiers increase the chance.";
                else
                    m_bonus_message = "You get the Prizes that fall off\nthe sides.  Higher tiers give a\nchance to save Special Coins too.";
	            m_sell_message = "Sell 1 Wreath for " + TRINKET_VALUE + " Coins.";
	        } 
			else if ( COLLECTION_TYPE == "Stars"){
	            m_bonus_pref_string = "stars_cbonus";
                m_bonus_message = "Increase Coin regeneration\nlimit.  Higher tiers increase the\nlimit even more.";
	            m_sell_message = "Sell 1 Star for " + TRINKET_VALUE + " Coins.";
	        } 
			else if ( COLLECTION_TYPE == "Presents"){
	            m_bonus_pref_string = "presents_cbonus";
                m_bonus_message = "Increase Coin Shower Coins.\nHigher tiers will increase the\nCoins even more.";
	            m_sell_message = "Sell 1 Present for " + TRINKET_VALUE + " Coins.";
	        } 
			else if ( COLLECTION_TYPE == "Ornaments"){
	            m_bonus_pref_string = "orns_cbonus";
                m_bonus_message = "Special Coins and Prizes give more XP.\nHigher tiers will give even\nmore XP.";
	            m_sell_message = "Sell 1 Ornament for " + TRINKET_VALUE + " Coins.";
	        }
			else if ( COLLECTION_TYPE == "Sugar Cookies"){
	            m_bonus_pref_string = "sugck_cbonus";
                if (ABVariables.m_using_new_collection_bonus_values)
                    m_bonus_message = "Extra Coins appear after\na Giant Coin appears. More\nCoins appear at higher tiers.";
                else
                    m_bonus_message = "A new prize will appear whenever you\ncollect a Giant Coin. Higher tiers make\nthe prize start closer to you.";
	            m_sell_message = "Sell 1 Sugar Cookie for " + TRINKET_VALUE + " Coins.";
	        } 
			else if ( COLLECTION_TYPE == "Candles"){
	            m_bonus_pref_string = "candles_cbonus";
                m_bonus_message = "Blizzards get stronger.\nHigher tiers increase the\nstrength even more.";
	            m_sell_message = "Sell 1 Candle for " + TRINKET_VALUE + " Coins.";
	        }
		}

		else if (GameState.game_type == "Valentines"){
			if ( COLLECTION_TYPE == "Flowers"){
				m_bonus_pref_string = "flowers_cbonus";
                m_bonus_message = "Coins regenerate faster.\nHigher tiers give even faster\nregeneration.";
				m_sell_message = "Sell Flowers for " + TRINKET_VALUE + " Coins.";
			} 
			else if ( COLLECTION_TYPE == "Bears"){
				m_bonus_pref_string = "bears_cbonus";
                m_bonus_message = "Coin Walls stay up longer.\nHigher tiers make Coin Walls\nstay up even longer.";
				m_sell_message = "Sell Bear for " + TRINKET_VALUE + " Coins.";
			} 
			else if ( COLLECTION_TYPE == "Bracelets"){
				m_bonus_pref_string = "bracelets_cbonus";
                m_bonus_message = "Get extra Coins whenever\na Special Coin drops.  Higher tiers\ngive even more Coins.";
				m_sell_message = "Sell Bracelet for " + TRINKET_VALUE + " Coins.";
			} else if ( COLLECTION_TYPE == "Hearts"){
				m_bonus_pref_string = "hearts_cbonus";
                m_bonus_message = "Special Coins and Prizes appear\nmore often.  Higher tiers make\nthem appear even more often.";
				m_sell_message = "Sell Heart for " + TRINKET_VALUE + " Coins.";
			} else if ( COLLECTION_TYPE == "Roses"){
				m_bonus_pref_string = "roses_cbonus";
                if (ABVariables.m_using_new_collection_bonus_values)
                    m_bonus_message = "Extra Coins appear after\na Giant Coin appears. More\nCoins appear at higher tiers.";
                else
                    m_bonus_message = "A new prize will appear whenever you\ncollect a Giant Coin. Higher tiers make\nthe prize start closer to you.";
				m_sell_message = "Sell Rose for " + TRINKET_VALUE + " Coins.";
			} else if ( COLLECTION_TYPE == "Chocolates"){
				m_bonus_pref_string = "chocolates_cbonus";
                m_bonus_message = "Increase Coin regeneration\nlimit.  Higher tiers increase the\nlimit even more.";
				m_sell_message = "Sell Chocolate for " + TRINKET_VALUE + " Coins.";
			} else if ( COLLECTION_TYPE == "Rings"){
				m_bonus_pref_string = "rings_cbonus";
				m_bonus_message = "Increase Coin Shower Coins.\nHigher tiers will increase the\nCoins even more.";
				m_sell_message = "Sell Ring for " + TRINKET_VALUE + " Coins.";
			} else if ( COLLECTION_TYPE == "Candies"){
				m_bonus_pref_string = "candies_cbonus";
				m_bonus_message = "Special Coins and Prizes give more XP.\nHigher tiers will give even\nmore XP.";
				m_sell_message = "Sell Candy for " + TRINKET_VALUE + " Coins.";
			} else if ( COLLECTION_TYPE == "Charms"){
				m_bonus_pref_string = "charms_cbonus";
				m_bonus_message = "New Coins will sometimes\nchange to Rose Coins.\nHigher tiers increase the chance.";
				m_sell_message = "Sell Charm for " + TRINKET_VALUE + " Coins.";
			}
		}
        else if (GameState.game_type == "Easter")
            if (COLLECTION_TYPE == "EggsOne")
            {
                m_bonus_pref_string = "eggsone_cbonus";
                m_bonus_message = "Coins regenerate faster.\nHigher tiers give even faster\nregeneration.";
                m_sell_message = "Sell Egg for " + TRINKET_VALUE + " Coins.";
            }
            else if (COLLECTION_TYPE == "ChocoBunny")
            {
                m_bonus_pref_string = "chocobunny_cbonus";
                m_bonus_message = "Coin Walls stay up longer.\nHigher tiers make Coin Walls\nstay up even longer.";
                m_sell_message = "Sell Chocolate Bunny for " + TRINKET_VALUE + " Coins.";
            }
            else if (COLLECTION_TYPE == "Tulips")
            {
                m_bonus_pref_string = "tulips_cbonus";
                m_bonus_message = "Get extra Coins whenever\na Special Coin drops.  Higher tiers\ngive even more Coins.";
                m_sell_message = "Sell Tulip for " + TRINKET_VALUE + " Coins.";
            }
            else if (COLLECTION_TYPE == "Basket")
            {
                m_bonus_pref_string = "basket_cbonus";
                m_bonus_message = "Special Coins and Prizes appear\nmore often.  Higher tiers make\nthem appear even more often.";
                m_sell_message = "Sell Basket for " + TRINKET_VALUE + " Coins.";
            }
            else if (COLLECTION_TYPE == "EasterBunny")
            {
                m_bonus_pref_string = "easterbunny_cbonus";
                if (ABVariables.m_using_new_collection_bonus_values)
                    m_bonus_message = "Sometimes you get the Prizes and\nSpecial Coins that fall off the sides.\nHigher tiers increase the chance.";
                else
                    m_bonus_message = "You get the Prizes that fall off\nthe sides.  Higher tiers give a\nchance to save Special Coins too.";
                m_sell_message = "Sell Easter Bunny for " + TRINKET_VALUE + " Coins.";
            }
            else if (COLLECTION_TYPE == "EggsTwo")
            {
                m_bonus_pref_string = "eggstwo_cbonus";
                m_bonus_message = "Increase Coin regeneration\nlimit.  Higher tiers increase the\nlimit even more.";
                m_sell_message = "Sell Egg for " + TRINKET_VALUE + " Coins.";
            }
            else if (COLLECTION_TYPE == "ChocoBell")
            {
                m_bonus_pref_string = "chocobell_cbonus";
                m_bonus_message = "Increase Coin Shower Coins.\nHigher tiers will increase the\nCoins even more.";
                m_sell_message = "Sell Chocolate Bell for " + TRINKET_VALUE + " Coins.";
            }
            else if (COLLECTION_TYPE == "EasterHat")
            {
                m_bonus_pref_string = "easterhat_cbonus";
                m_bonus_message = "Special Coins and Prizes give more XP.\nHigher tiers will give even\nmore XP.";
                m_sell_message = "Sell Easter Hat for " + TRINKET_VALUE + " Coins.";
            }
            else if (COLLECTION_TYPE == "Chicks")
            {
                m_bonus_pref_string = "chicks_cbonus";
                if (ABVariables.m_using_new_collection_bonus_values)
                    m_bonus_message = "Extra Coins appear after\na Giant Coin appears. More\nCoins appear at higher tiers.";
                else
                    m_bonus_message = "A new prize will appear whenever you\ncollect a Giant Coin. Higher tiers make\nthe prize start closer to you.";
                m_sell_message = "Sell Chick for " + TRINKET_VALUE + " Coins.";
            }
    }  
}
