/*
 * Runs whole game scenes built by Scenes.Build and drives them through EngineHost frames, taps,
 * touches and coins entered into the tray, then checks coins, prizes, XP, screens and saved prefs.
 * open gives a fresh engine and prefs file, can seed one pref before the scene starts, and runs
 * half a second of start-up. play loads a machine over whatever is already open. restart quits and
 * comes back through the selection scene, keeping the same prefs file, so tests can check what a
 * quit saved. level_up and the counting helpers take snapshots before and after an action and name
 * what changed.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The machine's jobs, in the scenes the player builds, driven by touches and the tray as the player drives them.
public class MachineTests
{
	// A scene from the player's tables, past its start; a machine shows its board.
	static void open(string scene, string pref = null, int value = 0)
	{
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
		// The seeded pref is written after the fresh file is chosen and before the level loads, so
		// the scene's start-up reads it.
		if (pref != null)
			PlayerPrefs.SetInt(pref, value);
		EngineHost.SceneBuilder = Scenes.Build;
		Application.LoadLevel(scene);
		// Half a second of frames lets the scene's start-up and first updates finish before a test
		// acts.
		EngineHost.Run(0.5f);
		if (GameState.ingameui_script)
			GameState.ingameui_script.set_camera_to_machine();
	}

	// The machine, loaded over the selection scene, whose kept session objects save the board at a quit.
	static void play(string scene)
	{
		Application.LoadLevel(scene);
		// Unlike open, play does no reset, so the objects of the scene already open stay alive
		// under the machine.
		EngineHost.Run(0.5f);
	}

	// Quits, and starts again with what the quit saved.
	static void restart(string scene)
	{
		// restart sets no new PLAYERPREFS_FILE, so after the reset the game reads back the file
		// that the quit wrote.
		EngineHost.Quit();
		EngineHost.Reset();
		Application.LoadLevel("GameSelection");
		// One frame in the selection scene comes before the machine loads, as play expects.
		EngineHost.Frame();
		play(scene);
	}

	static int specials_of_type(int type)
	{
		int count = 0;
		foreach (GameObject coin in GameState.spawner_script.m_special_coins_in_game)
			if (coin && coin.GetComponent<Coin>().m_coin_type == type) count++;
		return count;
	}

	static int prizes_in_play { get { return GameState.collections_manager_script.a_obj_trinkets_in_play_area.length; } }

	[Fact]
	public void A_drop_costs_a_coin_and_the_seventh_within_the_window_is_refused()
	{
		open("Christmas");
		// With the plow at its front, it covers the middle of the drop zone, and the coins dropped on it stay there.
		while (GameState.plow_script.transform.position.z > GameState.plow_script.MAX_FOWARD)
			EngineHost.Frame();
		// Both counts are taken once the plow is at its front, so any change comes from the taps
		// below.
		int coins = GameState.player_coins, on_board = GameState.spawner_script.Get_Total_Coins();
		for (int i = 0; i < 7; i++)
			Program.Tap("floor_Button");
		// Six taps within the window each take one coin and put one on the board. The seventh
		// takes nothing.
		Assert.Equal(coins - 6, GameState.player_coins);
		Assert.Equal(on_board + 6, GameState.spawner_script.Get_Total_Coins());
		EngineHost.Run(4);
		// Four seconds later the window has passed, and one more tap costs a coin.
		Program.Tap("floor_Button");
		Assert.Equal(coins - 7, GameState.player_coins);
	}

	// A press on the menu's sound button whose finger lifts where nothing is toggles the sound once.
	[Fact]
	public void A_menu_button_acts_once_for_a_press_that_ends_off_it()
	{
		open("Christmas");
		Program.Tap("BUTTON_MENU");
		int sound = GameState.sound_is_on;
		Vector3 on = Camera.main.WorldToScreenPoint(Scenes.Built["OBJ_B_BUTTON_SOUND_ON_OFF"].transform.position);
		// The screen point (1,1) must hit no collider, so the release below lands off every
		// button.
		Assert.False(Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(1, 1, 0)), out RaycastHit hit, 100));
		EngineHost.QueueTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(on.x, on.y) });
		EngineHost.Frame();
		EngineHost.QueueTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(1, 1) });
		EngineHost.Frame();
		// The sound flag is 0 or 1, and 1 - sound checks that it was toggled exactly once.
		Assert.Equal(1 - sound, GameState.sound_is_on);
	}

	[Fact]
	public void A_coin_in_the_tray_gives_a_coin_and_its_XP()
	{
		open("Christmas");
		int coins = GameState.player_coins;
		float xp = Progression.current_xp;
		Program.Enter("Pan_Player", 1);
		Assert.Equal(coins + 1, GameState.player_coins);
		Assert.Equal(xp + Progression.basic_coin_xp, Progression.current_xp);
	}

	[Fact]
	public void Streaks_add_their_bonus_until_it_is_enough_for_a_bonus_drop()
	{
		open("Christmas");
		int prizes = prizes_in_play;
		// A streak of two adds 23 of the 40 a first bonus drop needs; a second one passes it.
		Program.Enter("Pan_Player", 2);
		// The 1.5 seconds give any bonus drop time to bring a prize into play.
		EngineHost.Run(1.5f);
		Assert.Equal(prizes, prizes_in_play);
		Program.Enter("Pan_Player", 2);
		EngineHost.Run(1.5f);
		Assert.Equal(prizes + 1, prizes_in_play);
	}

	[Fact]
	public void Bonus_drops_give_a_prize_every_third_and_special_coins_between()
	{
		// The pref marks the player as not new before the machine starts.
		open("Christmas", "Christmas_not_a_fresh_install", 1);
		string order = "";
		for (int i = 0; i < 6; i++)
		{
			int prizes = prizes_in_play, specials = GameState.spawner_script.m_special_coins_in_game.length;
			GameState.pan_player_script.Determine_Bonus_Type();
			EngineHost.Run(0.1f);
			// A prize is checked before special coins, and "-" means the bonus changed neither
			// count.
			order += prizes_in_play > prizes ? "P" : GameState.spawner_script.m_special_coins_in_game.length > specials ? "S" : "-";
		}
		Assert.Equal("PSSPSS", order);
	}

	// Levels up once and names the bonus that came of it from what it did to the board.
	static string level_up()
	{
		Spawner spawner = GameState.spawner_script;
		int gold = spawner.m_gold_coins_in_game.length + spawner.m_gold_coins_using_box_in_game.length;
		int specials = spawner.m_special_coins_in_game.length, limit = Progression.extra_limit_increase;
		bool walls = GameState.game_script.TRANS_HOLE_FILLERS.gameObject.activeSelf;
		// The XP added is just enough to pass the requirement. For example, with a requirement of
		// 100 and 37.5 XP, (int)62.5 + 1 = 63, which gives 100.5.
		GameState.progression_script.Add_XP((int)(Progression.level_req - Progression.current_xp) + 1);
		EngineHost.Run(3);
		int new_specials = spawner.m_special_coins_in_game.length - specials;
		// The checks run in a fixed order: walls first, then a gain of at least 8 gold coins, then
		// a limit raised by exactly one, then the number of new specials (7, 4 or 1).
		if (!walls && GameState.game_script.TRANS_HOLE_FILLERS.gameObject.activeSelf) return "walls";
		if (spawner.m_gold_coins_in_game.length + spawner.m_gold_coins_using_box_in_game.length >= gold + 8) return "shower";
		if (Progression.extra_limit_increase == limit + 1) return "limit";
		return new_specials == 7 ? "silver" : new_specials == 4 ? "specials" : new_specials == 1 ? "giant" : "?";
	}

	[Fact]
	public void Level_ups_give_their_bonuses_in_each_machines_order()
	{
		open("Christmas");
		// Array elements are evaluated left to right, so the level-ups happen in order, each on
		// the board the one before it left.
		Assert.Equal(new[] { "walls", "shower", "giant", "silver", "limit" }, new[] { level_up(), level_up(), level_up(), level_up(), level_up() });
		// Reopening resets the engine and prefs, so Valentines starts its order from the first
		// level-up.
		open("Valentines");
		Assert.Equal(new[] { "specials", "giant", "shower", "walls", "silver", "limit" },
			new[] { level_up(), level_up(), level_up(), level_up(), level_up(), level_up() });
	}

	// Under the new bonus values, the limit of a machine not being played comes from that machine's own tier.
	[Fact]
	public void Another_machines_regen_limit_rises_with_its_own_tier()
	{
		open("Valentines");
		// This static flag outlives the test, so it is put back in finally.
		ABVariables.m_using_new_collection_bonus_values = true;
		try
		{
			int at_first_tier = CollectionBonus.get_coin_regen_limit("Christmas");
			PlayerPrefs.SetInt("stars_cbonus", 3);
			// Three stars of the collection bonus raise Christmas's limit by 3 while Valentines is
			// the machine that is open.
			Assert.Equal(at_first_tier + 3, CollectionBonus.get_coin_regen_limit("Christmas"));
		}
		finally
		{
			ABVariables.m_using_new_collection_bonus_values = false;
		}
	}

	[Fact]
	public void The_regen_timer_adds_a_coin_below_the_limit_only()
	{
		open("Christmas");
		// One drop is made so that the player sits below the regen limit, which the next assertion
		// requires.
		Program.Tap("floor_Button");
		int coins = GameState.player_coins;
		Assert.True(coins < CollectionBonus.get_coin_regen_limit("Christmas"));
		EngineHost.Run(CollectionBonus.get_online_regen_rate("Christmas") + 1);
		Assert.Equal(coins + 1, GameState.player_coins);
		EngineHost.Run(CollectionBonus.get_online_regen_rate("Christmas") + 1);
		// After a second period the count must stand at the limit itself.
		Assert.Equal(CollectionBonus.get_coin_regen_limit("Christmas"), GameState.player_coins);
	}

	// Away for two hours by the saved logoff time; the pause itself lasts as long as the device stays away.
	[Theory]
	[InlineData(4500, true)]
	[InlineData(0, false)]
	public void Offline_coins_come_on_resume_only_after_a_pause_of_more_than_4_seconds(int away_ms, bool awarded)
	{
		open("Christmas", "Christmas_total_coins", 20);
		EngineHost.Pause(true);
		// The logoff time is set two hours back, so on resume the game sees a long offline gap.
		TimeUtility.save_date_with_key("Christmas_logoff_time", DateTime.Now.AddHours(-2));
		// A real sleep is used because the length of the pause is measured in wall-clock time.
		// 4500 ms is over the 4-second mark and 0 ms is under it.
		System.Threading.Thread.Sleep(away_ms);
		EngineHost.Pause(false);
		EngineHost.Run(2);
		// An award takes the 20 seeded coins to 33 and opens the welcome screen. Without one the
		// coins stay at 20 and the machine screen stays.
		Assert.Equal(awarded ? 33 : 20, GameState.player_coins);
		Assert.Equal(awarded ? ScreenManager.ScreenType.WELCOME : ScreenManager.ScreenType.MACHINE, ScreenManager.screen);
	}

	[Fact]
	public void A_giant_coin_lands_on_the_board_with_its_sound_and_stays_there_across_starts()
	{
		open("GameSelection");
		play("Christmas");
		var output = new StringWriter();
		TextWriter console = Console.Out;
		// Sound playback is checked through console output, so the output is captured and the
		// console put back before the assertion.
		Console.SetOut(output);
		GameState.spawner_script.StartCoroutine(GameState.spawner_script.Spawn_Giant_Coin());
		EngineHost.Run(3);
		Console.SetOut(console);
		Assert.Contains("Sound: SFX_GIANT_COIN_LANDING", output.ToString());
		restart("Christmas");
		restart("Christmas");
		// Two restarts check that the giant coin is saved and loaded again, not just still present
		// from the first session.
		Assert.Equal(1, specials_of_type(GameState.spawner_script.COIN_PREFAB_INDEX_GIANT));
	}

	[Fact]
	public void Special_coins_saved_on_the_board_come_back_on_it_start_after_start()
	{
		open("GameSelection");
		play("Christmas");
		int specials = GameState.spawner_script.m_special_coins_in_game.length;
		Assert.True(specials > 0);
		for (int start = 0; start < 15; start++)
			restart("Christmas");
		// Fifteen restarts in a row must not add or lose any special coin.
		Assert.Equal(specials, GameState.spawner_script.m_special_coins_in_game.length);
	}

	[Fact]
	public void Selling_a_prize_from_its_collection_gives_its_value()
	{
		open("Christmas", "Christmas_collectable00", 2);
		Program.Tap("OBJ_B_PRIZES");
		Program.Tap("Stars0");
		int coins = GameState.player_coins;
		Program.Tap("OBJ_B_SELL");
		Assert.Equal(1, PlayerPrefs.GetInt("Christmas_collectable00"));
		Assert.Equal("x1", Scenes.Built["Stars0"].GetComponent<TextMesh>().text);
		// The sale lowers the count of the collectable from 2 to 1, updates the label, and pays
		// TRINKET_VALUE of collection 0.
		Assert.Equal(coins + GameState.collections_manager_script.COLLECTIONS_ARRAY[0].TRINKET_VALUE, GameState.player_coins);
	}

	[Fact]
	public void The_selection_screens_coin_field_holds_coins_of_every_prefab()
	{
		open("GameSelection");
		// "(Clone)" is the suffix Unity gives to objects made with Instantiate.
		Assert.NotNull(GameObject.Find("CoinPrefabs0(Clone)"));
		Assert.NotNull(GameObject.Find("CoinPrefabs1(Clone)"));
	}

	[Fact]
	public void Loading_with_no_machine_chosen_goes_to_the_selection_screen()
	{
		open("Loading");
		Assert.Equal("GameSelection", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(49, true)]
	[InlineData(50, false)]
	public void Valentines_stays_locked_until_Christmas_reaches_level_50(int level, bool locked)
	{
		int xp = 0;
		// Steps the XP one at a time from 0 and stops at the first value whose level reaches the
		// level asked for.
		for (Progression.Loading_Determine_Level_And_Level_Reqs(xp); Progression.current_level < level; Progression.Loading_Determine_Level_And_Level_Reqs(++xp)) { }
		open("GameSelection", "Christmas_current_xp", xp);
		Assert.Equal(locked, GameState.is_valentines_locked);
		Assert.Equal(!locked, Scenes.Built["valentine_button"].activeSelf);
		// The cast is false once the buy button has been destroyed or is missing.
		Assert.Equal(locked, (bool)Scenes.Built["buy_it_now_valentines_button"]);
	}
}
