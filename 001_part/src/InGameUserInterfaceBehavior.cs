/*
 * Drives the in-game HUD of a coin machine scene: it turns touches (or mouse clicks in the editor,
 * through InputTools) into press, release and cancel calls on scene buttons, and dispatches
 * releases to screen changes, in-app purchases, ads, free-coin offers and metrics tracking. Awake
 * publishes the instance as GameState.ingameui_script and subscribes to ScreenManager screen
 * changes, which toggle the ad banner and a one-shot interstitial. Each set_camera_to_ method
 * moves the camera through ScreenManager and then reports the resulting screen to metrics. A
 * separate coroutine awards coins for time spent away, using a logoff timestamp that it keeps
 * re-saving while the game runs.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using ScreenType=ScreenManager.ScreenType;

[Serializable]
public class InGameUserInterfaceBehavior : MonoBehaviour
{
	public GameObject OBJ_AD_SPACE;
	public Material MAT_AD_MATERIAL;
	public Material MAT_AD_BLACK;
	/// <summary>
	/// Ad images; Start_In_Game_User_Interface_Behavior picks one at random, and that same index
	/// selects the entry of AD_URLS opened when the ad space is tapped.
	/// </summary>
	public	Texture[] AD_TEXTURES;
	/// <summary>
	/// Empty after construction; it is filled with five entries only when Main runs.
	/// </summary>
	private	String[] AD_URLS;
	private	int m_ad_url_index;
	/// <summary>
	/// Static, so it is shared by every instance through the static accessors below; when set, the
	/// next screen change away from the collection screen shows one interstitial and clears the
	/// flag.
	/// </summary>
	[NonSerialized]
	private static bool s_show_interstitial_on_back_button_press;
	public GameObject OBJ_CHEAT_COIN;
	public GameObject BUTTON_MENU;
	public GameObject BUTTON_MENU_RESUME_GAME;
	public GameObject OBJ_B_MORE_GAME;
	public GameObject OBJ_B_FREE_COINS;
	public GameObject OBJ_B_QUIT_YES;
	public GameObject OBJ_B_QUIT_NO;
	public GameObject OBJ_FREE_COINS_BACK;
	public GameObject OBJ_B_IAP_OPEN_SHOP;
	public GameObject OBJ_B_IAP_GET_50_COINS;
	public GameObject OBJ_B_IAP_GET_300_COINS;
	public GameObject OBJ_B_IAP_GET_750_COINS;
	public GameObject OBJ_B_IAP_GET_2000_COINS;
	public GameObject OBJ_B_IAP_GET_NO_ADS;
	public GameObject OBJ_B_IAP_BACK;
	public GameObject OBJ_B_PRIZES;
	public GameObject PRIZE_COLLECTION_BACK_BUTTON;
	public Transform TRANS_CAMERA;
	public float m_time_since_last_successful_purchase = -10;
	/// <summary>
	/// True once the pressed button has been cancelled, by sliding off or releasing elsewhere;
	/// Update uses it to cancel only once and to re-press when the finger slides back onto the
	/// button.
	/// </summary>
	private bool m_original_button_cancelled;
	/// <summary>
	/// Object that received the touch-began press, or null if the touch began on nothing; a release
	/// counts as a click only on this same object.
	/// </summary>
	private GameObject m_down_button;
	private bool was_new_player;
	private int game_type;
	/// <summary>
	/// Real time of the previous regen loop pass. It starts at 0, so the first pass runs the award
	/// check if more than 4 seconds have passed since startup.
	/// </summary>
	private float m_time_of_last_check;
	public InGameUserInterfaceBehavior()
	{
		AD_URLS = new String[]{};
	}
	public virtual void Awake()
	{
		GameState.ingameui_script = this;
		// on_screen_change_event then runs for every screen change and handles the banner and
		// interstitial toggling.
		ScreenManager.on_screen_change_event += on_screen_change_event;
	}
	public virtual void Start()
	{
		// The banner is enabled and shown on start. The remove-ads button is hidden when either
		// stored no-ads preference equals 1 or Platforms.IsAmazonUnlocked is true.
		AdSystem.enable_banner(AdSystemForSeasons.DEFAULT_BANNER);
		AdSystem.show_banner();
		if ((((sTools.Get_Pref("IAP_no_ads", 0) == 1) || (sTools.Get_Pref("IAB_no_ads", 0) == 1)) || (Platforms.IsAmazonUnlocked)))
		{
			disable_remove_ads_button();
		}
	}
	public virtual void disable_remove_ads_button()
	{
		GameObject button_buy_no_ads = GameObject.Find("Button_Buy_No_Ads");
		// The bool cast is Unity's existence test, so a scene without an object named
		// Button_Buy_No_Ads is skipped without error.
		if (((bool)button_buy_no_ads))
		{
			button_buy_no_ads.SetActiveRecursively(false);
		}
	}
	public virtual void Start_In_Game_User_Interface_Behavior()
	{
		// Random.Range with int arguments excludes the maximum, so the index falls in 0..Length-1;
		// with an empty AD_TEXTURES array the next line indexes out of range.
		m_ad_url_index = UnityEngine.Random.Range(0, AD_TEXTURES.Length);
		MAT_AD_MATERIAL.mainTexture = AD_TEXTURES[m_ad_url_index];
		// Raises the ad material's render queue so it draws after materials with lower queue
		// values.
		MAT_AD_MATERIAL.renderQueue = 13000;
	}
	public virtual void set_camera_to_collections()
	{
		// Every set_camera_to_ method keeps this order: change the screen first, then send "<level
		// name>:<screen>" to metrics, so the reported value is ScreenManager.screen as
		// change_screen leaves it.
		ScreenManager.change_screen(TRANS_CAMERA, ScreenType.COLLECTION);
		MetricsJavascriptInformationConverter.advance_state((((Application.loadedLevelName + ":") + ScreenManager.screen)).ToString());
	}
	public virtual void set_camera_to_options_menu()
	{
		ScreenManager.change_screen(TRANS_CAMERA, ScreenType.MENU);
		MetricsJavascriptInformationConverter.advance_state((((Application.loadedLevelName + ":") + ScreenManager.screen)).ToString());
	}
	public virtual void set_camera_to_quit_menu()
	{
		ScreenManager.change_screen(TRANS_CAMERA, ScreenType.QUIT_GAME);
		MetricsJavascriptInformationConverter.advance_state((((Application.loadedLevelName + ":") + ScreenManager.screen)).ToString());
	}
	public virtual void set_camera_to_machine()
	{
		ScreenManager.change_screen(TRANS_CAMERA, ScreenType.MACHINE);
		MetricsJavascriptInformationConverter.advance_state((((Application.loadedLevelName + ":") + ScreenManager.screen)).ToString());
	}
	public virtual void set_camera_to_shop()
	{
		ScreenManager.change_screen(TRANS_CAMERA, ScreenType.SHOP);
		MetricsJavascriptInformationConverter.advance_state((((Application.loadedLevelName + ":") + ScreenManager.screen)).ToString());
	}
	public virtual void set_camera_to_welcome()
	{
		ScreenManager.change_screen(TRANS_CAMERA, ScreenType.WELCOME);
		MetricsJavascriptInformationConverter.advance_state((((Application.loadedLevelName + ":") + ScreenManager.screen)).ToString());
	}
	public virtual void OnApplicationPause(bool paused)
	{
		if ((!(paused)))
		{
			if (was_new_player)
			{
				was_new_player = false;
			}
		}
	}
	/// <summary>
	/// Loops forever once started as a coroutine. Each pass waits 0.1 s, saves the current time as
	/// the logoff timestamp, then waits 0.5 s, so while the loop runs the stored timestamp is at
	/// most about 0.6 s old. A gap above 4 real seconds between passes therefore means time passed
	/// while the loop was not running, such as during a suspend.
	/// </summary>
	public virtual IEnumerator Offline_Multasking_Coin_Regeneration()
	{
		while (true)
		{
			if ((Time.realtimeSinceStartup - m_time_of_last_check) > 4)
			{
				// The per-game-type logoff time is read with DateTime.Now as the fallback; if that
				// fallback is returned, the difference is about zero and nothing is awarded.
				TimeSpan difference = System.DateTime.Now.Subtract(TimeUtility.get_date_from_key(((GameState.game_type + "_") + "logoff_time"), System.DateTime.Now));
				float minutes = ((float)difference.TotalMinutes);
				// Whole coins for the time away: minutes divided by the game type's offline regen
				// rate, truncated. For example, 30 minutes at a rate of 4 gives 7 coins.
				int coins_awarded = ((int)(minutes / CollectionBonus.get_offline_regen_rate(GameState.game_type)));
				int coin_limit = CollectionBonus.get_coin_regen_limit(GameState.game_type);
				// Coins are added only while the player is below the regen limit, and the top-up
				// is capped at that limit: with 18 coins, a limit of 20 and 7 awarded, only 2 are
				// added.
				if (((coins_awarded > 0) && (GameState.player_coins < coin_limit)))
				{
					if ((GameState.player_coins + coins_awarded) > coin_limit)
					{
						StartCoroutine_Auto(GameState.pan_player_script.Add_Coin_To_Player((coin_limit - GameState.player_coins), true));
					}
					else
					{
						StartCoroutine_Auto(GameState.pan_player_script.Add_Coin_To_Player(coins_awarded, true));
					}
				}
				// The welcome screen opens whenever coins were earned, even when the player was
				// already at or above the limit and nothing was added.
				if ((coins_awarded > 0))
				{
					// Once the top-up has reached the limit, the welcome screen shows the limit
					// message instead of the award.
					GameState.welcome_screen_script.Show_Welcome_Screen(coins_awarded);
				}
			}
			// Updated on every pass, including passes that award nothing, so each gap is measured
			// only from the previous pass.
			m_time_of_last_check = Time.realtimeSinceStartup;
			yield return new WaitForSeconds(0.1f);
			TimeUtility.save_date_with_key(((GameState.game_type + "_") + "logoff_time"), System.DateTime.Now);
			yield return new WaitForSeconds(0.5f);
		}
	}
	public virtual void Update()
	{
		// Unity's bool conversion treats a missing or destroyed game script as false; in that case
		// the error is logged on every frame until it is set.
		if (GameState.game_script)
		{
			GameState.game_script.Game_Script_Tapping();
		}
		else
		{
			Debug.LogError("The game script var is not initialized for some reason.");
		}
		// Only the first touch drives the HUD. In the editor the Touch stays default and
		// InputTools reads the mouse instead, so the touch argument is ignored there.
		if ((InputTools.Get_Touch_Count() > 0))
		{
			Touch touch = default(Touch);
			if ((!(GameState.testing_in_editor)))
			{
				touch = Input.GetTouch(0);
			}
			Ray ray = Camera.main.ScreenPointToRay(InputTools.Get_Position(touch));
			RaycastHit hit = default(RaycastHit);
			// Touch began: remember the hit object as the pressed button, or null when the touch
			// starts on empty space.
			if (InputTools.Phase_is_Began(touch))
			{
				if (InputTools.Raycast_Hit_Something(touch))
				{
					m_down_button = InputTools.hit_object;
					Button_Down(InputTools.hit_object);
				}
				else
				{
					m_down_button = null;
				}
			}
			else
			{
				if (InputTools.Phase_is_Ended(touch))
				{
					if (InputTools.Raycast_Hit_Something(touch))
					{
						// A click needs the release to land on the same object that was pressed;
						// releasing on another object or over nothing only cancels the press.
						if ((InputTools.hit_object == m_down_button))
						{
							Button_Up(InputTools.hit_object);
						}
						else
						{
							Button_Cancel(m_down_button);
						}
					}
					else
					{
						Button_Cancel(m_down_button);
					}
				}
				else
				{
					// Moved or stationary: sliding off the pressed button cancels it once, and
					// sliding back onto it presses it again. If the touch began on nothing,
					// m_down_button is null, and the cancel call that follows matches none of the
					// purchase buttons.
					if (InputTools.Raycast_Hit_Something(touch))
					{
						if ((InputTools.hit_object != m_down_button))
						{
							if ((!(m_original_button_cancelled)))
							{
								Button_Cancel(m_down_button);
							}
						}
						else
						{
							if (m_original_button_cancelled)
							{
								Button_Down(InputTools.hit_object);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Gives visual press feedback only: each of the five purchase buttons turns black when
	/// IAP_script allows a purchase, and any other object only resets the cancelled flag.
	/// Button_Cancel restores white under the same check.
	/// </summary>
	public virtual void Button_Down(GameObject touched_object)
	{
		m_original_button_cancelled = false;
		if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_50_COINS))
		{
			if (GameState.IAP_script.can_press_purchase_button())
			{
				touched_object.renderer.material.color = UnityEngine.Color.black;
			}
		}
		else
		{
			if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_300_COINS))
			{
				if (GameState.IAP_script.can_press_purchase_button())
				{
					touched_object.renderer.material.color = UnityEngine.Color.black;
				}
			}
			else
			{
				if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_750_COINS))
				{
					if (GameState.IAP_script.can_press_purchase_button())
					{
						touched_object.renderer.material.color = UnityEngine.Color.black;
					}
				}
				else
				{
					if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_2000_COINS))
					{
						if (GameState.IAP_script.can_press_purchase_button())
						{
							touched_object.renderer.material.color = UnityEngine.Color.black;
						}
					}
					else
					{
						if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_NO_ADS))
						{
							if (GameState.IAP_script.can_press_purchase_button())
							{
								touched_object.renderer.material.color = UnityEngine.Color.black;
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Runs Button_Cancel first so a purchase button's color is restored before its action. While
	/// GameState.paused is true the release does nothing else and is not tracked.
	/// </summary>
	public virtual void Button_Up(GameObject touched_object)
	{
		Button_Cancel(touched_object);
		if (GameState.paused)
		{
			return;
		}
		bool needs_tracking = true;
		// The prizes and collection-back checks form a chain separate from the one below, so such
		// a press also reaches that chain's final else, which clears needs_tracking; these two
		// buttons are not tracked.
		if ((touched_object == OBJ_B_PRIZES))
		{
			GameState.collections_manager_script.enabled = true;
			GameState.collections_manager_script.Set_Collectable_Counts_Display();
			set_camera_to_collections();
		}
		else
		{
			if ((touched_object == PRIZE_COLLECTION_BACK_BUTTON))
			{
				GameState.collections_manager_script.enabled = false;
				set_camera_to_machine();
			}
		}
		if ((touched_object == BUTTON_MENU))
		{
			set_camera_to_options_menu();
		}
		else
		{
			if ((touched_object == BUTTON_MENU_RESUME_GAME))
			{
				set_camera_to_machine();
			}
			else
			{
				// Actions that open network content (more games, shop, purchases, the ad link,
				// free coins) check NetworkStateManager.isConnected and show the no-internet popup
				// otherwise.
				if ((touched_object == OBJ_B_MORE_GAME))
				{
					if (NetworkStateManager.isConnected)
					{
						AdSystem.show_interstitial(AdSystemForSeasons.MORE_GAMES_INTERSTITIAL);
					}
					else
					{
						PopupMessage.instance.show_no_internet_message();
					}
				}
				else
				{
					if ((touched_object == OBJ_B_QUIT_YES))
					{
						// Returns to the machine screen before handing over to AdSystem.quit_game.
						set_camera_to_machine();
						AdSystem.quit_game();
					}
					else
					{
						if ((touched_object == OBJ_B_QUIT_NO))
						{
							set_camera_to_machine();
						}
						else
						{
							if ((touched_object == OBJ_B_IAP_OPEN_SHOP))
							{
								if (NetworkStateManager.isConnected)
								{
									set_camera_to_shop();
								}
								else
								{
									PopupMessage.instance.show_no_internet_message();
								}
							}
							else
							{
								if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_50_COINS))
								{
									// A purchase needs both the IAP press check and a connection;
									// if the IAP check fails, the press does nothing visible but
									// is still tracked.
									if (GameState.IAP_script.can_press_purchase_button())
									{
										if (NetworkStateManager.isConnected)
										{
											GameState.IAP_script.purchase_item("50_coins");
										}
										else
										{
											PopupMessage.instance.show_no_internet_message();
										}
									}
								}
								else
								{
									if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_300_COINS))
									{
										if (GameState.IAP_script.can_press_purchase_button())
										{
											if (NetworkStateManager.isConnected)
											{
												GameState.IAP_script.purchase_item("300_coins");
											}
											else
											{
												PopupMessage.instance.show_no_internet_message();
											}
										}
									}
									else
									{
										if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_750_COINS))
										{
											if (GameState.IAP_script.can_press_purchase_button())
											{
												if (NetworkStateManager.isConnected)
												{
													GameState.IAP_script.purchase_item("750_coins");
												}
												else
												{
													PopupMessage.instance.show_no_internet_message();
												}
											}
										}
										else
										{
											if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_2000_COINS))
											{
												if (GameState.IAP_script.can_press_purchase_button())
												{
													if (NetworkStateManager.isConnected)
													{
														GameState.IAP_script.purchase_item("2000_coins");
													}
													else
													{
														PopupMessage.instance.show_no_internet_message();
													}
												}
											}
											else
											{
												if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_NO_ADS))
												{
													if (GameState.IAP_script.can_press_purchase_button())
													{
														if (NetworkStateManager.isConnected)
														{
															GameState.IAP_script.purchase_item("remove_ads");
														}
														else
														{
															PopupMessage.instance.show_no_internet_message();
														}
													}
												}
												else
												{
													if ((touched_object == OBJ_B_IAP_BACK))
													{
														set_camera_to_machine();
													}
													else
													{
														if ((touched_object == OBJ_AD_SPACE))
														{
															if (NetworkStateManager.isConnected)
															{
																// m_ad_url_index is the index chosen for the
																// displayed ad texture.
																Application.OpenURL(AD_URLS[m_ad_url_index]);
															}
															else
															{
																PopupMessage.instance.show_no_internet_message();
															}
														}
														else
														{
															if ((touched_object == OBJ_B_FREE_COINS))
															{
																// When Platforms.IsAmazonUnlocked is true, free
																// coins opens the shop instead of an incentivized
																// offer, the same rule as
																// OutOfCoinsPopup.Pressed_Free_Button.
																if (Platforms.IsAmazonUnlocked)
																{
																	GameState.ingameui_script.set_camera_to_shop();
																}
																else
																{
																	if (NetworkStateManager.isConnected)
																	{
																		FreeCoins.show_incentivized();
																	}
																	else
																	{
																		PopupMessage.instance.show_no_internet_message();
																	}
																}
															}
															else
															{
																needs_tracking = false;
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Every handled press sends a ButtonPressed event carrying the level name and the pressed
		// object's name.
		if (needs_tracking)
		{
			MetricsJavascriptInformationConverter metrics = new MetricsJavascriptInformationConverter();
			metrics.add_param("Machine", Application.loadedLevelName);
			metrics.add_param("Button", touched_object.name);
			metrics.track_event("ButtonPressed", "Monetization", "UI", "HUD");
		}
	}
	public virtual void Button_Cancel(GameObject touched_object)
	{
		m_original_button_cancelled = true;
		if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_50_COINS))
		{
			if (GameState.IAP_script.can_press_purchase_button())
			{
				touched_object.renderer.material.color = UnityEngine.Color.white;
			}
		}
		else
		{
			if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_300_COINS))
			{
				if (GameState.IAP_script.can_press_purchase_button())
				{
					touched_object.renderer.material.color = UnityEngine.Color.white;
				}
			}
			else
			{
				if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_750_COINS))
				{
					if (GameState.IAP_script.can_press_purchase_button())
					{
						touched_object.renderer.material.color = UnityEngine.Color.white;
					}
				}
				else
				{
					if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_2000_COINS))
					{
						if (GameState.IAP_script.can_press_purchase_button())
						{
							touched_object.renderer.material.color = UnityEngine.Color.white;
						}
					}
					else
					{
						if ((touched_object == (UnityEngine.Object)OBJ_B_IAP_GET_NO_ADS))
						{
							if (GameState.IAP_script.can_press_purchase_button())
							{
								touched_object.renderer.material.color = UnityEngine.Color.white;
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Receives the old and new screen on every change. Leaving the collection screen shows at most
	/// one interstitial per time the flag is set, because the flag is cleared before the ad is
	/// requested. Leaving the shop shows the banner and entering it hides the banner; other changes
	/// leave the banner as it is.
	/// </summary>
	public virtual void on_screen_change_event(ScreenType current_screen, ScreenType new_screen)
	{
		if (((current_screen == ScreenType.COLLECTION) && (get_show_interstitial_on_back_button_press())))
		{
			set_show_interstitial_on_back_button_press(false);
			AdSystem.show_interstitial(AdSystemForSeasons.DEFAULT_INTERSTITIAL);
		}
		if ((current_screen == ScreenType.SHOP))
		{
			AdSystem.show_banner();
		}
		else
		{
			if ((new_screen == ScreenType.SHOP))
			{
				AdSystem.hide_banner();
			}
		}
	}
	public static void set_show_interstitial_on_back_button_press(bool status)
	{
		s_show_interstitial_on_back_button_press = status;
	}
	public static bool get_show_interstitial_on_back_button_press()
	{
		return s_show_interstitial_on_back_button_press;
	}
	public virtual void Main()
	{
		// Until this runs, AD_URLS is the empty array set by the constructor.
		AD_URLS = new String[]{"https://market.android.com/details?id=com.example.game1", "https://market.android.com/details?id=com.example.game2", "https://market.android.com/details?id=com.example.game3", "https://market.android.com/details?id=com.example.game4", "https://market.android.com/details?id=com.example.game5"};
	}
}
