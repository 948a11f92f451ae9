/*
 * Tests the A/B variables, level-up event and multivariate test that the game reports to Leanplum.
 * The constructor runs before each test, because xUnit builds a new instance of the class for
 * every test, and it gives each test a fresh prefs file and a reset engine. Values a test puts
 * into the static Leanplum tables are removed in finally blocks, so later tests do not see them.
 */
using System;
using System.IO;
using System.Linq;
using LeanplumSDK;
using UnityEngine;
using Xunit;

public class ABTestsAndMetricsTests
{
	public ABTestsAndMetricsTests()
	{
		// The new temporary file name is set before EngineHost.Reset, so that each test starts
		// from its own empty file.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
		EngineHost.Reset();
	}

	[Fact]
	public void Fixed_timestep_is_the_clamped_service_value_if_it_holds_one_else_the_default()
	{
		GameState game = new GameObject("GameState").AddComponent<GameState>();

		game.Set_Fixed_Timestep();
		// With no service value present, the test expects the default of 0.023.
		Assert.Equal(0.023f, Time.fixedDeltaTime);
		// The device's id started the service when the A/B variables were first read.
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, Leanplum.StartAttributes["advertiser_id"]);

		// The service value of 0.05 is above the range, so the assertion expects it to be clamped
		// down to 0.027.
		Leanplum.Variables["Fixed_Delta_Timestep"] = 0.05f;
		try
		{
			game.Set_Fixed_Timestep();
			Assert.Equal(0.027f, Time.fixedDeltaTime);
		}
		finally
		{
			// Removed in finally so that a failing assertion does not leave the service value
			// behind for later tests.
			Leanplum.Variables.Remove("Fixed_Delta_Timestep");
		}
	}

	[Fact]
	public void A_level_up_sends_Level_Up_with_the_machine_to_the_service()
	{
		// The Machine parameter checked below is the name of the level loaded here.
		Application.LoadLevel("Christmas");
		GameObject board = new GameObject("board");
		Sound sound = board.AddComponent<Sound>();
		sound.AUDIO_SOURCE = board.AddComponent<AudioSource>();
		sound.SFX_COLLECTION_UNLOCKED = new AudioClip();
		Progression progression = board.AddComponent<Progression>();
		progression.current_xp_display = new GameObject("xp").AddComponent<TextMesh>();
		progression.current_level_display = new GameObject("level").AddComponent<TextMesh>();
		progression.OBJ_LEVEL_BAR_PROGRESS = new GameObject("bar").transform;
		progression.FX_LEVEL_UP = board.AddComponent<ParticleEmitter>();
		// The level is computed from zero XP, so the 50 XP added below has to cross exactly one
		// level requirement to give Level 2.
		Progression.current_xp = 0;
		Progression.Loading_Determine_Level_And_Level_Reqs(0);
		// Only the events sent after this count are searched, and among them there must be exactly
		// one Level_Up.
		int sent_before = Leanplum.Events.Count;

		progression.Add_XP(50);

		var level_up = Assert.Single(Leanplum.Events.Skip(sent_before), e => e.Event == "Level_Up");
		Assert.Equal("Christmas", level_up.Parameters["Machine"]);
		Assert.Equal("2", level_up.Parameters["Level"]);
	}

	[Fact]
	public void A_player_keeps_the_first_picked_case_and_the_new_test_is_reported_once()
	{
		// The first start's weights pick "Few"; the second start's would pick "Many".
		var first = new MultivariativeTest<int>(0, "Coin_Test", "coin_test_case",
			new[] { new VariativeCase<int>("Few", 1, 10, 1), new VariativeCase<int>("Many", 2, 20, 0) });
		// The list is cleared so that the second test is built as new, not found as already
		// listed. It then has to read back the case the first test stored under the same key.
		MultivariativeTestMetrics.s_multivariative_test_list.Clear();
		var second = new MultivariativeTest<int>(0, "Coin_Test", "coin_test_case",
			new[] { new VariativeCase<int>("Few", 1, 10, 0), new VariativeCase<int>("Many", 2, 20, 1) });

		// 10 is the value of "Few", so both tests report Few, even though the second test's
		// weights favour Many.
		Assert.Equal(10, first.Value);
		Assert.Equal(10, second.Value);
		Assert.Single(Leanplum.Events, e => e.Parameters["st2"].Equals("Coin_Test"));
	}
}
