/*
 * Tracks the current screen and slides a camera sideways to show it. change_screen sets the
 * camera's x from a per-screen table, tells listeners the old and new screen, then records the new
 * one. Listeners reading screen during the event therefore still see the old value.
 */
using System;
using UnityEngine;
using Com.DraviTia.CoinDozer;

public class ScreenManager : MonoBehaviour
{
	public static event Action<ScreenType, ScreenType> on_screen_change_event = null;

	public enum ScreenType : int
	{
		MACHINE,
		MENU,
		WELCOME,
		SHOP,
		COLLECTION,
		QUIT_GAME,
		LENGTH,
		/// <summary>
		/// Shares value 0 with MACHINE, so it uses the same camera slot.
		/// </summary>
		MACHINE_SCREEN = MACHINE
	}
	
	// x-view-abstract
	private static int[] CAMERA_POSITIONS = { 0, 10, -7, -10, 7, -15 };

	private static ScreenType m_current_screen = ScreenType.MACHINE;

	private static ScreenManager s_instance = null;
	public void Awake()
	{
		s_instance = this;
	}

	public static ScreenManager get_instance()
	{
		// Creates a GameObject holding the component when none has woken yet; its Awake sets
		// s_instance as well.
		if(s_instance == null)
			s_instance = new GameObject("ScreenManager").AddComponent<ScreenManager>();
		
		return s_instance;
	}

	/// <summary>
	/// Changes the current screen.
	/// </summary>
	public static void change_screen(Transform camera, ScreenType new_screen)
	{
		// x-view-abstract
		Vector3 cameraPos = camera.position;
		cameraPos.x = CAMERA_POSITIONS[(int)new_screen];
		camera.position = cameraPos;

		if(on_screen_change_event != null)
			on_screen_change_event(m_current_screen, new_screen);
		
		m_current_screen = new_screen;
	}

	public static ScreenType screen
	{
		// Setting changes the current screen without moving the camera or raising the change event.
		set { m_current_screen = value; }
		get { return m_current_screen; }
	}
}
