// The game's scenes, each built from one table as the engine loads a scene file: the objects, where they sit,
// their tag, their components and the inspector values the scripts read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Build is the only public entry, and the tables and helpers below serve it. Built also resolves
/// the object names used in field values.
/// </summary>
public static class Scenes
{
	// --automations: the machine scenes hold the Automations component, as a developer's scene did.
	public static bool Automations;
	// The current scene's objects by name, and those whose showing and hiding the player reports.
	public static Dictionary<string, GameObject> Built = new Dictionary<string, GameObject>();
	/// <summary>
	/// Besides rows flagged R, every row with a btn component is added here. Build clears both
	/// collections first, so they describe only the latest scene.
	/// </summary>
	public static List<GameObject> Reported = new List<GameObject>();

	// Each row: name | parent | position | rotation | scale | tag | flags | components | fields.
	// Flags: 0 starts inactive (at the root, a prefab), R reported when it shows or hides, K kept across scenes
	// (built once), A only with --automations. Components: type names, or btn (a tappable box), txt, art, body.
	// Fields: "field=value" (an object by name, "." for this one, "#N" for N blank placeholders, numbers, text,
	// "/" between texts); a bare "field" names the object of that name. Serialized references left empty get a
	// blank placeholder named after the field.
	static readonly string[] GameSelection =
	{
		"SessionManager||||||K|SessionManager SessionListener",
		"AdSystemForSeasons|SessionManager|||||| AdSystemForSeasons",
		"NotificationManager|SessionManager||||||NotificationsManager NotificationManager DayNotification HalfRegenNotification MaxRegenNotification|"
			+ "HalfRegenNotification.m_random_alert_body_text=You have {0} Coins waiting in {1}!;"
			+ "MaxRegenNotification.m_random_alert_body_text=Your {1} machine is full with {0} Coins!",
		"FreeCoins|SessionManager||||||FreeCoins",
		"Tapjoy|SessionManager||||||Tapjoy",
		"CyleBexJavascriptProxy|SessionManager||||||CyleBexJavascriptProxy",
		"InAppPurchasing|SessionManager||||||InAppPurchasing",
		"OutOfCoinsInterstitial|SessionManager||||||OutOfCoinsInterstitial",
		"CrossPromo|SessionManager||||||CrossPromo CrossPromoEventListener",
		"CrossPromoManager|SessionManager||||||CrossPromoManager",
		"RateUsDialog|SessionManager||||||RateUsDialog|m_rate_us_dialog_title=Rate this game;m_rate_us_dialog_question=Enjoying the game? Please rate it.",
		"GameSelectionScene||||||| GameSelectionSceneBehavior",
		"Sound|||||||Sound",
		"PersistentGameSelected||||||0|PersistentGameSelected",
		"Main Camera||0 4 14|29.7 180 0||MainCamera||Camera GameSelectionCameraBehavior|gameSceneModels=ChristmasModel EasterModel ValentinesModel",
		"ExitPrompt||||||0|ExitPrompt",
		"ModelParent|||344.1 0 0",
		"ModelRotator|ModelParent||||||GameSelectionGameModelRotatorBehavior|gameSceneModels=ChristmasModel EasterModel ValentinesModel;radius=3;gameSelectionGUI=GameSelectionGUI;m_exit_prompt=ExitPrompt",
		"ChristmasModel|ModelRotator||||||art",
		"EasterModel|ModelRotator||||||art",
		"ValentinesModel|ModelRotator||||||art",
		"CoinField||||||| GameSelectionCoinsFieldBehavior|CoinPrefabs=#2",
		"GameSelectionGUI|Main Camera|0 0 1.5|||||GameSelectionGUIBehavior|machine_specific_uis=ChristmasUI ValentinesUI EasterUI;"
			+ "machine_specific_buttons=ChristmasPlayButton ValentinesPlayButton EasterPlayButton;m_model_rotator=ModelRotator;easter_button;valentine_button;"
			+ "easter_locked_objects=easter_locked_objects;valentine_locked_objects=valentine_locked_objects;buy_it_now_valentines_button;buy_it_now_easter_button;"
			+ "GAMESELECTED_PREFAB=PersistentGameSelected;arrowObjects=#2",
		"ChristmasUI|GameSelectionGUI||||||art",
		"ValentinesUI|GameSelectionGUI||||||art",
		"valentine_locked_objects|ValentinesUI||||||art",
		"buy_it_now_valentines_button|ValentinesUI|0 -0.5 0||0.15 0.08 0.05|||btn",
		"EasterUI|GameSelectionGUI||||||art",
		"easter_locked_objects|EasterUI||||||art",
		"buy_it_now_easter_button|EasterUI|0 -0.5 0||0.15 0.08 0.05|||btn",
		"ChristmasPlayButton|GameSelectionGUI|0 -0.5 0||0.15 0.08 0.05|||btn",
		"valentine_button|GameSelectionGUI||||||art",
		"ValentinesPlayButton|valentine_button|0 -0.5 0||0.15 0.08 0.05|||btn",
		"easter_button|GameSelectionGUI||||||art",
		"EasterPlayButton|easter_button|0 -0.5 0||0.15 0.08 0.05|||btn",
		"Text_Bought_Coins_Message|GameSelectionGUI|0 0.3 0|||||txt CoinAmountPopupBehavior",
	};

