using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

/// <summary>
/// Welcome screen that grants offline coins, shows the regeneration rules and handles the Continue
/// and Why Not buttons.
/// </summary>
[System.Serializable]
public class WelcomeScreen : MonoBehaviour
{
	public Renderer RENDERER_T_CONTINUE;
	public Renderer RENDERER_OBJ_BACKGROUND;
	public GameObject OBJ_B_CONTINUE;
	public TextMesh TEXT_COINS_GAINED;
	public TextMesh TEXT_OFFLINE_RATE;
	public TextMesh TEXT_ONLINE_RATE;
	public TextMesh TEXT_COIN_INCOME_RULES_2;
	public GameObject OBJ_B_WHY;
	public Renderer RENDERER_T_WHY;
	public ArrowPrompt S_PROMPT_WHY;
	/// <summary>
	/// Set when the finger slides off the button it pressed, so sliding back onto it can press it
	/// again.
	/// </summary>
	private bool m_original_button_cancelled = false;
	private GameObject m_down_button = null;
	private Color BUTTON_DOWN_COLOR = Color.white;
	private Color BUTTON_UP_COLOR = Color.black;
	private bool m_why_prompt_is_up = false;
	public virtual void Awake()
	{
		GameState.welcome_screen_script = this;
	}
	public virtual void Start_Welcome_Screen()
	{
		Set_Rendering();
		// Coins are granted and the logoff time is saved before the regeneration coroutine starts,
		// so that coroutine measures from this moment.
		Calculate_Coins_Gained();
		StartCoroutine_Auto(GameState.ingameui_script.Offline_Multasking_Coin_Regeneration());
		Income_Rules_Message();
		enabled = true;
	}
	public virtual void Show_Welcome_Screen(int coins_gained)
	{
		enabled = true;
		Income_Rules_Message();
		Display_Coins_Gained_Message(coins_gained);
		GameState.ingameui_script.set_camera_to_welcome();
	}
	public IEnumerator Why_Not_Prompt()
	{
		// The guard stops repeated taps from stacking prompts. The prompt hides 4 seconds after it
		// opens.
		if (!m_why_prompt_is_up)
		{
			m_why_prompt_is_up = true;
			S_PROMPT_WHY.Display(false);
			yield return new WaitForSeconds(4);
			m_why_prompt_is_up = false;
			(S_PROMPT_WHY.gameObject).SetActiveRecursively(false);
		}
	}
	//this function reads player_coins in GameState
	//it sets a message depending on what player_coins are and how many coins were gained
	public virtual void Display_Coins_Gained_Message(int coins_gained)
	{
		// Once the player is at or above the limit, this message replaces the gained count, even
		// when coins_gained is nonzero.
		if (GameState.player_coins >= CollectionBonus.get_coin_regen_limit(GameState.game_type))
		{
			TEXT_COINS_GAINED.text = "You already have\nmore coins than the Coin\nRegeneration Limit.";
		}
		else
		{
			// Zero takes the plural form, so it reads "0 Coins", and only exactly 1 reads "Coin".
			if (coins_gained != 1)
			{
				TEXT_COINS_GAINED.text = "While you were offline\nyou gained "+coins_gained+" Coins.";
			}
			else
			{
				TEXT_COINS_GAINED.text = "While you were offline\nyou gained "+coins_gained+" Coin.";
			}
		}
	}
	//set the color and render queue of the button materials and text
	//the render queue is used to draw the things in the right order, on top
	public virtual void Set_Rendering()
	{
		RENDERER_T_CONTINUE.material.color = BUTTON_UP_COLOR;
		// A render queue of 10000 draws the button text after the usual scene geometry, keeping it
		// on top.
		RENDERER_T_CONTINUE.material.renderQueue = 10000;
		RENDERER_T_WHY.material.color = BUTTON_UP_COLOR;
		RENDERER_T_WHY.material.renderQueue = 10000;
	}
	//-------------------------------------------------------------------------------------------------------
	//this function checks how many coins the player earned while away, and gives those coins on load
	//then it shows the coins gained message and saves the new logoff time
	public virtual void Calculate_Coins_Gained()
	{
		int coins_calculated = GameState.calculate_coins_gained_from_regen_rate(GameState.game_type);
		StartCoroutine_Auto(GameState.pan_player_script.Add_Coin_To_Player(coins_calculated, true));
		Display_Coins_Gained_Message(coins_calculated);
		// The key is per game type, for example "2_logoff_time", so each game type earns offline
		// coins separately.
		TimeUtility.save_date_with_key(GameState.game_type+"_"+"logoff_time", DateTime.Now);
	}
	//set the text meshes for the income rules message to show how long the normal regen and offline regen rules are
	public virtual void Income_Rules_Message()
	{
		// The offline rate is shown in minutes and the online rate in seconds, following the units
		// of the CollectionBonus values.
		TEXT_OFFLINE_RATE.text = ""+CollectionBonus.get_offline_regen_rate(GameState.game_type)+" Minutes";
		TEXT_ONLINE_RATE.text = ""+CollectionBonus.get_online_regen_rate(GameState.game_type)+" Seconds";
		
		TEXT_COIN_INCOME_RULES_2.text = ""+CollectionBonus.get_coin_regen_limit(GameState.game_type)+" Coins";
	}
	//update function that detects and acts upon all button clicks on the welcome screen
	//the welcome screen contains the Continue button, the Why Not button, and the number of coins the player earned while being offline
	//all of the stuff that makes a button down and button up operate correctly is in these lines
	public virtual void Update()
	{
		// Only the first touch is read. In the editor the default Touch is passed on, and
		// InputTools handles that case.
		if (InputTools.Get_Touch_Count() > 0)
		{
			Touch touch = new Touch();
			if (GameState.testing_in_editor == false)
			{
				touch = Input.GetTouch(0);
			}
			if (InputTools.Phase_is_Began(touch))
			{
				if (InputTools.Raycast_Hit_Something(touch))
				{
					// Remembers the pressed object so that a release counts as a click only on
					// that same object.
					m_down_button = InputTools.hit_object;
					Button_Down(InputTools.hit_object);
				}
				else
				{
					m_down_button = null;
				}
			}
			else
			{
				if (InputTools.Phase_is_Ended(touch))
				{
					if (InputTools.Raycast_Hit_Something(touch))
					{
						// Button_Down here clears the cancelled flag before Button_Up or
						// Button_Cancel sets it again.
						Button_Down(InputTools.hit_object);
						if (InputTools.hit_object == m_down_button)
						{
							StartCoroutine_Auto(Button_Up(InputTools.hit_object));
						}
						else
						{
							// If the finger lifts over a different object, both buttons reset
							// to their up color and nothing is clicked.
							Button_Cancel(m_down_button);
							Button_Cancel(InputTools.hit_object);
						}
					}
					else
					{
						Button_Cancel(m_down_button);
					}
				}
				else
				{
					if (InputTools.Raycast_Hit_Something(touch))
					{
						Button_Down(InputTools.hit_object);
						if (InputTools.hit_object != m_down_button)
						{
							if (m_original_button_cancelled == false)
							{
								Button_Cancel(m_down_button);
							}
						}
						else
						{
							if (m_original_button_cancelled == true)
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
		if (touched_object == OBJ_B_CONTINUE)
		{
			RENDERER_T_CONTINUE.material.color = BUTTON_DOWN_COLOR;
		}
		if (touched_object == OBJ_B_WHY)
		{
			RENDERER_T_WHY.material.color = BUTTON_DOWN_COLOR;
		}
	}
	public virtual IEnumerator Button_Up(GameObject touched_object)
	{
		// The button returns to its up color before its action runs.
		Button_Cancel(touched_object);
		if (touched_object == OBJ_B_CONTINUE)
		{
			GameState.ingameui_script.set_camera_to_machine();
			yield return new WaitForSeconds(1);
		}
		else
		{
			if (touched_object == OBJ_B_WHY)
			{
				StartCoroutine_Auto(Why_Not_Prompt());
			}
		}
	}
	public virtual void Button_Cancel(GameObject touched_object)
	{
		m_original_button_cancelled = true;
		if (touched_object == OBJ_B_CONTINUE)
		{
			RENDERER_T_CONTINUE.material.color = BUTTON_UP_COLOR;
		}
		if (touched_object == OBJ_B_WHY)
		{
			RENDERER_T_WHY.material.color = BUTTON_UP_COLOR;
		}
	}
}
