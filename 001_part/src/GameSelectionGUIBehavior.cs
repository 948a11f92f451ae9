/*
 * Drives the seasonal machine selection screen: every frame it finds the game model nearest the
 * camera, derives a game type from that model's name and, only when that model changes, rewrites
 * the stats texts and shows that machine's UI. Touch presses and releases are raycast against
 * buttons, so releasing on the pressed start button opens the Loading scene, and the buy buttons
 * start a purchase. The Easter and Valentines machines are locked or unlocked from stored XP,
 * free-unlock flags and purchase prefs. The closestGameModelChanged flag is shared state:
 * UpdateClosestGameModelReference sets or clears it first, and UpdateStats and UpdateGameLogo
 * return early while it is false.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameSelectionGUIBehavior : MonoBehaviour {

    public TextMesh coinsTextAmount;
    public TextMesh levelTextAmount;
    public TextMesh prizeCollectionTextAmount;
    public TextMesh totalGCCoinsTextAmount;
    public TextMesh totalXPTextAmount;
    public TextMesh totalLevelTextAmount;
    public TextMesh coinRegenOfflineAmount;
    public TextMesh coinRegenOnlineAmount;

    /// <summary>
    /// Entries are shown only when their name contains the current game type, and hidden otherwise.
    /// </summary>
    public GameObject[] machine_specific_uis;
    public GameObject[] machine_specific_buttons;
    public GameObject[] locked_machine_objects;
    public TextMesh locked_machine_text;

    private bool is_easter_machine_locked = false;
    private bool is_valentines_machine_locked = false;

    public GameObject valentine_icon;
    public GameObject easter_icon;
    public GameObject christmas_icon;
    public GameSelectionGameModelRotatorBehavior m_model_rotator;

	//New buttons;
	public GameObject distributePointsButton;
	public GameObject distributePointsBackButton;
	public GameObject easter_button;
	public GameObject[] easter_locked_objects;
	public GameObject valentine_button;
	public GameObject[] valentine_locked_objects;
	
	public GameObject buy_it_now_valentines_button;
	public GameObject buy_it_now_easter_button;
	/// <summary>
	/// Taken from the start-button bundle; a press is routed by the current game type instead of by
	/// season.
	/// </summary>
	private GameObject buy_it_now_button;
	
	public GameObject variable_selection_parent;
	private GameSelectionStartButton m_start_buttons;

	public GameObject pointDistributionPopup;
	public bool pointDistributionPopupIsDisplaying; //public so that input can know if they can move or not.

    /// <summary>
    /// Despite its name, this holds a Time.time stamp, not an elapsed duration; the arrow logic
    /// subtracts it from the current time.
    /// </summary>
    public float timeSinceUserLastSwiped;
    /// <summary>
    /// Arrows appear after 3 seconds without a swipe, then toggle every 0.8 seconds.
    /// </summary>
    private float timeElapsedToShowArrows = 3.0f;
    private float timeBetweenBlinks = 0.8f;
    private float timeSinceLastBlink;

    public GameObject audioSource;

    public GameObject[] arrowObjects;

    /// <summary>
    /// 0 means arrows hidden while waiting for idle time, 1 means arrows shown, and 2 means arrows
    /// hidden during a blink.
    /// </summary>
    private int arrowState;

    private GameObject playButton;
    private GameObject closestGameModel;

    [System.NonSerialized]
    public bool closestGameModelChanged;

    /// <summary>
    /// The nearest model's name with its last five characters removed, compared with "Christmas",
    /// "Valentines" and "Easter" and used to build pref keys.
    /// </summary>
    private string closestGameModelGameType;

    private GameObject last_button_touched;

    private int tj_points_user_can_spend;
    private int cp_points_user_can_spend;

    private bool show_hide_flag_tj_button = false;
    private bool show_hide_flag_cp_button = false;

    //my preference storage script.
    private PersistentGameSelected gameselected;
    public GameObject GAMESELECTED_PREFAB;

    /// <summary>
    /// These are floats so that the division in UpdateStats is not integer division; GetPrizeStats
    /// overwrites both before they are read.
    /// </summary>
    float current_num_prizes = 2;
    float total_num_prizes = 3;

    // Use this for initialization
    public virtual void Start ()
    {
        // When the bundle is null, m_start_buttons stays null and UpdateGameLogo falls back to the
        // machine_specific_buttons array and a play button found by name.
        AssetBundle start_button_bundle = ABVariables.START_BUTTON_ASSET.Value;
            
        if(start_button_bundle != null)
        {
            GameObject button_parent_container = Utility.instantiate_child_to_parent(start_button_bundle.mainAsset as GameObject, variable_selection_parent, false, false, false);
            m_start_buttons = button_parent_container.GetComponent(typeof(GameSelectionStartButton)) as GameSelectionStartButton;
            if(m_start_buttons != null)
            {
                playButton = m_start_buttons.m_start_machine_button;
                buy_it_now_button = m_start_buttons.m_locked_machine_button;
            }
        }
        // Reuses an existing instantiated copy (Unity appends "(Clone)" to instantiated names)
        // before creating a new one from the prefab.
        GameObject gameSelectedObject = GameObject.Find("PersistentGameSelected(Clone)");
        if(!gameSelectedObject) 
            gameSelectedObject = (GameObject)Instantiate(GAMESELECTED_PREFAB);
        gameselected = ((PersistentGameSelected)gameSelectedObject.GetComponent("PersistentGameSelected"));
        if (!gameselected)
            Debug.Log("Could not find PersistentGameSelected");

        // Starts the idle timer so the arrows first appear three seconds after the scene starts.
        timeSinceUserLastSwiped = Time.time;

            //Check if lock
            check_free_unlock_easter();
            check_free_unlock_valentines();
            // The lock checks come after the free-unlock checks because they read the
            // free_easter_machine and free_valentines_machine keys those checks just wrote.
            lock_easter_machine();
            lock_valentine_machine();

        // Runs one frame's work at once; closestGameModel starts null, so any model found here
        // counts as a change and the stats and logo get filled in.
        UpdateClosestGameModelReference();
        UpdateStats();
        UpdateGameLogo();
        CheckForButtonPresses();
        UpdateArrowBlinking();

        StartCoroutine(timed_update());

        MetricsJavascriptInformationConverter.advance_state(Application.loadedLevelName);

        if(Platforms.IsAmazonUnlocked)
        {
            Destroy(buy_it_now_valentines_button);
            Destroy(buy_it_now_easter_button);
        }
	}

    // Update is called once per frame
    public virtual void Update ()
    {
        // The order matters: the first call sets or clears closestGameModelChanged, and the stats
        // and logo updates read that flag in the same frame.
        UpdateClosestGameModelReference();
        UpdateStats();
        UpdateGameLogo();
        CheckForButtonPresses();
        UpdateArrowBlinking();
    }

    public virtual void RefreshSelectionScreenFromUnlock(string machine)
    {
        lock_easter_machine();
        lock_valentine_machine();

        UpdateClosestGameModelReference();
        // The flag is set after the reference update because that call clears it when the nearest
        // model is unchanged, and that would skip the logo refresh.
        closestGameModelChanged = true;
        UpdateGameLogo();
    }

    /// <summary>
    /// Example: after a swipe stamped at t=10, state 0 keeps the arrows hidden until t=13, state 1
    /// shows them until t=13.8, state 2 hides them until t=14.6, and so on; a newer swipe stamp
    /// sends it back to state 0.
    /// </summary>
    public virtual void UpdateArrowBlinking()
    {
        if(arrowState == 0)
        {
            foreach( GameObject _obj in arrowObjects ) _obj.active = false;

            if(Time.time - timeSinceUserLastSwiped >= timeElapsedToShowArrows)
                arrowState = 1;
            
            timeSinceLastBlink = Time.time;
        }
        else if(arrowState == 1)
        {
            if(Time.time - timeSinceUserLastSwiped < timeElapsedToShowArrows)
                arrowState = 0;

            if(Time.time - timeSinceLastBlink >= timeBetweenBlinks)
            {
                timeSinceLastBlink = Time.time;
                arrowState = 2;
            }

            foreach( GameObject _obj in arrowObjects ) _obj.active = true;
        }
        else if(arrowState == 2)
        {
            if(Time.time - timeSinceUserLastSwiped < timeElapsedToShowArrows)
                arrowState = 0;

            if(Time.time - timeSinceLastBlink >= timeBetweenBlinks)
            {
                timeSinceLastBlink = Time.time;
                arrowState = 1;
            }

            foreach( GameObject _obj in arrowObjects ) _obj.active = false;
        }
    }

    /// <summary>
    /// Tracks one touch: the object hit on touch-began is remembered, the action fires only if the
    /// touch ends on that same object, and during other phases the hovered object is followed so
    /// the start buttons can change their pressed look.
    /// </summary>
    private void CheckForButtonPresses()
    {
        if(InputTools.Get_Touch_Count() > 0)
        {
            // When GameState.testing_in_editor is set, Input.GetTouch is skipped and a default
            // Touch is passed to InputTools.
            Touch touch = new Touch();
            if(!GameState.testing_in_editor)
            {
                touch = Input.GetTouch(0);
            }

			Ray ray = Camera.main.ScreenPointToRay((Vector3)InputTools.Get_Position(touch));
            RaycastHit hit = new RaycastHit();

            if(InputTools.Phase_is_Began(touch))
            {
                if(InputTools.Raycast_Hit_Something(touch))
                {
                    last_button_touched = InputTools.hit_object;
                    if(m_start_buttons != null)
                        m_start_buttons.button_down(last_button_touched);
                }
            }
            else if(InputTools.Phase_is_Ended(touch))
            {
                if(InputTools.Raycast_Hit_Something(touch))
                {
                    // Sliding off the pressed button before release cancels the action, but
                    // button_up is still sent for the button that was pressed.
                    if(last_button_touched == InputTools.hit_object)
                        DoButtonAction(last_button_touched);
                    if(m_start_buttons != null)
                        m_start_buttons.button_up(last_button_touched);
                }
            }
            else
            {
                // The return value is ignored; the lines below read InputTools.hit_object after
                // this raycast.
                InputTools.Raycast_Hit_Something(touch);

                if(last_button_touched != InputTools.hit_object && m_start_buttons != null)
                    m_start_buttons.button_changed(InputTools.hit_object);
                    
                last_button_touched = InputTools.hit_object;
            }
        }
    }

    /// <summary>
    /// The seasonal buy buttons map straight to their purchase, while the generic buy button from
    /// the bundle picks a purchase from the current game type; for any other type it does nothing.
    /// </summary>
    private void DoButtonAction(GameObject button_pressed)
    {
		Debug.Log(button_pressed.name + "  button_pressed.name ");
        if(button_pressed == playButton)
        {
            load_closest_icon();
        }
		else if(button_pressed == buy_it_now_easter_button){
			easter_buy_it_now();
		}
		else if(button_pressed == buy_it_now_valentines_button){	
			valentines_buy_it_now();
		}
        else if(button_pressed == buy_it_now_button)
        {
            if(closestGameModelGameType == "Easter")
            {
                easter_buy_it_now();
            }
            else if(closestGameModelGameType == "Valentines")
            {
                valentines_buy_it_now();
            }
        }
    }

    /// <summary>
    /// Removes the in-game UI's screen-change handler, stores the current game type on the
    /// PersistentGameSelected component, sends the MachineOpened metric, announces the scene
    /// unload, then loads the Loading scene.
    /// </summary>
    private void load_closest_icon()
    {
		if(GameState.ingameui_script)
			ScreenManager.on_screen_change_event -= GameState.ingameui_script.on_screen_change_event;

        gameselected.game_selected = closestGameModelGameType;
        MetricsJavascriptInformationConverter.machine_name = gameselected.game_selected;
        MetricsJavascriptInformationConverter convert = new MetricsJavascriptInformationConverter();
        convert.add_param("Machine", Application.loadedLevelName);
        convert.track_event("MachineOpened", "Stats", "Machine", gameselected.game_selected);

        SceneUnloadNotifier.on_scene_unload();
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Returns true when the rotator's local Y angle lies within 7 degrees of any of the three icon
    /// positions; for example, an icon position of 120 accepts angles from 113 to 127.
    /// </summary>
    private bool did_not_moved_too_far()
    {
        float ERROR_MARGIN = 7;
        if(m_model_rotator.transform.localEulerAngles.y >= m_model_rotator.CHRISTMAS_ICON_POS_Y - ERROR_MARGIN && m_model_rotator.transform.localEulerAngles.y <= m_model_rotator.CHRISTMAS_ICON_POS_Y + ERROR_MARGIN)
        {
            return true;
        }
        if(m_model_rotator.transform.localEulerAngles.y >= m_model_rotator.VALENTINE_ICON_POS_Y - ERROR_MARGIN && m_model_rotator.transform.localEulerAngles.y <= m_model_rotator.VALENTINE_ICON_POS_Y + ERROR_MARGIN)
        {
            return true;
        }
        if(m_model_rotator.transform.localEulerAngles.y >= m_model_rotator.EASTER_ICON_POS_Y - ERROR_MARGIN && m_model_rotator.transform.localEulerAngles.y <= m_model_rotator.EASTER_ICON_POS_Y + ERROR_MARGIN)
        {
            return true;
        }
        return false;
    }

    private void UpdateClosestGameModelReference()
    {
        GameSelectionCameraBehavior cameraScript = ((GameSelectionCameraBehavior)Camera.main.GetComponent(typeof(GameSelectionCameraBehavior)));
        if(!cameraScript)
        {
            Debug.Log("Could not get script.");
        }
        else
        {
            GameObject newClosestGameModel = cameraScript.FindClosestGameModelToCamera();
            if(newClosestGameModel != closestGameModel)
            {
                closestGameModel = newClosestGameModel;
                closestGameModelChanged = true;
                // Example: a model named "EasterModel" gives "Easter". A name shorter than five
                // characters makes Substring throw.
                closestGameModelGameType = closestGameModel.name.Substring(0, closestGameModel.name.Length - 5);
            }
            else
            {
                closestGameModelChanged = false;
            }
        }
    }

    /// <summary>
    /// Only runs on a change of nearest model. Name matching uses Contains, so a type string found
    /// anywhere in an object's name selects it.
    /// </summary>
    private void UpdateGameLogo()
    {
        if(!closestGameModelChanged) return;

        for(int ctr = 0; ctr < machine_specific_uis.Length; ctr++)
		{
			if(machine_specific_uis[ctr].name.Contains(closestGameModelGameType))
				machine_specific_uis[ctr].SetActive(true);
			else
				machine_specific_uis[ctr].SetActive(false);
		}

        if(m_start_buttons != null)
        {
            // With bundle buttons, the start button is enabled only when GameState reports the
            // machine as unlocked.
            m_start_buttons.enable_start_button(!GameState.is_machine_locked());
        }
        else
        {
            for(int ctr = 0; ctr < machine_specific_buttons.Length; ctr++)
			{
				if(machine_specific_buttons[ctr].name.Contains(closestGameModelGameType))
					machine_specific_buttons[ctr].SetActive(true);
				else
					machine_specific_buttons[ctr].SetActive(false);
			}
            // Keeps the previous playButton if no "<type>PlayButton" object exists in the scene.
            GameObject temp = GameObject.Find(closestGameModelGameType + "PlayButton");
            if(temp != null)
                playButton = temp;
        }
    }

    /// <summary>
    /// Waits rate × 20 steps of 3 seconds each, that is rate × 60 seconds, before forcing a stats
    /// refresh; with an offline rate of 2 that is 40 waits, or 120 seconds. The rate is read again
    /// at each loop check, so changing machines during a wait changes the bound.
    /// </summary>
    private IEnumerator timed_update()
    {
        while(true)
        {
            for(int ctr = 0; ctr < (CollectionBonus.get_offline_regen_rate(closestGameModelGameType) * 20); ctr++)
            {
                yield return new WaitForSeconds(3);
            }

            closestGameModelChanged = true;

            UpdateStats();
        }
    }

    public virtual void OnApplicationPause(bool paused)
    {
        // On resume the flag is forced so UpdateStats recomputes the coins instead of returning
        // early.
        if(!paused)
        {
            closestGameModelChanged = true;
            UpdateStats();
        }
    }

public virtual void UpdateStats()
{
    if(!closestGameModelChanged) return;

	// GameState.game_type is read further down to pick the starting-coin index and the regen
	// texts.
	GameState.game_type = closestGameModelGameType;

    CollectionBonus.Set_All_Bonus_Indexes();

    int current_xp_local = sTools.Get_Pref(closestGameModelGameType + "_current_xp", 0);
    int level = ConvertXpToLevel(current_xp_local);
    levelTextAmount.text = level.ToString();
	
	CollectionBonus.Set_Current_Coin_Regeneration_Index();
    
    // Christmas and any other type use index 0, Valentines uses 1 and Easter uses 2.
    int index = 0;
    if(GameState.game_type == "Valentines") index = 1;
    else if(GameState.game_type == "Easter") index = 2;
	
	int coins = GameState.m_starting_coins[index];
	
	// Shown coins are the regen-earned coins plus the stored total; the starting coins are used
	// only when no total is stored yet.
	int current_coins = GameState.calculate_coins_gained_from_regen_rate(GameState.game_type) + sTools.Get_Pref(closestGameModelGameType + "_total_coins", coins);
	
    coinsTextAmount.text = current_coins.ToString();

    int total_current_xp = 0;
    total_current_xp += sTools.Get_Pref("Christmas_current_xp", 0);
    total_current_xp += sTools.Get_Pref("Valentines_current_xp", 0);
    total_current_xp += sTools.Get_Pref("Easter_current_xp", 0);

    totalXPTextAmount.text = total_current_xp.ToString();

    // Unlike the XP sum above, these reads default to 1 XP; the total level is the sum of the
    // three machines' levels.
    int total_level = ConvertXpToLevel(sTools.Get_Pref("Christmas_current_xp", 1));
    total_level += ConvertXpToLevel(sTools.Get_Pref("Valentines_current_xp", 1));
    total_level += ConvertXpToLevel(sTools.Get_Pref("Easter_current_xp", 1));

    totalLevelTextAmount.text = total_level.ToString();

    // Updates the js. (Must be before prize_collection_percent assignment and prizeCollectionTextAmount assignments.)
    MetricsJavascriptInformationConverter.player_level = level;
    MetricsJavascriptInformationConverter.coin_balance = current_coins;

    // Must run before the percentage below, which divides the two values it sets.
    GetPrizeStats();

    // The result is cut to one digit after the dot: 120 of 216 gives "55.55556", shown as "55.5%";
    // a whole value such as 50 has no dot and stays "50".
    string prize_collection_percent = ((current_num_prizes / total_num_prizes) * 100).ToString();
    int dot_index = prize_collection_percent.IndexOf(".");
    if(dot_index > 0)
        prizeCollectionTextAmount.text = prize_collection_percent.Substring(0, dot_index + 2);
    else
        prizeCollectionTextAmount.text = prize_collection_percent;

    prizeCollectionTextAmount.text += "%";

    // Freemium
    coinRegenOfflineAmount.text = "1 coin per " + CollectionBonus.get_offline_regen_rate(GameState.game_type) + " min.";
    coinRegenOnlineAmount.text = "1 coin per " + CollectionBonus.get_online_regen_rate(GameState.game_type) + " sec.";
}

	/// <summary>
	/// The level comes back through Progression's static state, so each call overwrites
	/// Progression.current_level with the level for the XP passed in.
	/// </summary>
	private int ConvertXpToLevel(int current_xp)
    {
        Progression.Loading_Determine_Level_And_Level_Reqs(current_xp);

		return Progression.current_level;
    }

    private void GetPrizeStats()
    {
        int lines = 4;
        int cols = 6;
        int sets = 9;

        current_num_prizes = 0;
        if(closestGameModelGameType == "Christmas") sets = 10;

        for(int ctr = 0; ctr < (sets * lines); ++ctr)
        {
            string prize_name = closestGameModelGameType + "_collectable" + (ctr / lines) + "" + (ctr % lines);

            int fragments = sTools.Get_Pref(prize_name, 0);
            if(fragments > 6) fragments = 6; // Sometime, a prize has more than 6 fragments. This corrects that.

            current_num_prizes += fragments;
        }

        total_num_prizes = lines * sets * cols;
    }


    /// <summary>
    /// Offline it shows the no-internet popup; in the Unity editor it sends
    /// unlock_machine("Easter") to the JS proxy object; elsewhere it asks the IAP script to buy
    /// "easter" if purchasing is allowed.
    /// </summary>
    public virtual void easter_buy_it_now(){

        if(!NetworkStateManager.isConnected){
            PopupMessage.instance.show_no_internet_message();
        }
        else if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            GameObject IAPObject = SeasonsIAP.get_js_proxy();
            if(IAPObject != null)
            {
                IAPObject.SendMessage("unlock_machine","Easter");
            }
        }
        else
        {
            if(GameState.IAP_script.can_press_purchase_button())
            {
                GameState.IAP_script.purchase_item("easter");
            }
        }
    }
    /// <summary>
    /// Same flow as easter_buy_it_now, using "Valentines" for the editor proxy and "valentines" for
    /// the purchase.
    /// </summary>
    public virtual void valentines_buy_it_now(){

        if(!NetworkStateManager.isConnected){
            PopupMessage.instance.show_no_internet_message();
        }
        else if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            GameObject IAPObject = SeasonsIAP.get_js_proxy();
            if(IAPObject != null)
            {
                IAPObject.SendMessage("unlock_machine","Valentines");
            }
        }
        else
        {
            if(GameState.IAP_script.can_press_purchase_button())
            {
                GameState.IAP_script.purchase_item("valentines");
			}
        }

    }


	/// <summary>
	/// Easter unlocks when the Valentines XP reaches level 50, the free flag is 1 or the IAB_easter
	/// pref is 1. Unlocking destroys the lock overlays and the buy button, saves
	/// Easter_machine_unlocked and shows easter_button; otherwise the button is hidden.
	/// </summary>
	public virtual void lock_easter_machine()
	{

		// Despite its name, this holds the free_easter_machine flag written by
		// check_free_unlock_easter.
		int diff_in_machine_levels = sTools.Get_Pref("free_easter_machine", 0);

        int level_requirement = ConvertXpToLevel(sTools.Get_Pref("Valentines_current_xp", 1));
        if((level_requirement >= 50) || diff_in_machine_levels == 1 || sTools.Get_Pref("IAB_easter", 0) == 1)
		{
			//Destroy painted over band.
            for(int i =0; i < easter_locked_objects.Length; i++)
                Destroy(easter_locked_objects[i]);

            GameState.is_easter_locked = false;
			PlayerPrefs.SetInt("Easter_machine_unlocked", 1);
			is_easter_machine_locked = false;
			Destroy (buy_it_now_easter_button);
			easter_button.SetActive(true);
		}
		else
		{
			GameState.is_easter_locked = true;
			is_easter_machine_locked = true;	
			easter_button.SetActive(false);
		}
	}

	/// <summary>
	/// Valentines unlocks when the Christmas XP reaches level 50, the free flag is 1 or the
	/// IAB_valentine pref is 1, with the same effects as lock_easter_machine.
	/// </summary>
	public virtual void lock_valentine_machine()
	{
		int diff_in_machine_levels = sTools.Get_Pref("free_valentines_machine", 0);

        int level_requirement = ConvertXpToLevel(sTools.Get_Pref("Christmas_current_xp", 1));

		if ( (level_requirement >= 50) || diff_in_machine_levels == 1  || sTools.Get_Pref("IAB_valentine", 0) == 1)
		{
            for(int i = 0; i < valentine_locked_objects.Length; i++)
                Destroy(valentine_locked_objects[i]);

            GameState.is_valentines_locked = false;
            PlayerPrefs.SetInt("Valentines_machine_unlocked", 1);
			is_valentines_machine_locked = false;
			Destroy(buy_it_now_valentines_button);
			valentine_button.SetActive(true);
		}
		else
		{
			GameState.is_valentines_locked = true;
            is_valentines_machine_locked = true;
			valentine_button.SetActive(false);
		}
	}

	/// <summary>
	/// Any Easter XP above zero sets free_easter_machine to 1, which lock_easter_machine reads
	/// under the same key name and counts as a reason to unlock; no XP resets it to 0.
	/// </summary>
	public virtual void check_free_unlock_easter()
	{
		int check_easter_level = sTools.Get_Pref("Easter_current_xp", 0);
		if(check_easter_level > 0)
		   PlayerPrefs.SetInt("free_easter_machine", 1);
		else 
		   PlayerPrefs.SetInt("free_easter_machine", 0);
	}

	/// <summary>
	/// Same rule for Valentines XP and the free_valentines_machine key.
	/// </summary>
	public virtual void check_free_unlock_valentines()
	{
		int check_valentines_level = sTools.Get_Pref("Valentines_current_xp", 0);
		if(check_valentines_level > 0)
			PlayerPrefs.SetInt("free_valentines_machine", 1);
		 else 
			PlayerPrefs.SetInt("free_valentines_machine", 0);
	}

}
