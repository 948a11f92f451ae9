using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class SessionAndTimeTests
{
	public SessionAndTimeTests()
	{
		// xUnit builds a new instance of this class for every test, so each test points
		// PLAYERPREFS_FILE at its own new temp file and resets the engine host before it runs.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
		EngineHost.Reset();
	}

	// A spawner with one inactive prefab a coin type, each prefab's Coin knowing its type.
	static Spawner make_spawner()
	{
		Spawner spawner = new GameObject("Spawner").AddComponent<Spawner>();
		// There are twelve prefabs, and each prefab's array index is also its coin type.
		spawner.SPECIAL_COIN_PREFABS = new GameObject[12];
		for (int i = 0; i < 12; i++)
		{
			GameObject prefab = new GameObject("coin" + i);
			prefab.AddComponent<Coin>().m_coin_type = i;
			// The templates stay inactive. Active copies come only from Instantiate, as in the
			// pause test.
			prefab.SetActive(false);
			spawner.SPECIAL_COIN_PREFABS[i] = prefab;
		}
		spawner.TRANS_COIN_SPAWN = new GameObject("coin spawn").transform;
		return spawner;
	}

	static InAppPurchasing make_shop()
	{
		// A player who has played before, so no offer starts on its first cooldown.
		PlayerPrefs.SetInt("Christmas_total_coins", 40);
		// EngineHost.Frame runs one frame for the new component while the internet is still
		// reachable.
		InAppPurchasing shop = new GameObject("InAppPurchasing").AddComponent<InAppPurchasing>();
		EngineHost.Frame();
		return shop;
	}

	[Fact]
	public void An_offline_gap_gives_whole_coins_up_to_the_regen_limit_and_none_for_a_future_logoff()
	{
		int rate = CollectionBonus.get_offline_regen_rate("Christmas");
		int limit = CollectionBonus.get_coin_regen_limit("Christmas");
		PlayerPrefs.SetInt("Christmas_total_coins", limit - 5);

		// A gap of 2.5 regen periods gives 2 whole coins because the half period is dropped. 100
		// periods would give 100 coins, but only the 5 left below the limit are granted.
		TimeUtility.save_date_with_key("Christmas_logoff_time", DateTime.Now.AddMinutes(-2.5 * rate));
		Assert.Equal(2, GameState.calculate_coins_gained_from_regen_rate("Christmas"));

		TimeUtility.save_date_with_key("Christmas_logoff_time", DateTime.Now.AddMinutes(-100 * rate));
		Assert.Equal(5, GameState.calculate_coins_gained_from_regen_rate("Christmas"));

		// A logoff time an hour ahead gives a negative gap, which must yield 0 coins rather than a
		// negative count.
		TimeUtility.save_date_with_key("Christmas_logoff_time", DateTime.Now.AddHours(1));
		Assert.Equal(0, GameState.calculate_coins_gained_from_regen_rate("Christmas"));
	}

	[Fact]
	public void An_old_saves_logoff_time_still_gives_its_offline_coins_after_the_migration()
	{
		int rate = CollectionBonus.get_offline_regen_rate("Christmas");
		DateTime logoff = DateTime.Now.AddMinutes(-2.5 * rate);
		// The old save stores the logoff time as separate month, day, hour and minute keys with no
		// year.
		PlayerPrefs.SetInt("current_xp", 0);
		PlayerPrefs.SetInt("logoff_month", logoff.Month);
		PlayerPrefs.SetInt("logoff_day", logoff.Day);
		PlayerPrefs.SetInt("logoff_hour", logoff.Hour);
		PlayerPrefs.SetInt("logoff_minute", logoff.Minute);

		ChristmasMigration.Migrate_Old_Christmas_Player_Prefs_To_Holidays();
		// The migration moves the old keys under the Christmas_ prefix. This call then turns them
		// into the single Christmas_logoff_time, and the final assertion checks that the split
		// keys are gone.
		TimeUtility.update_legacy_logoff_timestamp("Christmas_");
		// The coin total is set after the migration, so whatever the migration wrote, there is
		// room for 5 coins below the limit.
		PlayerPrefs.SetInt("Christmas_total_coins", CollectionBonus.get_coin_regen_limit("Christmas") - 5);

		Assert.Equal(2, GameState.calculate_coins_gained_from_regen_rate("Christmas"));
		Assert.False(PlayerPrefs.HasKey("Christmas_logoff_month"));
	}

	[Fact]
	public void A_pause_saves_the_special_coins_on_the_board_and_a_new_spawner_loads_them_back()
	{
		GameState.game_type = "Christmas";
		GameObject services = new GameObject("services");
		services.AddComponent<SessionManager>();
		services.AddComponent<SessionListener>();
		Spawner spawner = make_spawner();
		// The empty save is loaded first, so the board holds only the coin added below.
		spawner.Load_Special_Coins_In_Game();
		GameObject coin = (GameObject)UnityEngine.Object.Instantiate(spawner.SPECIAL_COIN_PREFABS[3]);
		coin.transform.position = new Vector3(0.5f, 0.2f, -1f);
		spawner.Add_New_Special_Coin(coin);

		// Pausing is what makes the session components save the board. No explicit save call is
		// made.
		EngineHost.Pause(true);
		UnityEngine.Object.Destroy(spawner.gameObject);
		UnityEngine.Object.Destroy(coin);
		// Unity defers Destroy to the end of the frame, so this frame actually removes the old
		// spawner and coin.
		EngineHost.Frame();

		Spawner next = make_spawner();
		next.Load_Special_Coins_In_Game();
		Assert.Equal(1, next.m_special_coins_in_game.length);
		GameObject loaded = (GameObject)next.m_special_coins_in_game[0];
		Assert.Equal(3, loaded.GetComponent<Coin>().m_coin_type);
		// Only x and z are checked, each to three decimal places.
		Assert.Equal(0.5f, loaded.transform.position.x, 3);
		Assert.Equal(-1f, loaded.transform.position.z, 3);
	}

	[Fact]
	public void A_coin_in_the_gutter_is_counted_and_leaves_the_spawner()
	{
		GameState.sound_is_on = 0;
		new GameObject("Sound").AddComponent<Sound>();
		Spawner spawner = make_spawner();
		GameObject coin = new GameObject("coin");
		coin.AddComponent<Coin>();
		coin.AddComponent<Collider>();
		spawner.Add_New_Gold_Coin(coin, false);
		Pan_Carnie.get_guttered_coins();

		// The trigger handler is called directly instead of through physics.
		new GameObject("gutter").AddComponent<Pan_Carnie>().OnTriggerEnter(coin.collider);
		EngineHost.Frame();

		Assert.Equal(1, Pan_Carnie.get_guttered_coins());
		Assert.Equal(0, spawner.Get_Total_Coins());
		// Unity's overloaded equality makes a destroyed object compare equal to null.
		Assert.True(coin == null);
	}

	[Fact]
	public void A_purchase_tried_offline_shows_the_no_internet_message_for_its_time_instead_of_buying()
	{
		InAppPurchasing shop = make_shop();
		EngineHost.InternetReachable = false;

		shop.purchase_item("50_coins");

		TextMesh message = PopupMessage.instance.GetComponent<TextMesh>();
		Assert.Equal("Internet Connection \n Required", message.text);
		Assert.False(IAPManager.Instance.PurchaseInProgress);
		// After 3.5 seconds the message text must be empty, so it shows for less than that.
		EngineHost.Run(3.5f);
		Assert.Equal(string.Empty, message.text);
	}

	[Fact]
	public void An_offers_cooldown_blocks_its_purchase_until_it_runs_out()
	{
		InAppPurchasing shop = make_shop();
		// The cooldown ends one second from now on the real UTC clock.
		CyleBex.TimerManager.add_date_timer("50_coins_Cooldown", DateTime.UtcNow.AddSeconds(1), true);

		shop.purchase_item("50_coins");
		Assert.False(IAPManager.Instance.PurchaseInProgress);

		// Sleeping 1.1 seconds carries the real clock past the cooldown's end, so the second try
		// starts a purchase.
		Thread.Sleep(1100);
		shop.purchase_item("50_coins");
		Assert.True(IAPManager.Instance.PurchaseInProgress);
	}
}
