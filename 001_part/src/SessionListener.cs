/*
 * Relays application pause and quit notifications from SessionManager to up to three managers held
 * in static fields. Awake keeps the object alive across scene loads and subscribes to both
 * SessionManager events, and the set_ methods fill the statics, which every instance shares. On
 * each event the handlers call the collections manager, then the spawner, then the game center,
 * skipping any that was never set.
 */
using System;
using UnityEngine;

[Serializable]
public class SessionListener : MonoBehaviour
{
/*
SessionListener listens for dispatched messages from SessionManager, and relays them to its managed managers.

*/

//--------------------------------------------------------------------------------
// Vars 

	[NonSerialized] static CollectionsManager m_collections_manager;
	/// <summary>
	/// These are static, so a setter works whether it is called before or after Awake, because the
	/// fields are only read when an event fires.
	/// </summary>
	[NonSerialized] static Spawner            m_spawner;
	[NonSerialized] static GameCenterScript	m_game_center;

//--------------------------------------------------------------------------------
// Awake


	public virtual void Awake()
	{
		// Keeps this object across scene loads so relaying continues after the scene that created
		// it unloads.
		DontDestroyOnLoad( gameObject );

		// The lambda forwards session_ending unchanged as an object.
		SessionManager.OnApplicationPauseEvent += (session_ending) => on_application_pause(session_ending);
		SessionManager.OnApplicationQuitEvent  += on_application_quit;

	}


//--------------------------------------------------------------------------------
// Add


	public static void set_collections_manager(CollectionsManager manager_in){ m_collections_manager = manager_in; }
	/// <summary>
	/// Passing null unregisters a manager, because both handlers skip null fields.
	/// </summary>
	public static void set_spawner            (Spawner spawner_in)           { m_spawner = spawner_in; }
	public static void set_game_center		  (GameCenterScript game_center_in)	{m_game_center = game_center_in; }


//--------------------------------------------------------------------------------
// Application pause


	public virtual void on_application_pause(object session_ending)
	{
		if (m_collections_manager != null)
			m_collections_manager.on_application_pause(session_ending);

		if (m_spawner != null)
			m_spawner.on_application_pause( (bool)session_ending);

		if (m_game_center != null)
			m_game_center.on_application_pause((bool)session_ending);

	}

	
	/// <summary>
	/// Takes no argument and uses the same call order and null checks as the pause handler.
	/// </summary>
	public virtual void on_application_quit()
	{
		if (m_collections_manager != null)
			m_collections_manager.on_application_quit();

		if (m_spawner != null)
			m_spawner.on_application_quit();

		if (m_game_center != null)
			m_game_center.on_application_quit();
	}

	
}
