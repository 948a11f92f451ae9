/*
 * Static input helpers that let the HUD and popups read mouse input in the editor and touches on
 * device the same way: GameState.testing_in_editor selects the source, and Supress_Input makes the
 * touch count zero so callers see no input.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class InputTools : MonoBehaviour
{
	[NonSerialized]
	public static bool Supress_Input;
	[NonSerialized]
	public static bool raycast_hit_something = false;
	[NonSerialized]
	public static GameObject hit_object;
	[NonSerialized]
	public static RaycastHit hit = new RaycastHit();
	public static int Get_Touch_Count()
	{
		if ((!(Supress_Input)))
		{
			if (GameState.testing_in_editor)
			{
				// In the editor, a held, pressed or released left mouse button counts as one
				// touch.
				if ((((Input.GetMouseButton(0) || Input.GetMouseButtonDown(0)) || Input.GetMouseButtonUp(0))))
				{
					return 1;
				}
				else
				{
					return 0;
				}
			}
			else
			{
				return Input.touchCount;
			}
		}
		else
		{
			return 0;
		}
	}
	public static bool Phase_is_Began(Touch touch)
	{
		if ((!(GameState.testing_in_editor)))
		{
			return (touch.phase == TouchPhase.Began);
		}
		else
		{
			return Input.GetMouseButtonDown(0);
		}
	}
	public static bool Phase_is_Ended(Touch touch)
	{
		if ((!(GameState.testing_in_editor)))
		{
			return (touch.phase == TouchPhase.Ended);
		}
		else
		{
			return Input.GetMouseButtonUp(0);
		}
	}
	public static Vector2 Get_Position(Touch touch)
	{
		if ((!(GameState.testing_in_editor)))
		{
			return touch.position;
		}
		else
		{
			return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
	}
	/// <summary>
	/// Casts up to 100 units and stores the hit in the shared static hit_object, which callers read
	/// right after the call. When raycast_hit_something is true, the cast is skipped and true is
	/// returned while hit_object keeps its previous value.
	/// </summary>
	public static bool Raycast_Hit_Something(Touch touch)
	{
		if ((!(raycast_hit_something)))
		{
			Ray ray = Camera.main.ScreenPointToRay(Get_Position(touch));
			if (Physics.Raycast(ray, out hit, 100))
			{
				hit_object = hit.collider.gameObject;
				return true;
			}
			else
			{
				hit_object = null;
				return false;
			}
		}
		else
		{
			return true;
		}
	}
	public virtual void Main()
	{
	}
}
