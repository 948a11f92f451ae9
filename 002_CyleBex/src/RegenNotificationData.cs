using UnityEngine;


/// <summary>
/// This class is a convenient way for Javascript to pass back data
/// to the notification object.  All of this information is needed
/// in order to be able to determine when, where, and what of a
/// notification.
/// </summary>
public class RegenNotificationData
{
	public string m_game_type = string.Empty;
	/// <summary>
	/// -1 marks a value that has not been supplied.
	/// </summary>
	public int m_regen_minutes = -1;
	public int m_max_regen = -1;
	
	public RegenNotificationData(string game_type, int regen_minutes, int max_regen)
	{
		this.m_game_type = game_type;
		this.m_regen_minutes = regen_minutes;
		this.m_max_regen = max_regen;
	}
}
