using UnityEngine;

/// <summary>
/// The exit prompt of the selection screen; it shows while its object is active.
/// </summary>
public class ExitPrompt : MonoBehaviour
{
	public bool is_visible()
	{
		return gameObject.activeInHierarchy;
	}
}
