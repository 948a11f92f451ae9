/*
 * Holds the selected game name, which defaults to None, on a component kept across scene loads.
 */
using System;
using UnityEngine;

[Serializable]
public class PersistentGameSelected : MonoBehaviour
{
	public string game_selected;

	public PersistentGameSelected()
	{
		this.game_selected = "None";
	}

	public virtual void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	public virtual void Main()
	{
	}
}
