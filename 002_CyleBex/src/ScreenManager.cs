using System;
using UnityEngine;
using Com.DraviTia.CoinDozer;

public class ScreenManager : MonoBehaviour
{
	public static event Action<ScreenType, ScreenType> on_screen_change_event = null;

	public enum ScreenType : int
	{
		Main,
		Menu,
		Welcome,
		Shop,
		Collections,
		Quit,
		LENGTH
	}
	
	// x-view-abstract
	private static int[] CAMERA_POSITIONS = { 0, 10, -7, -10, 7, -15 };

	private static ScreenType m_current_screen = ScreenType.Main;

	private static ScreenManager s_instance = null;
	public void Awake()
	{
		s_instance = this;
	}

	public static ScreenManager get_instance()
	{
		if(s_instance == null)
			s_instance = new ScreenManager();
		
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

	public static void set_screen(ScreenType screen)
	{
		// Changes the current screen without moving the camera or raising the change event.
		m_current_screen = screen;
	}

	public static ScreenType get_screen()
	{
		return m_current_screen;
	}
}
