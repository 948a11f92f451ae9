/*
 * Tests pieces that stand on their own: the move of the old Christmas save keys under the machine
 * prefix, the selection camera's nearest-model search, the parsing of cross-promo messages, number
 * formatting, a position lerp coroutine and a singleton lookup. Each test gets a fresh prefs file
 * and a reset engine from the constructor.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LibraryAndMigrationTests
{
	public LibraryAndMigrationTests()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
		EngineHost.Reset();
	}

	[Fact]
	public void Christmas_migration_moves_the_old_keys_under_the_machine_prefix()
	{
		PlayerPrefs.SetInt("total_coins", 321);
		PlayerPrefs.SetInt("cp_coins_rec", 7);
		PlayerPrefs.SetInt("tj_coins_rec", 9);
		PlayerPrefs.SetInt("sp_coins_saved", 1);
		PlayerPrefs.SetInt("s_sp_coin_type0", 4);
		PlayerPrefs.SetInt("current_xp", 55);

		// The cp_ and tj_ "coins_rec" keys come back under "points_rec" names, not just with the
		// prefix added.
		ChristmasMigration.Migrate_Old_Christmas_Player_Prefs_To_Holidays();

		Assert.Equal(321, sTools.Get_Pref("Christmas_total_coins", 0));
		Assert.Equal(55, sTools.Get_Pref("Christmas_current_xp", 0));
		Assert.Equal(7, sTools.Get_Pref("Christmas_cp_points_rec", 0));
		Assert.Equal(9, sTools.Get_Pref("Christmas_tj_points_rec", 0));
		Assert.Equal(4, sTools.Get_Pref("Christmas_s_sp_coin_type0", 0));
		// The old keys are deleted after they are moved, not copied.
		Assert.False(PlayerPrefs.HasKey("total_coins"));
		Assert.False(PlayerPrefs.HasKey("cp_coins_rec"));
		Assert.False(PlayerPrefs.HasKey("current_xp"));

		// A second run finds no old save and leaves the moved keys alone.
		ChristmasMigration.Migrate_Old_Christmas_Player_Prefs_To_Holidays();
		// The value is still 321 after the second run, so the moved key was not overwritten.
		Assert.Equal(321, sTools.Get_Pref("Christmas_total_coins", 0));
	}

	[Fact]
	public void Selection_camera_finds_the_model_nearest_to_it()
	{
		GameObject rotator = new GameObject("rotator");
		rotator.transform.position = new Vector3(0, 0, 5);
		rotator.transform.eulerAngles = new Vector3(0, 90, 0);
		GameObject[] models = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			models[i] = new GameObject("model" + i);
			models[i].transform.parent = rotator.transform;
			// The local z values are -10, 0 and 10 for model0, model1 and model2. Under the
			// 90-degree turn they lie at world x = -10, 0 and 10, all with z = 5.
			models[i].transform.localPosition = new Vector3(0, 0, (i - 1) * 10);
		}
		GameObject cam = new GameObject("Main Camera");
		// A camera is tagged MainCamera so that Unity's Camera.main can find it.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		GameSelectionCameraBehavior behavior = cam.AddComponent<GameSelectionCameraBehavior>();
		behavior.gameSceneModels = models;

		// The rotator turns its local z onto world x, so the camera at world x = 12 is nearest model2.
		cam.transform.position = new Vector3(12, 0, 5);
		// At x = 12 the camera is 2 from model2 and 12 from model1.
		Assert.Same(models[2], behavior.FindClosestGameModelToCamera());
		cam.transform.position = new Vector3(-9, 0, 5);
		// At x = -9 the camera is 1 from model0 and 9 from model1.
		Assert.Same(models[0], behavior.FindClosestGameModelToCamera());
	}

	[Fact]
	public void Cross_promo_manager_turns_a_native_app_message_into_its_event()
	{
		GameObject go = new GameObject("anything");
		go.AddComponent<CrossPromoManager>();
		// The object was created as "anything", so this find only succeeds if the component
		// renames its object. The message below is sent by that name.
		Assert.NotNull(GameObject.Find("CrossPromoManager"));

		int id = 0, status = 0;
		string name = null;
		CrossPromoManager.CrossPromoInstallDelegate handler = (a, b, c) => { id = a; status = b; name = c; };
		CrossPromoManager.loadInstalledApp += handler;
		try
		{
			// The message "12|1|Snow|Day" gives 12 as the id and 1 as the status. The rest,
			// "Snow|Day", is kept whole as the name, so only the first two bars split the message.
			GameObject.Find("CrossPromoManager").SendMessage("crossPromoLoadInstalledApp", "12|1|Snow|Day");
		}
		finally
		{
			// The handler is removed in finally because the event is static and would otherwise
			// keep firing for later tests.
			CrossPromoManager.loadInstalledApp -= handler;
		}
		Assert.Equal(12, id);
		Assert.Equal(1, status);
		Assert.Equal("Snow|Day", name);
	}

	[Fact]
	public void Two_digit_amounts_under_one_keep_their_digits_after_the_point()
	{
		// A value under one has no leading zero, and 3.456 is cut to 3.45 rather than rounded to
		// 3.46.
		Assert.Equal(".45", sTools.Truncate_Number_Two_Digits(0.45f));
		Assert.Equal("3.45", sTools.Truncate_Number_Two_Digits(3.456f));
	}

	[Fact]
	public void A_position_lerp_ends_on_its_end_point()
	{
		GameObject go = new GameObject("mover");
		CoroutineManager.Instance.start_coroutine(go, "move", GameHelper.lerp_position_coroutine(go.transform, Vector3.zero, new Vector3(0, 0, 1), 0.5f));
		// The engine runs for twice the lerp's 0.5 seconds. Assert.Equal then compares the fields
		// exactly, so the coroutine must land on the end point, not one step short of it.
		EngineHost.Run(1);
		Assert.Equal(new Vector3(0, 0, 1), go.transform.localPosition);
	}

	[Fact]
	public void Singleton_hands_out_the_instance_of_its_scene()
	{
		NotificationsManager manager = new GameObject("notifications").AddComponent<NotificationsManager>();
		Assert.Same(manager, NotificationsManager.Instance);
	}
}
