using System;
using UnityEngine;

/// <summary>
/// Turns the engine's pause and quit messages into session events and counts the sessions played.
/// Kept across scenes from the first one on.
/// </summary>
public class SessionManager : MonoBehaviour
{
	// The argument is whether the session ends: false, the app is only going into the background.
	public static event Action<bool> OnApplicationPauseEvent;
	// The argument is whether the pause was long enough to start a new session.
	public static event Action<bool> OnApplicationResumeEvent;
	public static event Action OnApplicationQuitEvent;

	const string NUM_SESSIONS_KEY = "SessionManager::num_sessions_played";
	const double NEW_SESSION_PAUSE_SECONDS = 5 * 60;

	static SessionManager s_instance;
	DateTime m_pause_time;

	public static int num_sessions_played
	{
		get { return PlayerPrefs.GetInt(NUM_SESSIONS_KEY, 0); }
	}

	public void Awake()
	{
		// The first scene is loaded again later; its copy would count a session twice.
		if (s_instance != null)
		{
			Destroy(this);
			return;
		}
		s_instance = this;
		DontDestroyOnLoad(gameObject);
		start_session();
	}

	void start_session()
	{
		PlayerPrefs.SetInt(NUM_SESSIONS_KEY, num_sessions_played + 1);
	}

	public void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			m_pause_time = DateTime.Now;
			if (OnApplicationPauseEvent != null)
				OnApplicationPauseEvent(false);
			return;
		}
		bool new_session = (DateTime.Now - m_pause_time).TotalSeconds > NEW_SESSION_PAUSE_SECONDS;
		if (new_session)
			start_session();
		if (OnApplicationResumeEvent != null)
			OnApplicationResumeEvent(new_session);
	}

	public void OnApplicationQuit()
	{
		if (OnApplicationQuitEvent != null)
			OnApplicationQuitEvent();
	}
}
