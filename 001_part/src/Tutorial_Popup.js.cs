/*
 * Shows three one-time tutorial prompts during play and pauses the game while one is up.
 * Check_Tutorial receives event codes, counts qualifying events and starts a display coroutine
 * once a threshold is reached. Each coroutine shows its prompt, records the tip as seen in
 * PlayerPrefs, then after a short wait sets timeScale to zero. Update resumes the game when a
 * single touch ends, once the delay since the prompt has passed. Start_Tutorial_Script must run
 * first to load the seen flags; before it, every flag is 1 and no tip can show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class TutorialPopup : MonoBehaviour
{
	/// <summary>
	/// Minimum real seconds between one prompt and the next, and between a prompt and the tap that
	/// dismisses it.
	/// </summary>
	private float numSecondsDelay = 0.25f;
	public ArrowPrompt S_PROMPT_TRY_TAPPING;
	public ArrowPrompt S_PROMPT_DOUBLE_TRIPLE;
	public ArrowPrompt S_PROMPT_COIN_ATTACK;
	private int numSingleDrops = 0;
	private int numTripleCoins = 0;
	[System.NonSerialized]
	private static float pauseStart = 0;
	/// <summary>
	/// 1 means the tip is already seen or suppressed, 0 means it may still be shown.
	/// </summary>
	private int m_got_single_drop_tip_once = 1;
	private int m_got_triple_coin_once = 1;
	private int m_got_coin_attack_once = 1;
	public virtual void Awake()
	{
		GameState.tutorial_popup_script = this;
	}
	//initialization function called by ingameui_script Start
	public virtual void Start_Tutorial_Script()
	{
		// A missing pref gives 0, so a new player can get these two tips.
		m_got_single_drop_tip_once = sTools.Get_Pref("got_single-drop_tip_once", 0);
		m_got_triple_coin_once = 1;
		m_got_coin_attack_once = sTools.Get_Pref("got_coin-attack_once", 0);
	}
	//check for single, triple, and coin attack tutorials
	public virtual void Check_Tutorial(int c, int n)
	{
		// For code -1, n 6 adds a drop and n 5 removes one, while n 1 marks the tip seen without
		// showing it; six 6s and one 5 reach the count of 5 and show the tip.
		if (c == -1)
		{
			if (m_got_single_drop_tip_once == 0)
			{
				if (n == 6)
				{
					numSingleDrops++;
				}
				else
				{
					if (n == 5)
					{
						numSingleDrops--;
					}
					else
					{
						if (n == 1)
						{
							m_got_single_drop_tip_once = 1;
							PlayerPrefs.SetInt("got_single-drop_tip_once", 1);
						}
					}
				}
				if (numSingleDrops >= 5)
				{
					StartCoroutine_Auto(Display_SingleDrop_Tip());
				}
			}
		}
		else
		{
			if (c == 3)
			{
				if (m_got_triple_coin_once == 0)
				{
					numTripleCoins++;
					// The tip starts on the fourth triple event, then on each later one until the
					// flag is set.
					if (numTripleCoins >= 4)
					{
						StartCoroutine_Auto(Display_TripleCoin_Tip());
					}
				}
			}
			else
			{
				if (c == 4)
				{
					if (m_got_coin_attack_once == 0)
					{
						StartCoroutine_Auto(Display_CoinAttack_Tutorial());
					}
				}
			}
		}
	}

	//pop up the single drop tip page -------------------------------------------------------
	public IEnumerator Display_SingleDrop_Tip()
	{
		if (Time.realtimeSinceStartup - pauseStart > numSecondsDelay)
			{
				S_PROMPT_TRY_TAPPING.Display(true);
				pauseStart = Time.realtimeSinceStartup;
				m_got_single_drop_tip_once = 1;
				PlayerPrefs.SetInt("got_single-drop_tip_once", 1);
				// WaitForSeconds counts scaled time, so the wait must come before timeScale is
				// zeroed or it would never finish.
				yield return new WaitForSeconds(0.1f);
				Time.timeScale = 0;
			}
	}
	//pop up the triple coin tip page -------------------------------------------------------
	public IEnumerator Display_TripleCoin_Tip()
	{
		if (Time.realtimeSinceStartup - pauseStart > numSecondsDelay)
			{
				S_PROMPT_DOUBLE_TRIPLE.Display(true);
				pauseStart = Time.realtimeSinceStartup;
				m_got_triple_coin_once = 1;
				PlayerPrefs.SetInt("got_triple-coin_once", 1);
				yield return new WaitForSeconds(0.1f);
				Time.timeScale = 0;
			}
	}
	//pop up the coin attack tutorial page -------------------------------------------------------
	public IEnumerator Display_CoinAttack_Tutorial()
	{
		if (Time.realtimeSinceStartup - pauseStart > numSecondsDelay)
			{
				S_PROMPT_COIN_ATTACK.Display(true);
				pauseStart = Time.realtimeSinceStartup;
				m_got_coin_attack_once = 1;
				PlayerPrefs.SetInt("got_coin-attack_once", 1);
				yield return new WaitForSeconds(0.1f);
				Time.timeScale = 0;
			}
	}
	//update function that detects and acts upon clicks during the Tutorial
	public virtual void Update()
	{
		if (InputTools.Get_Touch_Count() == 1)
		{
			Touch touch = new Touch();
			// In the editor no real touch exists, so a default Touch is passed to InputTools.
			if (GameState.testing_in_editor == false)
			{
				touch = Input.GetTouch(0);
			}
			if (InputTools.Phase_is_Ended(touch))
			{
				// Resumes only while paused and after the delay, restoring
				// GameState.unpaused_game_speed and hiding all three prompts.
				if (Time.timeScale == 0 && Time.realtimeSinceStartup - pauseStart >= numSecondsDelay)
				{
					Time.timeScale = GameState.unpaused_game_speed;
					(S_PROMPT_TRY_TAPPING.gameObject).SetActiveRecursively(false);
					(S_PROMPT_DOUBLE_TRIPLE.gameObject).SetActiveRecursively(false);
					(S_PROMPT_COIN_ATTACK.gameObject).SetActiveRecursively(false);
					GameState.paused = false;
				}
			}
		}
	}
}