	/// <summary>
	/// A single object holding the Loading script, with no fields.
	/// </summary>
	static readonly string[] Loading = { "Loading|||||||Loading" };

	/// <summary>
	/// The order matters twice: the camera's SPECIAL_COIN_PREFABS lists the coins in this order,
	/// and each coin prefab's m_coin_type is its index here.
	/// </summary>
	static readonly string[] CoinNames = { "Gold", "Blue", "Red", "LightBlue", "Silver", "GC", "XP15", "XP30", "XP50", "Giant", "Gift", "Blizzard" };

	// The three machines share one table; each gives its type and its prize collections, in the order of
	// the set indices CollectionsManager names.
	static string[] Machine(string type, params string[] collections)
	{
		// The fixed rows come first, and the message, dot, coin and collection rows are appended
		// below. A field may name an object from those later rows, because Build sets fields only
		// after every row exists. Messages is a static field that is initialised before any call
		// to Machine. In Pan_Player, the first six messages fill the TRANS_BONUS_MESSAGES array,
		// and each later one becomes a bare field, for example TRANS_PRIZE_MESSAGE.
		var rows = new List<string>
		{
			"Coin_Gold_Box||||0.3 0.3 0.05||0|body Coin|COLLIDER=.",
			"PREFAB_FX_NEW_TRINKET_SPARKLE||||||0|ParticleEmitter",
			"Main Camera||0 3.5 -4.5|35 0 0||MainCamera||Camera Spawner ScreenManager|PREFAB_GOLD_COIN=Coin_Gold;PREFAB_GOLD_COIN_W_BOX=Coin_Gold_Box;"
				+ "SPECIAL_COIN_PREFABS=" + string.Join(" ", CoinNames.Select(n => "Coin_" + n)) + ";TRANS_GIANT_COIN_SPAWN;TRANS_COIN_SPAWN;"
				+ "STARTUP_LOCATION_OF_SPECIAL_COIN_01;STARTUP_LOCATION_OF_SPECIAL_COIN_02;STARTUP_LOCATION_OF_GIFT",
			"TRANS_COIN_SPAWN||-0.8 0.1 -2|90 0 0",
			"TRANS_GIANT_COIN_SPAWN||0 1.5 1.2|90 0 0",
			"STARTUP_LOCATION_OF_SPECIAL_COIN_01||-0.3 0.15 -1",
			"STARTUP_LOCATION_OF_SPECIAL_COIN_02||0.3 0.15 -0.4",
			"STARTUP_LOCATION_OF_GIFT||0 0.3 -0.7",
			"TRANS_TRINKET_SPAWN||0 1.2 0.4",
			"MBP_Floor||0 -0.05 -0.4||2.6 0.1 4.4|||art Collider CoinBlizzardCheck",
			"floor_Button||0 0.05 0.95||1.2 0.1 0.7|||btn|isTrigger=1",
			"Plow||0 0.15 1||2.2 0.3 0.2|||body Plow|isKinematic=1",
			"TRANS_HOLE_FILLERS||0 0.1 1.2||||0",
			"HoleFiller_Left|TRANS_HOLE_FILLERS|-1.2 0 0||0.2 0.3 0.2|||body|isKinematic=1",
			"HoleFiller_Right|TRANS_HOLE_FILLERS|1.2 0 0||0.2 0.3 0.2|||body|isKinematic=1",
			"ObjectMassChanger||0 0.1 -1.5||2.4 0.2 0.5|||Collider ObjectMassChanger|isTrigger=1;m_new_mass_of_objects_entering_cube=1;m_is_first_cube=1",
			"Pan_Player||0 -0.3 -2.8||2.6 0.2 0.3|||Collider Pan_Player TutorialPopup|isTrigger=1;TEXT_TOTAL_COINS=Text_Coins;"
				+ "TEXT_COIN_INCOME_POPUP;TEXT_GC_OBJS;S_PROMPT_TRY_TAPPING;S_PROMPT_DOUBLE_TRIPLE;S_PROMPT_COIN_ATTACK;TRANS_BONUS_MESSAGES="
				+ string.Join(" ", Messages.Take(6)) + ";" + string.Join(";", Messages.Skip(6)),
			"Pan_Carnie_Left||-1.45 -0.3 -1||0.2 0.2 3|||Collider Pan_Carnie|isTrigger=1",
			"Pan_Carnie_Right||1.45 -0.3 -1||0.2 0.2 3|||Collider Pan_Carnie|isTrigger=1",
			"Sound|||||||Sound",
			"BlizzardEffect|||||||BlizzardEffect|m_floor=MBP_Floor",
			"Automations||||||A|Automations",
			"InGameUI|||||||InGameUserInterfaceBehavior|TRANS_CAMERA=Main Camera;AD_TEXTURES=#5;OBJ_AD_SPACE;BUTTON_MENU;BUTTON_MENU_RESUME_GAME;"
				+ "OBJ_B_MORE_GAME;OBJ_B_FREE_COINS;OBJ_B_QUIT_YES;OBJ_B_QUIT_NO;OBJ_B_IAP_OPEN_SHOP;OBJ_B_IAP_GET_50_COINS;OBJ_B_IAP_GET_300_COINS;"
				+ "OBJ_B_IAP_GET_750_COINS;OBJ_B_IAP_GET_2000_COINS;OBJ_B_IAP_GET_NO_ADS=Button_Buy_No_Ads;OBJ_B_IAP_BACK;OBJ_B_PRIZES;PRIZE_COLLECTION_BACK_BUTTON",
			// The screens sit side by side; ScreenManager moves the camera along x to the one it shows.
			"Screen_Machine||0 3.5 -4.5|35 0 0",
			"GameState|Screen_Machine|0 0.6 1.5|||||GameState|game_type_passed_in=" + type + ";PREFAB_GOLD_COIN=Coin_Gold;PREFAB_GOLD_COIN_W_BOX=Coin_Gold_Box;"
				+ "OBJ_FLOOR_BUTTON=floor_Button;OBJ_PLOW=Plow;COIN_DROP_LOCATION_OBJECTS=floor_Button Plow;A_COIN_DOT_RENDERERS=" + Members("Coin_Dot", "", 6) + ";TRANS_HOLE_FILLERS;"
				+ "S_TUTORIAL_POPUP=Pan_Player;OBJ_NO_COINS_ARROWS_PARENT;OBJ_T_TAP_HERE",
			"Progression|Screen_Machine|0 0.78 1.5|||||Progression|S_PROMPT_LEVELING;TRANS_LEVEL_UP;TRANS_PLUS_1_REGEN",
			"Text_Coins|Screen_Machine|-0.4 0.78 1.5|||||txt",
			"TEXT_COIN_INCOME_POPUP|Screen_Machine|-0.4 0.68 1.5|||||txt",
			"TEXT_GC_OBJS|Screen_Machine|0 0.5 1.5|||||txt",
			"Text_Bought_Coins_Message|Screen_Machine|0 0.4 1.5|||||txt CoinAmountPopupBehavior",
			"BUTTON_MENU|Screen_Machine|0.45 0.78 1.5||0.1 0.06 0.02|||btn",
			"OBJ_B_IAP_OPEN_SHOP|Screen_Machine|-0.45 -0.78 1.5||0.1 0.06 0.02|||btn",
			"OBJ_B_FREE_COINS|Screen_Machine|0 -0.78 1.5||0.1 0.06 0.02|||btn",
			"OBJ_B_PRIZES|Screen_Machine|0.45 -0.78 1.5||0.1 0.06 0.02|||btn",
			"OBJ_NO_COINS_ARROWS_PARENT|Screen_Machine|0 -0.65 1.5||||0R|art",
			"OBJ_T_TAP_HERE|Screen_Machine|0 0.3 1.5||||R|art",
			// The tray's messages rest out of sight at y -50 and float up from -0.3 when they show.
			"Messages|Screen_Machine|0 0 1.5",
			"S_PROMPT_TRY_TAPPING|Screen_Machine|0 0.2 1.5||||0R|ArrowPrompt",
			"S_PROMPT_DOUBLE_TRIPLE|Screen_Machine|0 0.2 1.5||||0R|ArrowPrompt",
			"S_PROMPT_COIN_ATTACK|Screen_Machine|0 0.2 1.5||||0R|ArrowPrompt",
			"S_PROMPT_LEVELING|Screen_Machine|0 0.2 1.5||||0R|ArrowPrompt",
			"TRANS_LEVEL_UP|Screen_Machine|0 0.1 1.5||||0R|art",
			"TRANS_PLUS_1_REGEN|Screen_Machine|0 0.1 1.5||||0R|art",
			"OutOfCoinsPopup|Screen_Machine|0 0 1.4|||||OutOfCoinsPopup|OBJ_POPUP_OPAQUE;OBJ_POPUP_TRANSPARENT;TEXT_TIMER=OBJ_TIMER;OBJ_TIMER;"
				+ "OBJ_B_FREE;OBJ_B_BUY;OBJ_B_CLOSE;OBJ_BACKGROUND",
			"OBJ_BACKGROUND|OutOfCoinsPopup|||||0|art",
			"OBJ_POPUP_OPAQUE|OutOfCoinsPopup|||||0R|art",
			"OBJ_POPUP_TRANSPARENT|OutOfCoinsPopup|||||0R|art",
			"OBJ_TIMER|OutOfCoinsPopup|0 0.1 0||||0|txt",
			"OBJ_B_FREE|OutOfCoinsPopup|-0.3 -0.3 0||0.1 0.06 0.02||0|btn",
			"OBJ_B_BUY|OutOfCoinsPopup|0 -0.3 0||0.1 0.06 0.02||0|btn",
			"OBJ_B_CLOSE|OutOfCoinsPopup|0.3 -0.3 0||0.1 0.06 0.02||0|btn",
			"Screen_Menu||10 3.5 -4.5|35 0 0",
			"OptionsMenu|Screen_Menu|0 0 1.5|||||OptionsMenuPopupBehavior|OBJ_B_MENU_BUTTON_CHANGE_GAME;OBJ_B_QUIT_BUTTON_CHANGE_GAME;"
				+ "OBJ_B_BUTTON_SOUND_ON_OFF;OBJ_B_NOTIFICATIONS_ON_OFF;OBJ_B_BUTTON_PRIVACY_POLICY;OBJ_B_BUTTON_TERMS_OF_SERVICE;OBJ_SOUND_ON;OBJ_SOUND_OFF;"
				+ "OBJ_NOTIFICATIONS_BUTTON_ON_TEXT;OBJ_NOTIFICATIONS_BUTTON_OFF_TEXT",
			"BUTTON_MENU_RESUME_GAME|OptionsMenu|0 0.6 0||0.1 0.06 0.02|||btn",
			"OBJ_B_MENU_BUTTON_CHANGE_GAME|OptionsMenu|0 0.4 0||0.1 0.06 0.02|||btn",
			"OBJ_B_BUTTON_SOUND_ON_OFF|OptionsMenu|0 0.2 0||0.1 0.06 0.02|||btn",
			"OBJ_SOUND_ON|OptionsMenu|0.3 0.2 0||||R|art",
			"OBJ_SOUND_OFF|OptionsMenu|0.3 0.2 0||||R|art",
			"OBJ_B_NOTIFICATIONS_ON_OFF|OptionsMenu|0 0 0||0.1 0.06 0.02|||btn",
			"OBJ_NOTIFICATIONS_BUTTON_ON_TEXT|OptionsMenu|0.3 0 0||||R|art",
			"OBJ_NOTIFICATIONS_BUTTON_OFF_TEXT|OptionsMenu|0.3 0 0||||R|art",
			"OBJ_B_MORE_GAME|OptionsMenu|0 -0.2 0||0.1 0.06 0.02|||btn",
			"OBJ_B_BUTTON_PRIVACY_POLICY|OptionsMenu|0 -0.4 0||0.1 0.06 0.02|||btn",
			"OBJ_B_BUTTON_TERMS_OF_SERVICE|OptionsMenu|0 -0.6 0||0.1 0.06 0.02|||btn",
			"OBJ_AD_SPACE|OptionsMenu|0 -0.78 0||0.1 0.06 0.02|||btn",
			"Screen_Welcome||-7 3.5 -4.5|35 0 0",
			"WelcomeScreen|Screen_Welcome|0 0 1.5|||||WelcomeScreen|OBJ_B_CONTINUE;OBJ_B_WHY;S_PROMPT_WHY",
			"OBJ_B_CONTINUE|WelcomeScreen|0 -0.5 0||0.1 0.06 0.02|||btn",
			"OBJ_B_WHY|WelcomeScreen|0 -0.7 0||0.1 0.06 0.02|||btn",
			"S_PROMPT_WHY|WelcomeScreen|0 0.5 0||||0R|ArrowPrompt",
			"Screen_Shop||-10 3.5 -4.5|35 0 0",
			"OBJ_B_IAP_GET_50_COINS|Screen_Shop|0 0.5 1.5||0.1 0.06 0.02|||btn",
			"OBJ_B_IAP_GET_300_COINS|Screen_Shop|0 0.3 1.5||0.1 0.06 0.02|||btn",
			"OBJ_B_IAP_GET_750_COINS|Screen_Shop|0 0.1 1.5||0.1 0.06 0.02|||btn",
			"OBJ_B_IAP_GET_2000_COINS|Screen_Shop|0 -0.1 1.5||0.1 0.06 0.02|||btn",
			"Button_Buy_No_Ads|Screen_Shop|0 -0.3 1.5||0.1 0.06 0.02|||btn",
			"OBJ_B_IAP_BACK|Screen_Shop|0 -0.6 1.5||0.1 0.06 0.02|||btn",
			"Screen_Quit||-15 3.5 -4.5|35 0 0",
			"OBJ_B_QUIT_YES|Screen_Quit|-0.2 0 1.5||0.1 0.06 0.02|||btn",
			"OBJ_B_QUIT_NO|Screen_Quit|0.2 0 1.5||0.1 0.06 0.02|||btn",
			"OBJ_B_QUIT_BUTTON_CHANGE_GAME|Screen_Quit|0 -0.3 1.5||0.1 0.06 0.02|||btn",
			// The collections menu scrolls on y between 0.76 and 3.6; each set is a row of its four prizes and its lock.
			"Screen_Collections||7 3.5 -4.5|35 0 0",
			"CollectionsManager|Screen_Collections|0 0.76 1.5|||||CollectionsManager|COLLECTIONS_ARRAY=" + string.Join(" ", collections.Select(Id))
				+ ";TEXTURE_LOCK_AND_TIERS=#7;PREFAB_FX_NEW_TRINKET_SPARKLE;OBJ_PRIZE_INFO_AREA;OBJ_B_SELL;TRANS_TRINKET_SPAWN;"
				+ "ADS_SELECTED_BACKGROUND_POS_Y=ADS_SELECTED_BACKGROUND_POS_Y0 ADS_SELECTED_BACKGROUND_POS_Y1",
			"ADS_SELECTED_BACKGROUND_POS_Y0|CollectionsManager|0 -0.8 0",
			"ADS_SELECTED_BACKGROUND_POS_Y1|CollectionsManager|0 -0.8 0",
			"OBJ_PRIZE_INFO_AREA|Screen_Collections|0 -0.8 1.5|||||art",
			"OBJ_B_SELL|OBJ_PRIZE_INFO_AREA|0.45 0 0||0.1 0.06 0.02|||btn",
			"PRIZE_COLLECTION_BACK_BUTTON|Screen_Collections|-0.45 -0.8 1.5||0.1 0.06 0.02|||btn",
		};
		// Each message is reported and starts active; for example, TRANS_PRIZE_MESSAGE becomes the
		// row TRANS_PRIZE_MESSAGE|Messages|0 -50 0||||R|art.
		rows.AddRange(Messages.Select(message => message + "|Messages|0 -50 0||||R|art"));
		// The six drop dots in a row under the coin total.
		for (int dot = 0; dot < 6; dot++)
			rows.Add("Coin_Dot" + dot + "|Screen_Machine|" + (-0.25f + dot * 0.1f).ToString(CultureInfo.InvariantCulture) + " 0.7 1.5||||R|art");
		// One inactive root prefab per coin, whose collider field COLLIDER=. points at itself. The
		// loop index becomes m_coin_type, so Coin_Gold gets 0 and Coin_Blizzard gets 11.
		for (int coin = 0; coin < CoinNames.Length; coin++)
			rows.Add("Coin_" + CoinNames[coin] + "||||0.3 0.3 0.05||0|body Coin|COLLIDER=.;m_coin_type=" + coin);
		// One Collection row per set, in the order given, each 0.145 below the last: set 0 sits at
		// y -0.06 and set 2 at -0.35.
		for (int set = 0; set < collections.Length; set++)
		{
			// Spaces are removed because COLLECTIONS_ARRAY and the member lists are split on
			// spaces; Christmas Trees becomes ChristmasTrees.
			string id = Id(collections[set]);
			// COLLECTION_TYPE keeps the spaced name, while object names use the id. For
			// ChristmasTrees, A_COLLECTABLES_TEXT gets ChristmasTrees0 to ChristmasTrees3, and
			// A_TRINKET_PREFABS gets ChristmasTreesPrize0 to ChristmasTreesPrize3. OBJ_LOCK names
			// the lock row added after the members.
			rows.Add(id + "|CollectionsManager|0 " + (-0.06f - set * 0.145f).ToString(CultureInfo.InvariantCulture) + " 0|||||Collection|COLLECTION_TYPE="
				+ collections[set] + ";TRINKET_VALUE=10;BEST_VISIBILITY_POS_Y=0.76;OBJ_LOCK=" + id + "Lock;A_COLLECTABLES_TEXT=" + Members(id, "")
				+ ";A_TRINKET_PREFABS=" + Members(id, "Prize"));
			// The members sit at x -0.4, -0.2, 0 and 0.2, and the lock at 0.4 ends the row. Each
			// member is tappable and so is reported. Each prize is an inactive root prefab with a
			// body.
			for (int member = 0; member < 4; member++)
			{
				rows.Add(id + member + "|" + id + "|" + (-0.4f + member * 0.2f).ToString(CultureInfo.InvariantCulture) + " 0 0||0.08 0.06 0.02|Trinket||btn txt");
				rows.Add(id + "Prize" + member + "||||0.3 0.3 0.3|Trinket|0|body Prize");
			}
			rows.Add(id + "Lock|" + id + "|0.4 0 0||0.08 0.06 0.02|Lock_Icon||btn");
		}
		return rows.ToArray();
	}

