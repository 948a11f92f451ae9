/*
 * Tracks the prize objects ("trinkets") dropped into play, keeps per-game-type collection counts
 * in PlayerPrefs, and drives the scrolling collections menu. The spawn coroutines instantiate a
 * prefab and push it onto a_obj_trinkets_in_play_area, pushing its (set, member) Vector2 onto
 * a_indices_trinkets_in_play_area in step; Trinket_Recieved and Remove_Trinket_From_Play remove
 * entries from both arrays together. Save_Trinkets_In_Game writes those arrays to PlayerPrefs, but
 * only after Load_Trinkets_In_Game has run once. Update handles drag scrolling with momentum and
 * rubber-band bounds, and treats a touch that barely moved as a tap, which it raycasts and passes
 * to Button_Up. Start_CM disables the component, and Unlocking_Display is the place shown here
 * that enables it again.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class CollectionsManager : MonoBehaviour{
	/// <summary>
	/// Index into this array is the "set" value used in pref keys and saved trinkets; each
	/// Collection supplies A_TRINKET_PREFABS and A_COLLECTABLES_TEXT, which are indexed by member
	/// value.
	/// </summary>
	public Collection[] COLLECTIONS_ARRAY;
	public Renderer RENDERER_COLLECTIONS_TOP;
	public Renderer RENDERER_COLLECTIONS_TOP_BACK;
	public Transform TRANS_SELECTION_BOX;
	public Transform TRANS_SELECTED_LOCK_BOX;
	public Texture[] TEXTURE_LOCK_AND_TIERS;
	public GameObject PREFAB_FX_NEW_TRINKET_SPARKLE;
	public ParticleEmitter EMITTER_SPARKLE;
	public GameObject OBJ_T_SELLING_WILL_LOCK;
	public GameObject OBJ_PRIZE_INFO_AREA;
	public GameObject OBJ_PRIZE_INFO_AREA_BACKGROUND;
	public GameObject OBJ_B_SELL;
	public Transform TRANS_SELECTED_SPAWN_POINT;
	public GameObject OBJ_LINE_1_COLLECTION_BONUS;
	public TextMesh TEXT_LINE_2_BONUS_MESSAGE;
	public TextMesh TEXT_LINE_3_TRADE_MESSAGE;
	public ParticleEmitter EMITTER_PRIZES_FX;
	public GameObject OBJ_REWARD_UNLOCKED;
	public TextMesh TEXT_UNLOCKED;
	public GameObject OBJ_UNLOCKED_TEXT_BACKGROUND;
	public Transform TRANS_TRINKET_SPAWN;

	/// <summary>
	/// Indexed with 0 or 1 by Move_Sell_Area_Up (1 when a no-ads pref is set), so it needs at least
	/// two entries.
	/// </summary>
	public Transform[] ADS_SELECTED_BACKGROUND_POS_Y;
	/// <summary>
	/// Assigned in Awake to this object's own transform; scrolling and Unlocking_Display move its
	/// localPosition.y.
	/// </summary>
	Transform TRANS_COLLECTIONS_MENU;
	/// <summary>
	/// Set on touch release from the last two-frame delta, decayed each frame by Scrolling, and
	/// zeroed by Scrolling whenever any touch is down.
	/// </summary>
	float m_scrolling_momentum = 0;
	/// <summary>
	/// Members per set; pref keys, the random member pick and the text mesh indices are all derived
	/// from it.
	/// </summary>
	int COLLECTION_SIZE = 4;
	/// <summary>
	/// Dragging may go 0.6 beyond either bound (0.16 to 4.2 with these defaults); once released,
	/// Scrolling pulls the menu back inside at RETURN_SPEED units per second.
	/// </summary>
	public float COLLECTION_SCROLL_BOUNDRY_MIN_Y = 0.76f;
	public float COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.6f;
	float RETURN_SPEED = 2.5f;
	/// <summary>
	/// Number of Trinket_Recieved coroutines still in their 2 second wait; the prize emitter is
	/// switched off only when this falls back to 0.
	/// </summary>
	int m_prizes_recieved_queue = 0;
	GameObject m_object_being_displayed;
	Collection m_collection_script_of_object_being_displayed;
	/// <summary>
	/// Three-frame position history; the scroll delta spans two frames, from
	/// position_frame_before_last to position_this_frame.
	/// </summary>
	Vector2 position_frame_before_last = new Vector2(0,0);
	Vector2 position_last_frame = new Vector2(0,0);
	Vector2 position_this_frame = new Vector2(0,0);
	bool m_unlocking_display = false;
	int m_index_getting_unlocked;
	float m_delta_y_position_total_this_touch = 0;
	/// <summary>
	/// Screen-space threshold that serves two checks: a two-frame delta above it starts drag
	/// scrolling, and a touch whose accumulated movement stays at or below it counts as a tap.
	/// </summary>
	float m_max_delta_y_for_button_press = 11;
	bool m_scrolling = false;


	/// <summary>
	/// In this class only WREATH_INDEX is read, by the Christmas reroll in Spawn_Random_Trinket.
	/// </summary>
	int SUGAR_COOKIES_INDEX = 8;
	// Xmas
	int FIGURINES_INDEX = 3;
	int SANTA_SUIT_INDEX = 5;
	int TREES_INDEX = 1;
	int WREATH_INDEX = 6;
	int STARS_INDEX = 0;
	int PRESENTS_INDEX = 4;
	int CANDLES_INDEX = 9;
	int RINGS_INDEX = 6;
	int CHOCO_BUNNY_INDEX = 1;
	int TULIPS_INDEX = 2;
	int EASTER_BASKET_INDEX = 3;
	int EASTER_BUNNY_INDEX = 4;
	int CHOCO_BELL_INDEX = 6;

	// This manager will keep track of a list of prize gameobjects that are waiting to be re-launched at the
	// pan when needed
	public UnityScript.Lang.Array a_obj_trinkets_in_play_area = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array a_indices_trinkets_in_play_area = new UnityScript.Lang.Array();  // stores the costume set and whether or not its in the set

	/// <summary>
	/// Stays false until Load_Trinkets_In_Game runs; Save_Trinkets_In_Game returns early while it
	/// is false.
	/// </summary>
	bool m_loaded_saved_trinkets = false;
	// these values are taken from the trinket locations
	// the xmas trinket load min/maxs are different as they don't have box colliders
	float LOAD_MIN_X = -1.1f;
	float LOAD_MAX_X = 1.1f;
	float LOAD_MIN_Y = -0.5f;
	float LOAD_MAX_Y = 1.5f;
	float LOAD_MIN_Z = -2.4f;
	float LOAD_MAX_Z = 1.6f;

	/// <summary>
	/// Picks a set uniformly from COLLECTIONS_ARRAY and a member from 0 to COLLECTION_SIZE-1 (the
	/// int Range maximum is exclusive). For Christmas or Easter with giant_coin_bonus, the spawn
	/// point is shifted back in z and up in y by a tenth of the bonus multiplier; for example, a
	/// multiplier of 5 gives a shift of 0.5.
	/// </summary>
	public virtual IEnumerator Spawn_Random_Trinket(bool giant_coin_bonus){
		float distance_multiplier = 0;
		int new_costume_set_from_random = UnityEngine.Random.Range(0, COLLECTIONS_ARRAY.Length);
		if(GameState.game_type == "Christmas" || GameState.game_type == "Easter")
			if(giant_coin_bonus)
				distance_multiplier = CollectionBonus.Get_Current_Giant_Coin_Distance_Multiplier() * 0.1f;
		// A wreath result is rerolled with a 1 in 3 chance, and the reroll can land on the wreath
		// again. With 10 sets, the wreath chance drops from 0.1 to 0.1*(2/3) + 0.1*(1/3)*0.1 =
		// 0.07.
		if(GameState.game_type == "Christmas" && new_costume_set_from_random == WREATH_INDEX && UnityEngine.Random.Range(0, 3) == 0)
		{
			 new_costume_set_from_random = UnityEngine.Random.Range(0, COLLECTIONS_ARRAY.Length);
		}			 
		// Assumes every set has at least COLLECTION_SIZE prefabs in A_TRINKET_PREFABS.
		int new_costume_member_from_random = UnityEngine.Random.Range(0, COLLECTION_SIZE);
		GameObject trinket_prefab = COLLECTIONS_ARRAY[new_costume_set_from_random].A_TRINKET_PREFABS[new_costume_member_from_random];
		GameObject new_trinket = (GameObject)Instantiate(trinket_prefab, TRANS_TRINKET_SPAWN.position, TRANS_TRINKET_SPAWN.rotation);
		
		// slow the fall a bit
		Rigidbody trinket_rigidbody = new_trinket.rigidbody;
		float original_mass = trinket_rigidbody.mass;
		float original_drag = trinket_rigidbody.drag;
		// Heavy drag applies only during the first second. After the wait, drag becomes the
		// original value plus a bonus, not 3 plus a bonus.
		trinket_rigidbody.drag = 3;

		Transform trinket_transform = new_trinket.transform;

		Vector3 trinket_position = trinket_transform.position;
		// distance_multiplier stays 0 for other game types or without the bonus, so y and z are
		// then left unchanged.
		trinket_position.z = (trinket_position.z - distance_multiplier); 
		trinket_position.y = (trinket_position.y + distance_multiplier);
		// x is replaced outright, not offset, with a random value from -0.3 to 0.3.
		trinket_position.x = (UnityEngine.Random.Range(-0.3f, 0.3f));
		trinket_transform.position = trinket_position;

		// Prizes that define m_spawn_rotation always spawn at that fixed orientation; other
		// objects get a random rotation on all three axes.
		Prize prize_script = (Prize)new_trinket.GetComponent("Prize");
		if(prize_script)
			 trinket_transform.eulerAngles = prize_script.m_spawn_rotation;
		else
			trinket_transform.eulerAngles = new Vector3(UnityEngine.Random.Range(0,360),UnityEngine.Random.Range(0,360),UnityEngine.Random.Range(0,360));
		
		a_obj_trinkets_in_play_area.Push(new_trinket);
		a_indices_trinkets_in_play_area.Push(new Vector2(new_costume_set_from_random, new_costume_member_from_random));

		GameState.sound_script.play_character_sfx("new_prize_appears");
		GameObject new_sparkle = (GameObject)Instantiate(PREFAB_FX_NEW_TRINKET_SPARKLE, trinket_transform.position, trinket_transform.rotation);
		// Parenting makes the sparkle follow the trinket and go away when the trinket is
		// destroyed.
		new_sparkle.transform.parent = trinket_transform;
		
		GameState.pan_player_script.Spawned_First_Prize();
		yield return new WaitForSeconds(1 * GameState.unpaused_game_speed);
		
		// this will return false if the entire obj gets destroyed during it's lifetime
		if(new_trinket)
		{
			// Each unlocked initial bonus adds 0.1 mass and 0.5 drag; for example, 2 bonuses give
			// the original mass + 0.2 and the original drag + 1.0.
			trinket_rigidbody.mass = original_mass + CollectionBonus.initial_bonuses_unlocked*0.1f;
			trinket_rigidbody.drag = original_drag + CollectionBonus.initial_bonuses_unlocked*0.5f;
			new_sparkle.particleEmitter.emit = false;
		}

		// save the trinkets in play
		GameState.collections_manager_script.Save_Trinkets_In_Game();
	}

	/// <summary>
	/// Same flow as Spawn_Random_Trinket, but the set (x) and member (y) come from the caller and
	/// there is no giant coin shift. The caller must pass indices valid for COLLECTIONS_ARRAY and
	/// A_TRINKET_PREFABS, since they are cast to int and used directly.
	/// </summary>
	public virtual IEnumerator spawn_specific_trinket(Vector2 trinket){
		GameObject trinket_prefab = COLLECTIONS_ARRAY[(int)trinket.x].A_TRINKET_PREFABS[(int)trinket.y];
		GameObject new_trinket = (GameObject)Instantiate(trinket_prefab, TRANS_TRINKET_SPAWN.position, TRANS_TRINKET_SPAWN.rotation);
		
		// slow the fall a bit
		Rigidbody trinket_rigidbody = new_trinket.rigidbody;
		float original_mass = trinket_rigidbody.mass;
		float original_drag = trinket_rigidbody.drag;
		trinket_rigidbody.drag = 3;

		Transform trinket_transform = new_trinket.transform;
		Vector3 trinket_position = trinket_transform.position;
		trinket_position.x = (UnityEngine.Random.Range(-0.3f, 0.3f));
		trinket_transform.position = trinket_position;

		Prize prize_script = (Prize)new_trinket.GetComponent("Prize");
		if(prize_script)
			 trinket_transform.eulerAngles = prize_script.m_spawn_rotation;
		else
			trinket_transform.eulerAngles = new Vector3(UnityEngine.Random.Range(0,360),UnityEngine.Random.Range(0,360),UnityEngine.Random.Range(0,360));
		
		a_obj_trinkets_in_play_area.Push(new_trinket);
		// The caller's vector is stored as given; Save_Trinkets_In_Game later truncates each
		// component with an int cast.
		a_indices_trinkets_in_play_area.Push(trinket);

		GameState.sound_script.play_character_sfx("new_prize_appears");
		GameObject new_sparkle = (GameObject)Instantiate(PREFAB_FX_NEW_TRINKET_SPARKLE, trinket_transform.position, trinket_transform.rotation);
		new_sparkle.transform.parent = trinket_transform;
		
		GameState.pan_player_script.Spawned_First_Prize();
		yield return new WaitForSeconds(1 * GameState.unpaused_game_speed);
		
		// this will return false if the entire obj gets destroyed during it's lifetime
		if(new_trinket)
		{
			trinket_rigidbody.mass = original_mass + CollectionBonus.initial_bonuses_unlocked*0.1f;
			trinket_rigidbody.drag = original_drag + CollectionBonus.initial_bonuses_unlocked*0.5f;
			new_sparkle.particleEmitter.emit = false;
		}

		// save the trinkets in play
		GameState.collections_manager_script.Save_Trinkets_In_Game();
	}

	/// <summary>
	/// A timed unlock sequence lasting 2.85 seconds in all. The menu jumps to the collection, a
	/// "Tier N of 6" banner shows, the tier icon switches under a sparkle at the lock, and then
	/// everything hides. m_unlocking_display is true for 1.25 seconds of it, and Update skips
	/// scrolling and taps during that time.
	/// </summary>
	public virtual IEnumerator Unlocking_Display(int collection_index, int tier){
		InGameUserInterfaceBehavior.set_show_interstitial_on_back_button_press(true);
		// time to let the prize hit the box
		yield return new WaitForSeconds(0.45f);

		m_index_getting_unlocked = collection_index;
		Collection collection_script = COLLECTIONS_ARRAY[collection_index];
		// Counts are refreshed before the camera switches, so the newly added item shows its
		// updated number.
		Set_Collectable_Counts_Display();
		GameState.ingameui_script.set_camera_to_collections();

		Vector3 menu_position = TRANS_COLLECTIONS_MENU.localPosition;
		// Jumps straight to the collection's preferred scroll position without animation; if that
		// position lies outside the bounds, Scrolling pulls it back later.
		menu_position.y = collection_script.BEST_VISIBILITY_POS_Y;
		TRANS_COLLECTIONS_MENU.localPosition = menu_position;
		m_unlocking_display = true;
		// Start_CM leaves the component disabled, so Update and scrolling only run once this sets
		// it.
		enabled = true;
		yield return new WaitForSeconds(0.35f);
		OBJ_REWARD_UNLOCKED.SetActiveRecursively(true);
		TEXT_UNLOCKED.text = "Tier " + tier + " of 6 unlocked!";

		yield return new WaitForSeconds(0.25f);
		GameState.sound_script.play_menu_sfx("collection_unlocked");

		yield return new WaitForSeconds(0.25f);
		EMITTER_SPARKLE.emit = true;
		collection_script.Switch_Tier_Icon(tier);
		// The sparkle is moved to the collection's lock icon, then offset by fixed amounts on each
		// axis.
		EMITTER_SPARKLE.transform.position = collection_script.OBJ_LOCK.transform.position;
		Vector3 sparkle_position = EMITTER_SPARKLE.transform.position;
		sparkle_position.z -= 0.3f;
		sparkle_position.y += 0.14f;
		sparkle_position.x -= 0.1f;
		EMITTER_SPARKLE.transform.position = sparkle_position;
		yield return new WaitForSeconds(0.4f);

		OBJ_REWARD_UNLOCKED.active = false;
		m_unlocking_display = false;
		yield return new WaitForSeconds(0.15f);
		EMITTER_SPARKLE.emit = false;
		yield return new WaitForSeconds(1.0f);
		// The text background is hidden separately and later than OBJ_REWARD_UNLOCKED, which was
		// deactivated 1.15 seconds earlier.
		OBJ_UNLOCKED_TEXT_BACKGROUND.SetActiveRecursively(false);

	}

	/// <summary>
	/// Publishes this instance through GameState and SessionListener. The spawn and receive
	/// coroutines save via GameState.collections_manager_script, so they rely on this assignment.
	/// </summary>
	void Awake(){	
		TRANS_COLLECTIONS_MENU = transform;
		GameState.collections_manager_script = this;
		SessionListener.set_collections_manager(this);
	}

	void OnDestroy()
	{
		// Clears the registration so SessionListener does not keep pointing at this destroyed
		// instance.
		SessionListener.set_collections_manager(null);
	}

	public virtual void Start_CM(){
	  	Set_Collectable_Counts_Display_Start();
		RENDERER_COLLECTIONS_TOP.material.renderQueue = 8000;
		RENDERER_COLLECTIONS_TOP_BACK.material.renderQueue = 9000;
		OBJ_PRIZE_INFO_AREA_BACKGROUND.renderer.material.renderQueue = 5000;
		OBJ_LINE_1_COLLECTION_BONUS.renderer.material.renderQueue = 6000;
		TEXT_LINE_2_BONUS_MESSAGE.renderer.material.renderQueue = 6000;
		TEXT_LINE_3_TRADE_MESSAGE.renderer.material.renderQueue = 6000;
		OBJ_B_SELL.renderer.material.renderQueue = 7000;
		OBJ_T_SELLING_WILL_LOCK.renderer.material.renderQueue = 6000;
		TRANS_SELECTED_LOCK_BOX.renderer.material.renderQueue = 3000;
		enabled = false;
	}
	
	public virtual void Update(){
		// whie unlocking display, don't scroll
		if(m_unlocking_display)
			return;

		// Runs before the touch handling each frame; while any touch is down it zeroes the
		// momentum and moves nothing.
		Scrolling();

		// this is just a touch counter that displays collectables
		if(InputTools.Get_Touch_Count() > 0)
		{
			Vector2 collections_delta = new Vector2(0,0);
			// In the editor, position comes from the mouse and a default Touch is still passed to
			// the InputTools phase checks; otherwise touch 0 supplies both.
			Touch touch = new Touch();
			position_frame_before_last = position_last_frame;
			position_last_frame = position_this_frame;
			if(GameState.testing_in_editor)
			{	
				position_this_frame = Input.mousePosition;
			}else{
				touch = Input.GetTouch(0);
				position_this_frame = touch.position;
			}

			// The began frame's own delta feeds neither scrolling nor the tap total. Shifting the
			// history here makes the next frame's delta measure from the began position rather
			// than from where the previous touch ended.
			if(InputTools.Phase_is_Began(touch))
			{
				position_frame_before_last = position_last_frame;
				position_last_frame = position_this_frame;
			}
			// For example, y positions of 100, 106 and 113 over three frames give a delta of 13,
			// which exceeds 11 and starts scrolling.
			collections_delta = position_this_frame - position_frame_before_last;

			
			// scroll implementation
			if(!InputTools.Phase_is_Began(touch))
			if(Mathf.Abs(collections_delta.y) > m_max_delta_y_for_button_press || m_scrolling)
			{
				// At 0.0017 units per pixel, a 13 pixel delta moves the menu 0.0221.
				float scroll_speed = 0.0017f; // iPad
				
				
				Debug.Log("scroll_speed = " + scroll_speed);
				
				Vector3 menu_position = TRANS_COLLECTIONS_MENU.localPosition;
				menu_position.y += collections_delta.y * scroll_speed;
				
				if(menu_position.y > COLLECTION_SCROLL_BOUNDRY_MAX_Y + 0.6f)
				{
					menu_position.y = COLLECTION_SCROLL_BOUNDRY_MAX_Y + 0.6f;
				}
				else if(menu_position.y < COLLECTION_SCROLL_BOUNDRY_MIN_Y - 0.6f)
				{
					menu_position.y = COLLECTION_SCROLL_BOUNDRY_MIN_Y - 0.6f;
				}
				TRANS_COLLECTIONS_MENU.localPosition = menu_position;
				m_scrolling = true;
			}

			if(InputTools.Phase_is_Ended(touch))
			{
				if(Mathf.Abs(collections_delta.y) > m_max_delta_y_for_button_press)
				{
					// Flick momentum is the delta times 0.04, clamped to ±3; a 50 pixel delta
					// gives 2.0, and a 100 pixel delta gives 4.0, clamped to 3.0. Below the
					// threshold it stays at the 0 that Scrolling set earlier in this frame.
					m_scrolling_momentum = collections_delta.y*0.04f;
					float max_momentum = 3.0f;
					if(m_scrolling_momentum < 0.0f)
						m_scrolling_momentum = Mathf.Clamp(m_scrolling_momentum, -max_momentum, 0.0f);
					else if(m_scrolling_momentum > 0.0f)
						m_scrolling_momentum = Mathf.Clamp(m_scrolling_momentum, 0.0f, max_momentum);		
				}
				
				m_scrolling = false;
			}

			// test for button clicks, if we havent' moved alot
			if(InputTools.Phase_is_Began(touch))
			{
				m_delta_y_position_total_this_touch = 0;
			}
			else if(InputTools.Phase_is_Ended(touch))
			{
				// do the collections button stuff here
				if(m_delta_y_position_total_this_touch <= m_max_delta_y_for_button_press)
				{
					Ray ray = Camera.main.ScreenPointToRay(InputTools.Get_Position(touch));
					RaycastHit hit = new RaycastHit();
					if (Physics.Raycast(ray, out hit, 100))
					{
						Button_Up(hit.collider.gameObject);
					}			
				}

				m_delta_y_position_total_this_touch = 0;
			}
			else{
				m_delta_y_position_total_this_touch += Mathf.Abs(collections_delta.y);
			}
		}
	}

	/// <summary>
	/// Matches the trinket by reference, adds its (set, member) to the stored counts, and drops it
	/// from both arrays. The counter and emitter update runs even when no match is found.
	/// Overlapping calls keep the emitter on until 2 seconds after the last one; for example,
	/// prizes 1 second apart keep it emitting for 3 seconds.
	/// </summary>
	public virtual IEnumerator Trinket_Recieved(GameObject trinket){
		for(int i = 0; i < a_obj_trinkets_in_play_area.length; ++i)
		{
			if(trinket == a_obj_trinkets_in_play_area[i])
			{
				Vector2 trinket_values = (Vector2)a_indices_trinkets_in_play_area[i];
				int set_value = (int)trinket_values.x;
				int member_value = (int)trinket_values.y;
				Add_To_Collection(set_value, member_value);

				a_obj_trinkets_in_play_area.RemoveAt(i);
				a_indices_trinkets_in_play_area.RemoveAt(i);
				Destroy(trinket);
			}
		}

		m_prizes_recieved_queue++;
		EMITTER_PRIZES_FX.emit = true;

		// save the new list, minus the recently recovered collectable
		GameState.collections_manager_script.Save_Trinkets_In_Game();

		yield return new WaitForSeconds(2.0f);
		
		m_prizes_recieved_queue--;
		if(m_prizes_recieved_queue <= 0)
			EMITTER_PRIZES_FX.emit = false;
	}

	/// <summary>
	/// Same removal as Trinket_Recieved but without adding to the counts or playing effects;
	/// Destroy_If_Out_Of_Bounds uses it for restored trinkets.
	/// </summary>
	public virtual void Remove_Trinket_From_Play(GameObject trinket){
		for(int i = 0; i < a_obj_trinkets_in_play_area.length; ++i)
		{
			if(trinket == a_obj_trinkets_in_play_area[i])
			{
				Vector2 trinket_values = (Vector2)a_indices_trinkets_in_play_area[i];
				a_obj_trinkets_in_play_area.RemoveAt(i);
				a_indices_trinkets_in_play_area.RemoveAt(i);
				Destroy(trinket);
			}
		}
	}

	/// <summary>
	/// The key concatenates the digits, so set 2 member 3 in Christmas becomes
	/// "Christmas_collectable23"; Set_Collectable_Counts_Display builds the same form.
	/// </summary>
	public virtual void Add_To_Collection(int set_value, int member_value){
		string new_pref = GameState.game_type + "_collectable" + set_value + member_value;
		int count = sTools.Get_Pref(new_pref, 0);
		PlayerPrefs.SetInt(new_pref, count+1);

		Collection set_collection = COLLECTIONS_ARRAY[set_value];
		Set_Collectable_Counts_Display();
		// The text meshes are refreshed before the collection recomputes its tier, so both reflect
		// the new count.
		set_collection.Update_Tier_Status();
	}

	/// <summary>
	/// At a stored count of 0 this writes -1; neither the text meshes nor the tier status are
	/// refreshed here.
	/// </summary>
	public virtual void Remove_From_Collection(int set_value, int member_value){
		string new_pref = GameState.game_type + "_collectable" + set_value + member_value;
		int count = sTools.Get_Pref(new_pref, 0);
		PlayerPrefs.SetInt(new_pref, count-1);
	}

	/// <summary>
	/// Also starts Attach_Lock_Icon and sets m_collection_index, but inside the per-member loop, so
	/// each collection gets both COLLECTION_SIZE times.
	/// </summary>
	public virtual void Set_Collectable_Counts_Display_Start(){
		int total_collectables = COLLECTIONS_ARRAY.Length * COLLECTION_SIZE;
		
		for(int i = 0; i < total_collectables; ++i)
		{
			// Flat index i maps to set i/4 and member i%4; for example, i=9 gives set 2, member 1,
			// "..._collectable21".
			string new_pref = GameState.game_type + "_collectable" + (i/COLLECTION_SIZE) + "" + i%COLLECTION_SIZE;
			int count = sTools.Get_Pref(new_pref, 0);
			int collection_index = i/COLLECTION_SIZE;
			Collection set_collection = COLLECTIONS_ARRAY[collection_index];
			StartCoroutine(set_collection.Attach_Lock_Icon());
			set_collection.m_collection_index = collection_index;
			set_collection.A_COLLECTABLES_TEXT[i%COLLECTION_SIZE].text = "x" + count;
		}
	}
	
	public virtual void Set_Collectable_Counts_Display(){
		int total_collectables = COLLECTIONS_ARRAY.Length * COLLECTION_SIZE;
		
		for(int i = 0; i < total_collectables; ++i)
		{
			string new_pref = GameState.game_type + "_collectable" + (i/COLLECTION_SIZE) + "" + i%COLLECTION_SIZE;
			int count = sTools.Get_Pref(new_pref, 0);
			int collection_index = i/COLLECTION_SIZE;
			COLLECTIONS_ARRAY[collection_index].A_COLLECTABLES_TEXT[i%COLLECTION_SIZE].text = "x" + count;
		}
	}

	/// <summary>
	/// The touched object's parent must carry a Collection, which returns the prefab to show. Any
	/// previous display copy is released first, so at most one is on screen.
	/// </summary>
	public virtual void Clicked_On_Trinket(GameObject touched_object){
			Move_Sell_Area_Up();
			
			// forget the current object and clean it up
			if(m_object_being_displayed){
				m_collection_script_of_object_being_displayed.Unclick_Collectable();
				Destroy(m_object_being_displayed);
			}
			
			m_collection_script_of_object_being_displayed =(Collection)(touched_object.transform.parent.GetComponent(typeof(Collection)));
			GameObject return_object = m_collection_script_of_object_being_displayed.Clicked_Collectable(touched_object);

			GameObject instantiated_object = (GameObject)Instantiate(return_object, TRANS_SELECTED_SPAWN_POINT.position, TRANS_SELECTED_SPAWN_POINT.rotation);

			// we simply destroy the object's collider and rigidbody so that it doensn't interfere with the prizes coming out of pan
			Destroy(instantiated_object.rigidbody);
			Destroy(instantiated_object.collider);

			// ignore the collectables, I added extra collider
			instantiated_object.tag = "Untagged";


			Transform instantiated_transform = instantiated_object.transform;
			int i = m_collection_script_of_object_being_displayed.m_collection_index;
			int j = m_collection_script_of_object_being_displayed.m_object_on_display_index;

			Prize prize_script = (Prize)instantiated_object.GetComponent("Prize");
			if(prize_script)
			{
				if(prize_script.m_display_offset != Vector3.zero)
					instantiated_transform.position += prize_script.m_display_offset;
				if(prize_script.m_display_rotation != Vector3.zero)
					instantiated_transform.eulerAngles = prize_script.m_display_rotation;
				if(prize_script.m_display_scale != Vector3.one)
					instantiated_transform.localScale = prize_script.m_display_scale;
			}
			if(instantiated_object.renderer)
			{
				for(int k = 0; k < instantiated_object.renderer.materials.Length; ++k)
					instantiated_object.renderer.materials[k].renderQueue = 10000;	
			}
			else{
				// if we have no renderer on the prefab we check all the children to find one, cus xmas doesn't use texture atlas
				foreach(Transform child_trans in instantiated_object.transform){
			
					if(child_trans.renderer){
						for(int k = 0; k < child_trans.renderer.materials.Length; ++k)
							child_trans.renderer.materials[k].renderQueue = 10000;
					}
				}
			}
		
			// Scales whatever scale the copy has after any override; a display scale of (3,3,3)
			// ends at (0.99,0.99,0.99).
			instantiated_transform.localScale = instantiated_object.transform.localScale * 0.33f;
			m_object_being_displayed = instantiated_object;
	}
	/// <summary>
	/// Dispatches on the tag or on object identity. Sell acts only when a trinket has been
	/// selected.
	/// </summary>
	public virtual void Button_Up(GameObject touched_object){
		if(touched_object.tag == "Trinket")
			Clicked_On_Trinket(touched_object);
		else if(touched_object == OBJ_B_SELL){
			if(m_collection_script_of_object_being_displayed){
				m_collection_script_of_object_being_displayed.Sell_Trinket();
				Sell_Warning_Text();
			}
		}
		else if(touched_object.tag == "Lock_Icon")
		{
			OBJ_T_SELLING_WILL_LOCK.active = false;
			// Compares against each collection's OBJ_LOCK and stops at the first match; the
			// warning text is hidden even when nothing matches.
			for(int i = 0; i < COLLECTIONS_ARRAY.Length; ++i)
			if(touched_object == COLLECTIONS_ARRAY[i].OBJ_LOCK)
			{
				Move_Sell_Area_Up();
				// forget the current object and clean it up
				if(m_object_being_displayed){
					m_collection_script_of_object_being_displayed.Unclick_Collectable();
					Destroy(m_object_being_displayed);
				}
				
				TRANS_SELECTED_LOCK_BOX.gameObject.active = true;
				TRANS_SELECTED_LOCK_BOX.position = touched_object.transform.position;
				Vector3 lock_box_position = TRANS_SELECTED_LOCK_BOX.localPosition;
				lock_box_position.z -= 0.001f;
				TRANS_SELECTED_LOCK_BOX.localPosition = lock_box_position;
				// The lock view hides the sell button and shows the bonus line;
				// Set_Sell_Display_Text does the reverse for a selected trinket.
				OBJ_B_SELL.active = false;
				OBJ_LINE_1_COLLECTION_BONUS.active = true;

				TEXT_LINE_3_TRADE_MESSAGE.text = "";
				TEXT_LINE_2_BONUS_MESSAGE.text = COLLECTIONS_ARRAY[i].m_bonus_message;
				break;
			}
		}
	}

	public virtual void Move_Sell_Area_Up(){
		byte device_int = 0;
		// Either no-ads pref set to 1 selects the second reference transform's y; otherwise the
		// first is used.
		if(sTools.Get_Pref("IAP_no_ads", 0) == 1 || sTools.Get_Pref("IAB_no_ads", 0) == 1) device_int = 1;
		Vector3 info_area_position = OBJ_PRIZE_INFO_AREA.transform.localPosition;
		info_area_position.y = ADS_SELECTED_BACKGROUND_POS_Y[device_int].localPosition.y;
		OBJ_PRIZE_INFO_AREA.transform.localPosition = info_area_position;
	}

	public virtual void Sell_Warning_Text(){
		// Requires a selected collection, because Set_Sell_Display_Text and the sell branch call
		// this without checking.
		if(m_collection_script_of_object_being_displayed.Selling_Will_Lock_Bonus()){
			OBJ_T_SELLING_WILL_LOCK.active = true;
		}else{
			OBJ_T_SELLING_WILL_LOCK.active = false;
		}
	}

	public virtual void Set_Sell_Display_Text(string trade_message){
		OBJ_B_SELL.active = true;
		OBJ_LINE_1_COLLECTION_BONUS.active = false;
		TEXT_LINE_2_BONUS_MESSAGE.text = "";
		TEXT_LINE_3_TRADE_MESSAGE.text = trade_message;
		Sell_Warning_Text();
	}

	/// <summary>
	/// Both pause and quit simply save; session_ending is not read.
	/// </summary>
	public virtual void on_application_pause(object session_ending){
		// for boolean, session_ending is False if going into minimized. They will return... session_ending is True if the app is closing
		Save_Trinkets_In_Game();
	}
	public virtual void on_application_quit(){
		Save_Trinkets_In_Game();
	}

	public virtual void Save_Trinkets_In_Game()
	{
		// so long as we have at least loaded the trinkets in play, we can save the state of 
		// the collections manager data so that we don't overwrite previously saved data with empty values
		if(!m_loaded_saved_trinkets)
			return;
		// Each index j writes set, member, position and Euler angles under keys such as
		// "Christmas_s_trink_set0". The loop stops early if the object array is shorter than the
		// index array.
		int number_of_trinkets_saved = 0;
		for(int j = 0; j < a_indices_trinkets_in_play_area.length; ++j)
		{
			Vector2 v_trinket = (Vector2)a_indices_trinkets_in_play_area[j];
			if(j >= a_obj_trinkets_in_play_area.length)
			{
				Debug.Log("WARNING a_indices_trinkets_in_play_area.length > a_obj_trinkets_in_play_area.length");
				break;
			}
			GameObject trinket = (GameObject)a_obj_trinkets_in_play_area[j];
			Transform trinket_transform = trinket.transform;

			PlayerPrefs.SetInt(GameState.game_type + "_s_trink_set"+j, (int)v_trinket.x);
			PlayerPrefs.SetInt(GameState.game_type + "_s_trink_member"+j, (int)v_trinket.y);
			
			PlayerPrefs.SetFloat(GameState.game_type + "_s_trink_pos_x"+j, trinket_transform.position.x);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_trink_pos_y"+j, trinket_transform.position.y);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_trink_pos_z"+j, trinket_transform.position.z);
			
			PlayerPrefs.SetFloat(GameState.game_type + "_s_trink_angle_x"+j, trinket_transform.eulerAngles.x);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_trink_angle_y"+j, trinket_transform.eulerAngles.y);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_trink_angle_z"+j, trinket_transform.eulerAngles.z);
			++number_of_trinkets_saved;
		}
		// now save the number of trinkets.. also will nuke any remnants from previous saves
		PlayerPrefs.SetInt(GameState.game_type + "_trinks_saved", number_of_trinkets_saved);
	}

	public virtual void Load_Trinkets_In_Game()
	{
		// Set before reading, so saving is allowed afterward even if loading returns early.
		m_loaded_saved_trinkets = true;
		int number_of_trinkets_saved = sTools.Get_Pref(GameState.game_type + "_trinks_saved", 0);
		for(int j=0; j < number_of_trinkets_saved; ++j)
		{
			Vector2 v_trinket = new Vector2();
			v_trinket.x = sTools.Get_Pref(GameState.game_type + "_s_trink_set"+j, 0);
			v_trinket.y = sTools.Get_Pref(GameState.game_type + "_s_trink_member"+j, 0);
			// now index check: a bad set or member value returns, so no later saved prize is loaded.
			if(v_trinket.x+1 > COLLECTIONS_ARRAY.Length)return;
			if(v_trinket.x < 0)return;
			
			if(v_trinket.y+1 > COLLECTIONS_ARRAY[(int)v_trinket.x].A_TRINKET_PREFABS.Length)return;
			if(v_trinket.y < 0)return;

			a_indices_trinkets_in_play_area.Push(v_trinket);

			GameObject trinket_prefab = COLLECTIONS_ARRAY[(int)v_trinket.x].A_TRINKET_PREFABS[(int)v_trinket.y];
			// Restored trinkets skip the heavy-drag, sparkle and sound steps of the spawn
			// coroutines, and are placed directly at their saved pose with 1.0 defaults for
			// missing keys.
			GameObject new_trinket = (GameObject)Instantiate(trinket_prefab, TRANS_TRINKET_SPAWN.position, TRANS_TRINKET_SPAWN.rotation);
			a_obj_trinkets_in_play_area.Push(new_trinket);
			
			Transform trinket_transform = new_trinket.transform;

			Vector3 trinket_position = trinket_transform.position;
			trinket_position.x = sTools.Get_Pref(GameState.game_type + "_s_trink_pos_x"+j, 1.0f);
			trinket_position.y = sTools.Get_Pref(GameState.game_type + "_s_trink_pos_y"+j, 1.0f);
			trinket_position.z = sTools.Get_Pref(GameState.game_type + "_s_trink_pos_z"+j, 1.0f);
			trinket_transform.position = trinket_position;

			Vector3 trinket_angles = trinket_transform.eulerAngles;
			trinket_angles.x = sTools.Get_Pref(GameState.game_type + "_s_trink_angle_x"+j, 1.0f);
			trinket_angles.y = sTools.Get_Pref(GameState.game_type + "_s_trink_angle_y"+j, 1.0f);
			trinket_angles.z = sTools.Get_Pref(GameState.game_type + "_s_trink_angle_z"+j, 1.0f);
			trinket_transform.eulerAngles = trinket_angles;


			// Restored trinkets that lie outside the LOAD ranges are dropped from both arrays
			// right away, and the next save writes the smaller list.
			Destroy_If_Out_Of_Bounds(trinket_transform);
		}
	}
	
	/// <summary>
	/// For example, a position of (0, 2.0, 0) is removed because y exceeds 1.5, even though x and z
	/// are in range.
	/// </summary>
	public virtual void Destroy_If_Out_Of_Bounds(Transform trinket_transform){
		bool remove_trinket = false;
		
		if(trinket_transform.position.x < LOAD_MIN_X || trinket_transform.position.x > LOAD_MAX_X)
			remove_trinket = true;
		
		if(trinket_transform.position.y < LOAD_MIN_Y || trinket_transform.position.y > LOAD_MAX_Y)
			remove_trinket = true;

		if(trinket_transform.position.z < LOAD_MIN_Z || trinket_transform.position.z > LOAD_MAX_Z)
			remove_trinket = true;

		if(remove_trinket)
			Remove_Trinket_From_Play(trinket_transform.gameObject);
	}

	/// <summary>
	/// After release, momentum decays by a per-frame factor of 0.92 inside the bounds or 0.30
	/// outside, so decay depends on frame count, not time. From 2.0 it takes about 53 in-bounds
	/// frames to drop below 0.025. Below that, the menu springs back at RETURN_SPEED and snaps
	/// exactly onto the bound; for example, y=3.8 with dt 0.02 steps to 3.75 and so on until it
	/// reaches 3.6.
	/// </summary>
	public virtual void Scrolling(){
		if(InputTools.Get_Touch_Count() > 0){
			m_scrolling_momentum = 0;
			return;
		}
		float menu_y_pos = TRANS_COLLECTIONS_MENU.localPosition.y;
		Vector3 menu_position = TRANS_COLLECTIONS_MENU.localPosition;
		// the momentum is only for non-actual-finger touching
		if(Mathf.Abs(m_scrolling_momentum) > 0.025f){
			// if we enter the boundries, slow down the momentum for a slide bounce effect.
			// we also want to stop the momentum from building up from the 'spring back' lines below
			if(menu_y_pos > COLLECTION_SCROLL_BOUNDRY_MAX_Y)
				m_scrolling_momentum = m_scrolling_momentum * 0.30f;
			else if(menu_y_pos < COLLECTION_SCROLL_BOUNDRY_MIN_Y)
				m_scrolling_momentum = m_scrolling_momentum * 0.30f;
			else
				m_scrolling_momentum = m_scrolling_momentum * 0.92f;

			float position = TRANS_COLLECTIONS_MENU.localPosition.y + m_scrolling_momentum*Time.deltaTime;
			menu_position.y = position;
			TRANS_COLLECTIONS_MENU.localPosition = menu_position;
		}
		else{
			if(menu_y_pos > COLLECTION_SCROLL_BOUNDRY_MAX_Y){
				float position = menu_y_pos - RETURN_SPEED*Time.deltaTime;
				if(position <= COLLECTION_SCROLL_BOUNDRY_MAX_Y)
				{
					menu_position.y = COLLECTION_SCROLL_BOUNDRY_MAX_Y;
				}else{
					menu_position.y = position;
				}
				TRANS_COLLECTIONS_MENU.localPosition = menu_position;
			}
			else if(menu_y_pos < COLLECTION_SCROLL_BOUNDRY_MIN_Y){
				float position = menu_y_pos + RETURN_SPEED*Time.deltaTime;
				if(position >= COLLECTION_SCROLL_BOUNDRY_MIN_Y)
				{
					menu_position.y = COLLECTION_SCROLL_BOUNDRY_MIN_Y;
				}else{
					menu_position.y = position;
				}
				TRANS_COLLECTIONS_MENU.localPosition = menu_position;
			}
		}

	}
}
