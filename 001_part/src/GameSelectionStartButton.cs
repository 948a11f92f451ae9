/*
 * Switches between a start button and a locked button, and shows a press by scaling whichever of
 * the two the touch is on.
 */
using UnityEngine;

[System.Serializable]
public class GameSelectionStartButton : MonoBehaviour
{
	public GameObject m_start_machine_button;
	public GameObject m_locked_machine_button;
	public Vector3 m_original_scale;
	public Vector3 m_button_press_scale;

	/// <summary>
	/// Exactly one of the two buttons is active: true shows the start button and hides the locked
	/// one.
	/// </summary>
	public void enable_start_button(bool enable)
	{
		m_start_machine_button.SetActive(enable);
		m_locked_machine_button.SetActive(!enable);
	}
	
	public void button_down(GameObject button)
	{
		if( button == m_start_machine_button )
			m_start_machine_button.transform.localScale = m_button_press_scale;
		else if( button == m_locked_machine_button)
			m_locked_machine_button.transform.localScale = m_button_press_scale;
	}
	
	public void button_up(GameObject button)
	{
		if( button == m_start_machine_button)
			m_start_machine_button.transform.localScale = m_original_scale;
		else if( button == m_locked_machine_button)
			m_locked_machine_button.transform.localScale = m_original_scale;
	}
	
	/// <summary>
	/// Called when the pressed button changes mid-touch; any other object, including null, returns
	/// both buttons to their original scale.
	/// </summary>
	public void button_changed(GameObject button)
	{
		if( button == m_start_machine_button) 		// Swiped from locked to start button
			m_start_machine_button.transform.localScale = m_button_press_scale;
			
		else if( button == m_locked_machine_button)	// Swiped from start to locked button
			m_locked_machine_button.transform.localScale = m_button_press_scale;

		else
		{											// Double swipe occurred, no button is pressed.
			m_start_machine_button.transform.localScale = m_original_scale;
			m_locked_machine_button.transform.localScale = m_original_scale;
		}
	}
}
