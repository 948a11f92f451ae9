/*
 * Tests that pause schedules the local notification for the full coin limit, that a "don't ask
 * again" answer to the review prompt is kept across a launch, and that cross-promotion points turn
 * into coins only for gains above the first total seen. The constructor starts each test with a
 * fresh prefs file, a reset engine and no local notifications scheduled.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class NotificationsReviewCrossPromoTests
{
	public NotificationsReviewCrossPromoTests()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
		EngineHost.Reset();
		// Scheduled notifications are cleared as well, since an earlier test's pause could have
		// left one behind.
		NotificationServices.CancelAllLocalNotifications();
	}

	[Fact]
	public void Pause_schedules_the_max_regen_notification_only_while_enabled()
	{
		GameObject proxy = new GameObject("JSProxy");
		proxy.AddComponent<CyleBexJavascriptProxy>();
		PlayerPrefs.SetString("last_game_played", "Christmas");
		PlayerPrefs.SetInt("Christmas_total_coins", 10);

		GameObject notifications = new GameObject("NotificationManager");
		notifications.AddComponent<NotificationsManager>();
		MaxRegenNotification max_regen = notifications.AddComponent<MaxRegenNotification>();
		// The texts are scene data, as the inspector gives them.
		typeof(MaxRegenNotification).GetField("m_random_alert_body_text", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(max_regen, new string[] { "{0} coins in {1}!" });
		notifications.AddComponent<NotificationManager>();
		// One frame lets the new components start before the pause is sent.
		EngineHost.Frame();

		DateTime before = DateTime.Now;
		EngineHost.Pause(true);
		LocalNotification[] scheduled = NotificationServices.scheduledLocalNotifications;
		Assert.Single(scheduled);
		// No offline gap: the 30 coins missing to the limit of 40, at 9 offline minutes each.
		Assert.InRange(scheduled[0].fireDate, before.AddMinutes(270), DateTime.Now.AddMinutes(270));
		// {0} becomes the limit of 40 and {1} becomes the machine last played.
		Assert.Equal("40 coins in Christmas!", scheduled[0].alertBody);

		EngineHost.Pause(false);
		// Resuming cancels the notification scheduled at pause.
		Assert.Empty(NotificationServices.scheduledLocalNotifications);

		NotificationsManager.Instance.NotificationsEnabled = false;
		EngineHost.Pause(true);
		// With notifications turned off, a pause schedules nothing.
		Assert.Empty(NotificationServices.scheduledLocalNotifications);
	}

	[Fact]
	public void Dont_ask_again_keeps_the_review_prompt_away_from_the_next_launch()
	{
		GameObject dialog = new GameObject("RateUsDialog");
		dialog.AddComponent<RateUsDialog>();
		EngineHost.Frame();

		RateUsDialog.show();
		// The helper returns true for both shows before the relaunch, whether the answer is
		// "later" or "dontask".
		Assert.True(EtceteraAndroidManager.answer_review_prompt("later"));
		RateUsDialog.show();
		Assert.True(EtceteraAndroidManager.answer_review_prompt("dontask"));

		// The next launch reads the answer back.
		UnityEngine.Object.Destroy(dialog);
		EngineHost.Frame();
		new GameObject("RateUsDialog").AddComponent<RateUsDialog>();
		EngineHost.Frame();
		RateUsDialog.show();
		// After the relaunch the helper returns false, so the stored "dontask" answer applies to
		// the new dialog.
		Assert.False(EtceteraAndroidManager.answer_review_prompt("rate"));
	}

	[Fact]
	public void Cross_promotion_points_become_coins_on_the_machine_last_played_once()
	{
		PlayerPrefs.SetString("last_game_played", "Christmas");
		PlayerPrefs.SetInt("Christmas_total_coins", 100);
		EngineHost.SceneBuilder = Scenes.Build;
		Application.LoadLevel("GameSelection");
		EngineHost.Run(0.5f);

		// The listener's object is turned off and on again before the points come.
		Scenes.Built["CrossPromo"].SetActive(false);
		// The object is turned off and on again here, as the comment above says happens before the
		// points come.
		Scenes.Built["CrossPromo"].SetActive(true);
		GameObject manager = GameObject.Find("CrossPromoManager");
		// The first total seen on this device counts as already received.
		manager.SendMessage("crossPromoPointsDidLoad", "50");
		Assert.Equal(100, PlayerPrefs.GetInt("Christmas_total_coins"));
		manager.SendMessage("crossPromoPointsDidLoad", "80");
		// The gain of 30 over the 50 already seen is added to the 100 seeded coins and shown in
		// the message.
		Assert.Equal(130, PlayerPrefs.GetInt("Christmas_total_coins"));
		Assert.Equal("+30 coins\nreceived!", Scenes.Built["Text_Bought_Coins_Message"].GetComponent<TextMesh>().text);
		manager.SendMessage("crossPromoPointsDidLoad", "80");
		// Sending the same total of 80 again adds nothing.
		Assert.Equal(130, PlayerPrefs.GetInt("Christmas_total_coins"));
	}
}
