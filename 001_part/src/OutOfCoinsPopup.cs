/*
 * Shows an out-of-coins popup with a regen countdown and free, buy and close buttons. Update
 * tracks how long the player has had zero coins; once the configured delay passes,
 * Show_Popup_If_Allowed opens the popup when called, and the popup closes itself as soon as coins
 * return. Awake keeps only the opaque or transparent variant chosen by ABVariables and registers
 * the instance as GameState.out_of_coins_popup_script. Input is read through InputTools with
 * press, slide and release handling, and releases on the popup buttons lead to the shop, the
 * free-coins offer or closing.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class OutOfCoinsPopup : MonoBehaviour
{
	public GameObject OBJ_POPUP_OPAQUE;
	public GameObject OBJ_POPUP_TRANSPARENT;
	public TextMesh TEXT_TIMER;
	public GameObject OBJ_TIMER;
	public GameObject OBJ_B_FREE;
	public GameObject OBJ_B_BUY;
	public GameObject OBJ_B_CLOSE;
	public GameObject OBJ_BACKGROUND;
	private Vector3 m_popup_active_position = new Vector3(0, 0, 0);
	private Vector3 m_popup_inactive_position;
	private bool m_popup_active;
	private bool m_ignore_input_to_popup;
	private float m_delay_from_zero_coins_to_allow_popup = 5;
	private float m_delay_start_time;
	private bool m_popup_is_allowed;
	private bool m_running_popup_delay_timer;
	private	bool m_original_button_cancelled;
	private GameObject m_down_button;
	public virtual void Awake()
	{
		Debug.Log("AWAKE");
		// The destroyed variant then tests false under Unity's bool check, so Start and
		// Activate_Objects check both variants before using them.
		if ((ABVariables.use_transparent_out_of_coins_popup == 1))
		{
			UnityEngine.Object.Destroy(OBJ_POPUP_OPAQUE);
		}
		else
		{
			UnityEngine.Object.Destroy(OBJ_POPUP_TRANSPARENT);
		}
		GameState.out_of_coins_popup_script = this;
	}
	public virtual void Start()
	{
		Set_Popup_Delay();
		// Queues 10014, 10015 and 10016 draw the background first, then the popup, then the timer
		// on top.
		OBJ_BACKGROUND.renderer.material.renderQueue = (10014);
		if (OBJ_POPUP_OPAQUE)
		{
			OBJ_POPUP_OPAQUE.renderer.material.renderQueue = (10015);
		}
		if (OBJ_POPUP_TRANSPARENT)
		{
			OBJ_POPUP_TRANSPARENT.renderer.material.renderQueue = (10015);
		}
		OBJ_TIMER.renderer.material.renderQueue = (10016);
	}
	/// <summary>
	/// Per-frame state machine: any positive balance resets it. At zero coins, the first frame
	/// starts the timer, and the first later frame more than the delay after that sets
	/// m_popup_is_allowed, which stays set until coins return. With a 5 second delay and coins
	/// hitting zero at time 100, the popup becomes allowed on the first frame after time 105.
	/// </summary>
	public virtual void Manage_Popup_Delay()
	{
		if ((GameState.player_coins > 0))
		{
			m_popup_is_allowed = false;
			m_running_popup_delay_timer = false;
		}
		else
		{
			if ((m_popup_is_allowed == true))
			{
				return;
			}
			if ((!(m_running_popup_delay_timer)))
			{
				m_running_popup_delay_timer = true;
				m_delay_start_time = Time.time;
			}
			else
			{
				if ((!((Time.time - m_delay_start_time) <= m_delay_from_zero_coins_to_allow_popup)))
				{
					m_popup_is_allowed = true;
					m_running_popup_delay_timer = false;
				}
			}
		}
	}
	public virtual void Set_Popup_Delay()
	{
		// The A/B delay is clamped to 0.1..6 seconds, so 10 becomes 6 and 0 becomes 0.1.
		m_delay_from_zero_coins_to_allow_popup = Mathf.Clamp(ABVariables.out_of_coins_popup_delay, 0.1f, 6f);
	}
	public virtual void Show_Popup_If_Allowed()
	{
		if (m_popup_is_allowed)
		{
			StartCoroutine_Auto(Show_Popup());
		}
	}
	public virtual void Update_Regen_Timer()
	{
		// Counts down within the current regen cycle, measured from app start. With a 30 second
		// rate at 125 seconds, 125 % 30 = 5 leaves 25, shown as "0:25"; 7 left shows as "0:07".
		// The value runs from the rate down to 1 and never reaches 0.
		int current_time_in_seconds = ((int)Time.realtimeSinceStartup);
		int coin_regen_rate_seconds = CollectionBonus.get_online_regen_rate(GameState.game_type);
		int coin_regen_timer_left = coin_regen_rate_seconds - (current_time_in_seconds % coin_regen_rate_seconds);
		if ((coin_regen_timer_left < 10))
		{
			TEXT_TIMER.text = ((("0:0" + coin_regen_timer_left.ToString())).ToString());
		}
		else
		{
			TEXT_TIMER.text = ((("0:" + coin_regen_timer_left.ToString())).ToString());
		}
	}
	public virtual IEnumerator Show_Popup()
	{
		// Does nothing while the popup is already open. Touches are ignored for 0.3 seconds after
		// it opens, so a touch in progress is not taken as a popup button press.
		if ((!(m_popup_active)))
		{
			Activate_Objects(true);
			Update_Regen_Timer();
			m_ignore_input_to_popup = true;
			yield return new WaitForSeconds(0.3f);
			m_ignore_input_to_popup = false;
		}
	}
	public virtual void Close_Popup()
	{
		if ((!(m_popup_active)))
		{
			Debug.Log("WARNING: somehow called Close_Popup while m_popup_active == false");
		}
		// Deactivates the popup even when it was not active, after logging the warning.
		Activate_Objects(false);
	}
	public virtual void Activate_Objects(bool activate)
	{
		OBJ_BACKGROUND.gameObject.SetActive(activate);
		if (OBJ_POPUP_OPAQUE)
		{
			OBJ_POPUP_OPAQUE.gameObject.SetActive(activate);
		}
		if (OBJ_POPUP_TRANSPARENT)
		{
			OBJ_POPUP_TRANSPARENT.gameObject.SetActive(activate);
		}
		OBJ_TIMER.gameObject.SetActive(activate);
		OBJ_B_FREE.gameObject.SetActive(activate);
		OBJ_B_BUY.gameObject.SetActive(activate);
		OBJ_B_CLOSE.gameObject.SetActive(activate);
		// Popup_Active returns this flag, which follows the last Activate_Objects call.
		m_popup_active = activate;
	}
	public virtual void Pressed_Free_Button()
	{
		if (Platforms.IsAmazonUnlocked)
		{
			GameState.ingameui_script.set_camera_to_shop();
		}
		else
		{
			if (NetworkStateManager.isConnected)
			{
				FreeCoins.show_incentivized();
			}
			else
			{
				PopupMessage.instance.show_no_internet_message();
			}
		}
	}
	public virtual void Pressed_Buy_Button()
	{
		GameState.ingameui_script.set_camera_to_shop();
	}
	public virtual void Pressed_Close_Button()
	{
		Close_Popup();
	}
	public virtual bool Popup_Active()
	{
		return m_popup_active;
	}
	public virtual void Update()
	{
		Manage_Popup_Delay();
		if (((object)this == null))
		{
			return;
		}
		// Regaining coins closes an open popup automatically.
		if ((GameState.player_coins > 0 && Popup_Active()))
		{
			Close_Popup();
		}
		Update_Regen_Timer();
		if ((m_ignore_input_to_popup))
		{
			return;
		}
		// The popup buttons are deactivated while the popup is closed, so raycasts reach them only
		// while it is open.
		if ((InputTools.Get_Touch_Count() > 0))
		{
			Touch touch = default(Touch);
			if ((!(GameState.testing_in_editor)))
			{
				touch = Input.GetTouch(0);
			}
			if (InputTools.Phase_is_Began(touch))
			{
				if (InputTools.Raycast_Hit_Something(touch))
				{
					m_down_button = InputTools.hit_object;
					Button_Down(InputTools.hit_object);
				}
			}
			else
			{
				// Here Button_Down also runs on every ended or moved hit, but it only clears
				// m_original_button_cancelled and has no visual effect. A release counts as a
				// click only on the object pressed when the touch began.
				if (InputTools.Phase_is_Ended(touch))
				{
					if (InputTools.Raycast_Hit_Something(touch))
					{
						Button_Down(InputTools.hit_object);
						if ((InputTools.hit_object == m_down_button))
						{
							Button_Up(InputTools.hit_object);
						}
						else
						{
							Button_Cancel(m_down_button);
						}
					}
				}
				else
				{
					if (InputTools.Raycast_Hit_Something(touch))
					{
						Button_Down(InputTools.hit_object);
						if ((InputTools.hit_object != m_down_button))
						{
							if ((!(m_original_button_cancelled)))
							{
								Button_Cancel(m_down_button);
							}
						}
						else
						{
							if (m_original_button_cancelled)
							{
								Button_Down(InputTools.hit_object);
							}
						}
					}
				}
			}
		}
	}
	public virtual void Button_Down(GameObject touched_object)
	{
		m_original_button_cancelled = false;
	}
	/// <summary>
	/// Cancels first, then runs the action of whichever popup button was released; any other object
	/// is ignored.
	/// </summary>
	public virtual void Button_Up(GameObject touched_object)
	{
		Button_Cancel(touched_object);
		if ((touched_object == OBJ_B_FREE))
		{
			Pressed_Free_Button();
		}
		else
		{
			if ((touched_object == OBJ_B_BUY))
			{
				Pressed_Buy_Button();
			}
			else
			{
				if ((touched_object == OBJ_B_CLOSE))
				{
					Pressed_Close_Button();
				}
			}
		}
	}
	public virtual void Button_Cancel(GameObject touched_object)
	{
		m_original_button_cancelled = true;
	}
	public virtual void Main()
	{
	}
}