	/// <summary>
	/// Machine sends the first six entries to the TRANS_BONUS_MESSAGES array and each later one to
	/// the field of the same name. Inserting an entry before the seventh therefore moves a message
	/// between the array and the named fields.
	/// </summary>
	static readonly string[] Messages =
	{
		"TRANS_BONUS_MESSAGES0", "TRANS_BONUS_MESSAGES1", "TRANS_BONUS_MESSAGES2", "TRANS_BONUS_MESSAGES3", "TRANS_BONUS_MESSAGES4",
		"TRANS_BONUS_MESSAGES5", "TRANS_PRIZE_MESSAGE", "TRANS_BLUE_COIN_MESSAGE", "TRANS_RED_COIN_MESSAGE", "TRANS_GIFT_COIN_MESSAGE",
		"TRANS_SILVER_COIN_MESSAGE", "TRANS_COIN_WALL_MESSAGE", "TRANS_BONUS_XP_MESSAGE", "TRANS_BLIZZARD_COIN_MESSAGE"
	};

	static string Id(string collection) { return collection.Replace(" ", ""); }
	/// <summary>
	/// Members("Coin_Dot", "", 6) gives Coin_Dot0 through Coin_Dot5. The default count of four
	/// matches a set's four members.
	/// </summary>
	static string Members(string id, string kind, int count = 4) { return string.Join(" ", Enumerable.Range(0, count).Select(m => id + kind + m)); }

