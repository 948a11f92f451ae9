using UnityEngine;

/// <summary>
/// Shows one message at a time on its object's TextMesh for the message's time, then clears it.
/// </summary>
public class PopupMessage : MonoBehaviour
{
	public enum PopupType
	{
		NORMAL,
		COIN,
		SUCCESS,
		MAIL,
		STATUS_MSG,
		NETWORK_REQUIRED,
		CoinsGained
	}

	const float DEFAULT_DISPLAY_SECS = 3f;

	static PopupMessage s_instance;
	TextMesh m_text;
	float m_hide_time;

	// When no scene holds one, the first message makes one, kept across scenes.
	public static PopupMessage instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject obj = new GameObject("PopupMessage");
				obj.AddComponent<TextMesh>();
				DontDestroyOnLoad(obj);
				obj.AddComponent<PopupMessage>();
			}
			return s_instance;
		}
	}

	public void Awake()
	{
		s_instance = this;
		m_text = GetComponent<TextMesh>();
	}

	public static void show(PopupType type, string message)
	{
		show(type, message, DEFAULT_DISPLAY_SECS);
	}

	public static void show(PopupType type, string message, float seconds)
	{
		instance.m_text.text = message;
		instance.m_hide_time = Time.time + seconds;
	}

	public void show_no_internet_message()
	{
		show(PopupType.NETWORK_REQUIRED, "Internet Connection \n Required");
	}

	public void Update()
	{
		if (Time.time >= m_hide_time)
			m_text.text = string.Empty;
	}
}
