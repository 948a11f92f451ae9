// Stands in for Prime31's Etcetera plugin: the device's review prompt and the events of its answer.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		EtceteraAndroidManager.s_prompt_showing = true;
		Debug.Log("Review prompt: " + title + " - " + message + " [dontask | later | rate]");
	}
}

public class EtceteraAndroidManager : Prime31.AbstractManager
{
	public static event Action askForReviewDontAskAgainEvent;
	public static event Action askForReviewRemindMeLaterEvent;
	public static event Action askForReviewWillOpenMarketEvent;
	internal static bool s_prompt_showing;

	// The person at the device answers the showing prompt: "dontask", "later" or "rate".
	public static bool answer_review_prompt(string answer)
	{
		int i = Array.IndexOf(new string[] { "dontask", "later", "rate" }, answer);
		if (!s_prompt_showing || i < 0)
			return false;
		s_prompt_showing = false;
		Action answered = new Action[] { askForReviewDontAskAgainEvent, askForReviewRemindMeLaterEvent, askForReviewWillOpenMarketEvent }[i];
		if (answered != null)
			answered();
		return true;
	}
}