	/// <summary>
	/// Machine tables are made afresh on each call. Build reads Table twice, and its two passes
	/// line up only because Machine returns identical rows each time.
	/// </summary>
	static string[] Table(string scene)
	{
		switch (scene)
		{
			case "GameSelection": return GameSelection;
			case "Loading": return Loading;
			case "Christmas":
				return Machine(scene, "Stars", "Christmas Trees", "Bells", "Figurines", "Presents", "Santa Suit", "Wreaths", "Ornaments", "Sugar Cookies", "Candles");
			case "Valentines":
				return Machine(scene, "Flowers", "Bears", "Bracelets", "Hearts", "Roses", "Chocolates", "Rings", "Candies", "Charms");
			case "Easter":
				return Machine(scene, "EggsOne", "ChocoBunny", "Tulips", "Basket", "EasterBunny", "EggsTwo", "ChocoBell", "EasterHat", "Chicks");
		}
		// Any other name throws, after Build has already cleared Built and Reported.
		throw new ArgumentException("No scene " + scene);
	}

	// Builds the scene: every object inactive first, then the inspector values, then the objects wake in the
	// table's order, as the engine wakes a loaded scene.
	public static void Build(string scene)
	{
		Built.Clear();
		Reported.Clear();
		var rows = new List<(GameObject go, string flags)>();
		// Holds the names of rows that were not built. A row whose parent was skipped is skipped
		// too. So if an earlier build left a SessionManager object, Find sees it, and the ten
		// children under it are passed over with it.
		var skipped = new HashSet<string>();
		foreach (string line in Table(scene))
		{
			// The eight extra separators give every row at least nine cells, so a short row such
			// as Loading|||||||Loading still has c[8].
			string[] c = (line + "||||||||").Split('|').Select(s => s.Trim()).ToArray();
			string name = c[0], parent = c[1], flags = c[6];
			if (skipped.Contains(parent) || (flags.Contains('A') && !Automations) || (flags.Contains('K') && GameObject.Find(name) != null))
			{
				skipped.Add(name);
				continue;
			}
			var go = new GameObject(name);
			// Components added to an inactive object get no Awake until it activates, so no script
			// runs before its fields and placeholders are filled.
			go.SetActive(false);
			// Built[parent] throws KeyNotFoundException if the parent's row comes later or is
			// misspelled, so each parent must come before its children.
			Place(go, parent == "" ? null : Built[parent], c[2], c[3], c[4]);
			if (c[5] != "") go.tag = c[5];
			// Shorthands expand first; for example, btn adds MeshRenderer and Collider. An unknown
			// type name throws in Find.
			foreach (string type in c[7].Split(' ', StringSplitOptions.RemoveEmptyEntries).SelectMany(Expand))
				go.AddComponent(Find(type));
			// Names must be unique within a scene, because a repeated name makes Add throw.
			Built.Add(name, go);
			rows.Add((go, flags));
			if (flags.Contains('R') || c[7].Contains("btn")) Reported.Add(go);
		}
		// Fields are set only now, when every object exists, so a value may name a row further
		// down. Cells are not trimmed here: the name is trimmed below, and Set trims both sides.
		foreach (string line in Table(scene))
		{
			string[] c = (line + "||||||||").Split('|');
			// Skipped rows have no entry, so their fields are ignored. A bare field such as
			// easter_button becomes easter_button=easter_button.
			if (Built.TryGetValue(c[0].Trim(), out GameObject go))
				foreach (string field in c[8].Split(';', StringSplitOptions.RemoveEmptyEntries))
					Set(go, field.Contains('=') ? field : field + "=" + field);
		}
		// This runs after the explicit values because FillPlaceholders fills only fields that are
		// still null. It runs before activation so that Awake sees the placeholders.
		foreach (var row in rows) FillPlaceholders(row.go);
		// Rows flagged 0 stay inactive. At the root they serve as prefabs; a child such as
		// OBJ_TIMER stays hidden until something activates it.
		foreach (var row in rows) row.go.SetActive(!row.flags.Contains('0'));
	}

