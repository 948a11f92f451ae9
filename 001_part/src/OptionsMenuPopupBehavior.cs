/*
 * An options popup that polls touches every frame and acts on the button touched: change game,
 * sound toggle, notifications toggle, privacy policy or terms of service. Start finds the
 * persistent game-selection object by its clone name and sets the sound and notification visuals
 * to the current state. check_for_button_presses records the object hit by a touch that has just
 * begun, and do_button_action handles it in the same frame. Opening and closing the popup is
 * debounced. Changing game stores a target on the persistent object and loads the Loading scene.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class OptionsMenuPopupBehavior : MonoBehaviour
{
	[SerializeField]
	private GameObject OBJ_B_MENU_BUTTON_CHANGE_GAME;

	[SerializeField]
	private GameObject OBJ_B_QUIT_BUTTON_CHANGE_GAME;

	[SerializeField]
	private GameObject OBJ_B_BUTTON_SOUND_ON_OFF;

	[SerializeField]
	private GameObject OBJ_B_NOTIFICATIONS_ON_OFF;

	[SerializeField]
	private GameObject OBJ_B_BUTTON_PRIVACY_POLICY;

	[SerializeField]
	private GameObject OBJ_B_BUTTON_TERMS_OF_SERVICE;

	/// <summary>
	/// This is 1 only in a frame where a touch began on a hit object. Otherwise it is 0, so
	/// do_button_action does nothing.
	/// </summary>
	private int m_button_state;

	private GameObject m_last_button_touched;

	private PersistentGameSelected m_persistent_game_selected;

	/// <summary>
	/// Time of the last accepted activate_popup call.
	/// </summary>
	private float m_time_since_last_activate_click;

	private float DEBOUNCE_BUTTON_PRESS_DELTA;

	[SerializeField]
	private GameObject OBJ_SOUND_ON;

	[SerializeField]
	private GameObject OBJ_SOUND_ON_TEXT;

	[SerializeField]
	private GameObject OBJ_SOUND_OFF;

	[SerializeField]
	private GameObject OBJ_SOUND_OFF_TEXT;

	[SerializeField]
	private GameObject OBJ_NOTIFICATIONS_BUTTON_ON_TEXT;

	[SerializeField]
	private GameObject OBJ_NOTIFICATIONS_BUTTON_OFF_TEXT;

	public OptionsMenuPopupBehavior()
	{
		this.DEBOUNCE_BUTTON_PRESS_DELTA = 0.25f;
	}

	public virtual void Start()
	{
		GameObject game_selected_go = GameObject.Find("PersistentGameSelected(Clone)");
		if (game_selected_go)
		{
			this.m_persistent_game_selected = (PersistentGameSelected)game_selected_go.GetComponent("PersistentGameSelected");
		}
		else
		{
			Debug.Log("Couldn't locate PersistentGameSelected");
		}
		this.set_sound_button_image();
		this.set_notifications_button_image();
	}

	public virtual void activate_popup(bool fFlag)
	{
		// Calls within 0.25 seconds of the last accepted call are dropped, whether they show or
		// hide the popup. For example, if the last call was at 10.0, a call at 10.2 is ignored and
		// one at 10.3 is accepted. Because the field starts at 0, a call before 0.25 seconds of
		// game time is also ignored.
		if (Mathf.Abs(this.m_time_since_last_activate_click - Time.time) < this.DEBOUNCE_BUTTON_PRESS_DELTA)
		{
			return;
		}
		this.m_time_since_last_activate_click = Time.time;
		base.gameObject.SetActiveRecursively(fFlag);
	}

	public virtual void Update()
	{
		this.check_for_button_presses();
	}

	private void do_button_action()
	{
		if (this.m_button_state == 0)
		{
			return;
		}
		if (this.m_last_button_touched == this.OBJ_B_MENU_BUTTON_CHANGE_GAME || this.m_last_button_touched == this.OBJ_B_QUIT_BUTTON_CHANGE_GAME)
		{
			this.do_change_game_button_action();
			return;
		}
		if (this.m_last_button_touched == this.OBJ_B_BUTTON_SOUND_ON_OFF)
		{
			this.toggle_sound_on_off();
			return;
		}
		if (this.m_last_button_touched == this.OBJ_B_NOTIFICATIONS_ON_OFF)
		{
			this.toggle_notifications_on_off();
			return;
		}
		if (this.m_last_button_touched == this.OBJ_B_BUTTON_PRIVACY_POLICY)
		{
			// Both links need a network connection. Without one, the no-internet message is shown
			// instead.
			if (!NetworkStateManager.isConnected)
			{
				PopupMessage.instance.show_no_internet_message();
			}
			else
			{
				Application.OpenURL(URLData.PrivacyPolicyURL);
			}
			return;
		}
		if (this.m_last_button_touched == this.OBJ_B_BUTTON_TERMS_OF_SERVICE)
		{
			if (!NetworkStateManager.isConnected)
			{
				PopupMessage.instance.show_no_internet_message();
				return;
			}
			Application.OpenURL(URLData.TermsOfServiceURL);
		}
	}

	private void do_change_game_button_action()
	{
		if (GameState.ingameui_script)
		{
			// The in-game UI's screen-change handler is unsubscribed before the scene is replaced.
			ScreenManager.on_screen_change_event -= new Action<ScreenManager.ScreenType,ScreenManager.ScreenType>(GameState.ingameui_script.on_screen_change_event);
		}
		// The interstitial is skipped only when IAB_no_ads holds a nonzero value. A missing key
		// defaults to 0, so the interstitial is shown.
		if (PlayerPrefs.GetInt("IAB_no_ads", 0) == 0)
		{
			AdSystem.show_interstitial("default");
		}
		// Stored on the component that persists across scene loads, before the Loading scene is
		// loaded.
		this.m_persistent_game_selected.game_selected = "GameSelection";
		SceneUnloadNotifier.on_scene_unload();
		Application.LoadLevel("Loading");
	}

	private void toggle_sound_on_off()
	{
		// Here only the value 1 counts as on, while set_sound_button_image treats any nonzero
		// value as on. Both branches write 0 or 1 and save it under sound_onoff.
		if (GameState.sound_is_on == 1)
		{
			GameState.sound_is_on = 0;
			PlayerPrefs.SetInt("sound_onoff", 0);
			this.set_sound_button_image();
			return;
		}
		GameState.sound_is_on = 1;
		PlayerPrefs.SetInt("sound_onoff", 1);
		this.set_sound_button_image();
	}

	private void toggle_notifications_on_off()
	{
		// The labels are read back from the manager after the flip, so they show whatever the
		// manager reports.
		NotificationsManager.Instance.NotificationsEnabled = !NotificationsManager.Instance.NotificationsEnabled;
		this.set_notifications_button_image();
	}

	private void set_sound_button_image()
	{
		if (GameState.sound_is_on != 0)
		{
			this.OBJ_SOUND_ON.active = true;
			this.OBJ_SOUND_ON_TEXT.active = true;
			this.OBJ_SOUND_OFF.active = false;
			this.OBJ_SOUND_OFF_TEXT.active = false;
			return;
		}
		this.OBJ_SOUND_OFF.active = true;
		this.OBJ_SOUND_OFF_TEXT.active = true;
		this.OBJ_SOUND_ON.active = false;
		this.OBJ_SOUND_ON_TEXT.active = false;
	}

	private void set_notifications_button_image()
	{
		this.OBJ_NOTIFICATIONS_BUTTON_ON_TEXT.active = NotificationsManager.Instance.NotificationsEnabled;
		this.OBJ_NOTIFICATIONS_BUTTON_OFF_TEXT.active = !NotificationsManager.Instance.NotificationsEnabled;
	}

	private void check_for_button_presses()
	{
		if (InputTools.Get_Touch_Count() <= 0)
		{
			return;
		}
		Touch touch = default(Touch);
		// In the editor no touch is read, and a default Touch is passed to the InputTools calls
		// instead.
		if (!GameState.testing_in_editor)
		{
			touch = Input.GetTouch(0);
		}
		// Only a touch that begins on an object sets the button state; any other touch clears it.
		this.m_button_state = 0;
		if (InputTools.Raycast_Hit_Something(touch))
		{
			if (InputTools.Phase_is_Began(touch))
			{
				this.m_last_button_touched = InputTools.hit_object;
				this.m_button_state = 1;
			}
			else
			{
				this.m_button_state = 0;
			}
		}
		// Runs in every frame with at least one touch, but acts only when the state was set to 1
		// above.
		this.do_button_action();
	}

	public virtual void Main()
	{
	}
}
