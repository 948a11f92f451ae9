using UnityEngine;

/// <summary>
/// Game Center's part in the session; this version reports nothing to it.
/// </summary>
public class GameCenterScript : MonoBehaviour
{
	public virtual void on_application_pause(bool session_ending)
	{
	}

	public virtual void on_application_quit()
	{
	}
}