	/// <summary>
	/// The object is parented first so the numbers are local to the parent. Blank cells give
	/// position zero, no rotation and scale one. Rotations are Euler degrees, for example 29.7 180
	/// 0.
	/// </summary>
	static void Place(GameObject go, GameObject parent, string position, string rotation, string scale)
	{
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = position == "" ? Vector3.zero : Vector(position, ' ');
		go.transform.localEulerAngles = rotation == "" ? Vector3.zero : Vector(rotation, ' ');
		go.transform.localScale = scale == "" ? Vector3.one : Vector(scale, ' ');
	}

	/// <summary>
	/// Table cells separate the numbers with spaces. Vector3 field values use commas, because
	/// spaces already split array items.
	/// </summary>
	static Vector3 Vector(string text, char separator)
	{
		// The invariant culture makes 0.3 parse the same on every locale. Extra numbers are
		// ignored, and fewer than three throw IndexOutOfRangeException.
		float[] v = text.Split(separator, StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		return new Vector3(v[0], v[1], v[2]);
	}

	/// <summary>
	/// Unlike the shorthands, any other name is passed on as a single component type.
	/// </summary>
	static IEnumerable<string> Expand(string type)
	{
		switch (type)
		{
			case "btn": return new[] { "MeshRenderer", "Collider" };
			case "txt": return new[] { "TextMesh", "MeshRenderer" };
			case "art": return new[] { "MeshRenderer" };
			case "body": return new[] { "Rigidbody", "Collider", "MeshRenderer" };
		}
		return new[] { type };
	}

	/// <summary>
	/// The name as written is looked up in the game's assembly first, then as a UnityEngine type,
	/// so Camera resolves to UnityEngine.Camera. A name found in neither throws.
	/// </summary>
	static Type Find(string type)
	{
		return typeof(GameState).Assembly.GetType(type) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + type)
			?? throw new ArgumentException("No component type " + type);
	}

