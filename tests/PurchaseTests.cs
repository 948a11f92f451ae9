using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	public PurchaseTests()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
		EngineHost.Reset();
	}

	// The shop and the proxy that hands out what is bought, for a player who has played before.
	static InAppPurchasing make_shop()
	{
		// These 40 coins on Christmas are what the tests check stay unchanged when no coins should
		// be granted.
		PlayerPrefs.SetInt("Christmas_total_coins", 40);
		new GameObject("CyleBexJavascriptProxy").AddComponent<CyleBexJavascriptProxy>();
		InAppPurchasing shop = new GameObject("InAppPurchasing").AddComponent<InAppPurchasing>();
		// One frame lets the proxy and shop start before a purchase is made.
		EngineHost.Frame();
		return shop;
	}

	static string popup_text()
	{
		return PopupMessage.instance.GetComponent<TextMesh>().text;
	}

	[Fact]
	public void An_unpaid_answer_gives_nothing_and_frees_the_buttons()
	{
		InAppPurchasing shop = make_shop();
		foreach (string offer in new[] { "50_coins", "remove_ads", "valentines" })
		{
			shop.purchase_item(offer);
			// The buttons stay locked and the popup waits from the request until the answer
			// arrives.
			Assert.False(shop.can_press_purchase_button());
			Assert.StartsWith("Communicating with iTunes", popup_text());
			EngineHost.Run(1f);
			Assert.True(shop.can_press_purchase_button());
			Assert.Equal("Purchase Cancelled", popup_text());
		}
		// After three unpaid answers, no coins or entitlements were granted.
		Assert.Equal(40, PlayerPrefs.GetInt("Christmas_total_coins"));
		Assert.False(PlayerPrefs.HasKey("IAB_no_ads"));
		Assert.False(PlayerPrefs.HasKey("IAB_valentine"));
		Assert.False(shop.was_purchase_made());
	}

	// The shop's scene loads again while the purchases' manager lives on: the old shop hears nothing more.
	[Fact]
	public void A_shop_that_is_gone_hears_no_more_purchase_answers()
	{
		// The first shop is destroyed, and a frame passes so the destruction takes effect before
		// the second shop is made.
		UnityEngine.Object.Destroy(make_shop().gameObject);
		EngineHost.Frame();
		InAppPurchasing shop = new GameObject("InAppPurchasing").AddComponent<InAppPurchasing>();
		EngineHost.Frame();
		var output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		shop.purchase_item("50_coins");
		EngineHost.Run(1f);
		Console.SetOut(console);
		Assert.Equal("Purchase Cancelled", popup_text());
		// The destroyed shop must not be called, so the captured output may not contain "Error".
		Assert.DoesNotContain("Error", output.ToString());
	}

	[Fact]
	public void A_paid_coin_pack_adds_its_coins_to_the_machine_last_played()
	{
		InAppPurchasing shop = make_shop();
		// The machine last played is switched to Valentines, so the pack must go there and not to
		// Christmas.
		PlayerPrefs.SetString("last_game_played", "Valentines");
		PlayerPrefs.SetInt("Valentines_total_coins", 10);
		AppStore.Instance.pays = true;

		shop.purchase_item("300_coins");
		EngineHost.Run(1f);

		// 10 + 300 = 310 on Valentines, while Christmas keeps its 40.
		Assert.Equal(310, PlayerPrefs.GetInt("Valentines_total_coins"));
		Assert.Equal(40, PlayerPrefs.GetInt("Christmas_total_coins"));
		Assert.True(shop.was_purchase_made());
		Assert.True(shop.can_press_purchase_button());
	}

	[Fact]
	public void A_paid_valentines_unlocks_it_on_the_selection_screen()
	{
		// The scene builder builds nothing, so the selection scene holds only the objects created
		// by hand below.
		EngineHost.SceneBuilder = delegate(string name) { };
		Application.LoadLevel("GameSelection");
		InAppPurchasing shop = make_shop();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameSelectionGUIBehavior gui = new GameObject("GameSelectionGUI").AddComponent<GameSelectionGUIBehavior>();
		gui.enabled = false;
		// All three arrays share one empty array, so the GUI has no per-machine objects to touch.
		gui.machine_specific_uis = gui.machine_specific_buttons = gui.easter_locked_objects = new GameObject[0];
		gui.easter_button = new GameObject("easter_button");
		gui.valentine_button = new GameObject("valentine_button");
		gui.valentine_button.SetActive(false);
		gui.buy_it_now_valentines_button = new GameObject("buy_it_now_valentines_button");
		gui.valentine_locked_objects = new[] { new GameObject("valentine_lock") };
		AppStore.Instance.pays = true;

		gui.valentines_buy_it_now();
		EngineHost.Run(1f);

		Assert.True(gui.valentine_button.activeSelf);
		// A destroyed Unity object compares equal to null, so these two checks mean the button and
		// the lock were destroyed.
		Assert.True(gui.buy_it_now_valentines_button == null);
		Assert.True(gui.valentine_locked_objects[0] == null);
		Assert.False(GameState.is_valentines_locked);
		// Buying Valentines leaves Easter locked.
		Assert.True(GameState.is_easter_locked);
	}

	[Fact]
	public void An_owned_entitlement_is_not_sold_again()
	{
		InAppPurchasing shop = make_shop();
		PlayerPrefs.SetInt("IAB_valentine", 1);
		AppStore.Instance.pays = true;

		shop.purchase_item("valentines");
		// Valentines is already owned, so the purchase is refused before any request starts.
		Assert.False(IAPManager.Instance.PurchaseInProgress);
		EngineHost.Run(1f);

		Assert.Equal("Purchase Cancelled", popup_text());
		Assert.False(shop.was_purchase_made());
	}

	[Fact]
	public void A_new_install_gets_back_only_what_was_paid()
	{
		InAppPurchasing shop = make_shop();
		AppStore.Instance.pays = true;
		shop.purchase_item("remove_ads");
		EngineHost.Run(1f);
		AppStore.Instance.pays = false;
		shop.purchase_item("valentines");
		EngineHost.Run(1f);

		// Deleting all prefs and destroying the shop stands for a new install on the same store
		// account.
		PlayerPrefs.DeleteAll();
		UnityEngine.Object.Destroy(shop.gameObject);
		make_shop();
		EngineHost.Run(1f);

		// The paid remove_ads comes back, but the unpaid valentines does not.
		Assert.Equal(1, PlayerPrefs.GetInt("IAB_no_ads"));
		Assert.False(PlayerPrefs.HasKey("IAB_valentine"));
	}
}
