/*
 * Shows the platform review prompt, but only while online, after an instance has started, and
 * until the player chooses never to be asked again. show subscribes the static handlers to the
 * three prompt outcomes, and each outcome unsubscribes them all. Refusing also stores a
 * PlayerPrefs flag that initialize reads on later starts.
 */
using UnityEngine;


public class RateUsDialog : MonoBehaviour
{
	public static RateUsDialog s_singleton = null;

	[SerializeField] string m_rate_us_dialog_title = null;
	[SerializeField] string m_rate_us_dialog_question = null;

	static bool s_showing_rate_us_dialog = false;
	static bool s_do_not_show_rate_us_again = false;
	static string s_do_not_show_rate_us_again_key = "rate_us_do_not_show";

	void Start()
	{
		if (s_singleton == null)
			s_singleton = this;
		else
			return;

		s_singleton = this;
		initialize();
	}

	public static void show()
	{
		// check if connected
		if (!NetworkStateManager.isConnected)
			return;

		if (s_singleton == null)
			return;

		if (s_do_not_show_rate_us_again)
			return;

		s_showing_rate_us_dialog = true;

		EtceteraAndroidManager.askForReviewDontAskAgainEvent += clicked_rate_us_do_not_show_again_button;
		EtceteraAndroidManager.askForReviewRemindMeLaterEvent += clicked_rate_us_button;
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent += clicked_rate_us_button;
		EtceteraAndroid.askForReviewNow(s_singleton.m_rate_us_dialog_title, s_singleton.m_rate_us_dialog_question, Platforms.IsAmazon);
	}

	public static void clicked_rate_us_button()
	{
		EtceteraAndroidManager.askForReviewDontAskAgainEvent -= clicked_rate_us_do_not_show_again_button;
		EtceteraAndroidManager.askForReviewRemindMeLaterEvent -= clicked_rate_us_button;
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= clicked_rate_us_button;
		s_showing_rate_us_dialog = false;
	}

	public static void clicked_rate_us_do_not_show_again_button()
	{
		PlayerPrefs.SetInt(s_do_not_show_rate_us_again_key, 1);
		clicked_rate_us_button();
	}

	public void initialize()
	{
		// The flag is loaded only here, so a refusal made this session does not set
		// s_do_not_show_rate_us_again until the next start.
		if (PlayerPrefs.HasKey(s_do_not_show_rate_us_again_key))
			s_do_not_show_rate_us_again = (PlayerPrefs.GetInt(s_do_not_show_rate_us_again_key, 0) == 1);
	}
}