	/// <summary>
	/// The walk climbs BaseType because a base class's private fields are not returned through the
	/// derived type. The most derived declaration wins, and the result is null if no class has the
	/// field.
	/// </summary>
	static FieldInfo Field(Type type, string name)
	{
		for (; type != null; type = type.BaseType)
		{
			FieldInfo f = type.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) return f;
		}
		return null;
	}

	// "field=value" or "Type.field=value" on the first component of the object that has the field.
	static void Set(GameObject go, string assignment)
	{
		// Build always supplies an '=', and only the first one splits, so a value may itself
		// contain '='.
		int eq = assignment.IndexOf('=');
		string name = assignment.Substring(0, eq).Trim(), value = assignment.Substring(eq + 1).Trim();
		int dot = name.IndexOf('.');
		// Without a type prefix, the first component in GetComponents order that has the field
		// takes the value, and later components are left alone.
		foreach (Component c in go.GetComponents<Component>())
		{
			// With no dot, dot is -1, so the type test is skipped and Substring(0) keeps the whole
			// name. With a dot, only the component whose short type name matches is tried. So
			// HalfRegenNotification.m_random_alert_body_text never reaches MaxRegenNotification on
			// the same object.
			FieldInfo f = dot < 0 || c.GetType().Name == name.Substring(0, dot) ? Field(c.GetType(), name.Substring(dot + 1)) : null;
			if (f == null) continue;
			f.SetValue(c, Value(f.FieldType, value, go, f.Name));
			return;
		}
		throw new ArgumentException(go.name + " has no field " + name);
	}

	static object Value(Type type, string value, GameObject owner, string field)
	{
		// For an array, #N makes N names from the field: CoinPrefabs=#2 gives #CoinPrefabs0 and
		// #CoinPrefabs1, and each becomes a placeholder below. Text arrays split on '/', and all
		// other arrays split on spaces. Each item then converts as a single element.
		if (type.IsArray)
		{
			Type element = type.GetElementType();
			string[] items = value.StartsWith("#") ? Enumerable.Range(0, int.Parse(value.Substring(1))).Select(i => "#" + field + i).ToArray()
				: element == typeof(string) ? value.Split('/') : value.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Array array = Array.CreateInstance(element, items.Length);
			for (int i = 0; i < items.Length; i++) array.SetValue(Value(element, items[i].Trim(), owner, field), i);
			return array;
		}
		if (type == typeof(string)) return value;
		if (type == typeof(int)) return int.Parse(value, CultureInfo.InvariantCulture);
		if (type == typeof(float)) return float.Parse(value, CultureInfo.InvariantCulture);
		// Only 1 or true give true; any other text, 0 included, gives false.
		if (type == typeof(bool)) return value == "1" || value == "true";
		if (type == typeof(Vector3)) return Vector(value, ',');
		// #name makes a placeholder called name under the owner.
		if (value.StartsWith("#")) return Placeholder(type, value.Substring(1), owner);
		// A dot means the owner itself; any other name must be a row built in this scene.
		GameObject go = value == "." ? owner : Built.TryGetValue(value, out GameObject found) ? found : throw new ArgumentException("No object " + value);
		if (type == typeof(GameObject)) return go;
		if (type == typeof(Transform)) return go.transform;
		// Any other type is taken as a component on the named object; for example,
		// TEXT_TIMER=OBJ_TIMER takes OBJ_TIMER's component of the field's type. If there is none,
		// it throws.
		return go.GetComponent(type) ?? throw new ArgumentException(value + " has no " + type.Name);
	}

	// The engine's defaults for what the inspector left empty: a blank placeholder for a reference to a scene
	// object or an asset, an empty array, an empty text. References to the game's own scripts stay empty.
	static void FillPlaceholders(GameObject go)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			// Only the game's own scripts are filled; engine components keep their own defaults.
			if (c.GetType().Assembly != typeof(GameState).Assembly) continue;
			// Fields declared on the game's base classes are included; the walk stops at
			// MonoBehaviour.
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					// Unity's rule: public fields are serialized unless marked NonSerialized, and
					// private fields only with SerializeField.
					bool serialized = f.IsPublic ? !f.IsNotSerialized : f.GetCustomAttribute<SerializeField>() != null;
					// Read-only fields, and fields that already hold a value from Set or an
					// initializer, are left as they are.
					if (!serialized || f.IsInitOnly || f.GetValue(c) != null) continue;
					// Arrays become empty and strings become empty text. The namespace test limits
					// placeholders to UnityEngine object types.
					if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType.Namespace == "UnityEngine" && typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(c, Placeholder(f.FieldType, f.Name, go));
				}
		}
	}

	static Object Placeholder(Type type, string name, GameObject owner)
	{
		// A type that is neither a GameObject nor a component is made with its parameterless
		// constructor and named after the field.
		if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
		{
			var asset = (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		// Every other placeholder is a new object of that name, under the owner, at its origin and
		// with unit scale.
		var go = new GameObject(name);
		Place(go, owner, "", "", "");
		// GameObject and Transform need only the transform. Renderer is abstract, so a
		// MeshRenderer is added for it. Any other component type is added as requested.
		Component c = type == typeof(GameObject) || type == typeof(Transform) ? go.transform : go.AddComponent(type == typeof(Renderer) ? typeof(MeshRenderer) : type);
		// Every placeholder object ends up with a renderer, whatever type was requested.
		if (!go.GetComponent<Renderer>()) go.AddComponent<MeshRenderer>();
		return type == typeof(GameObject) ? go : c;
	}
}
