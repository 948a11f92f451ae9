/*
 * Sets the renderer's material color at Start to a serialized color that defaults to black.
 */
using System;
using UnityEngine;

[Serializable]
public class TextColorChanger : MonoBehaviour
{
	[SerializeField]
	private Color m_color_i_want_to_be;
	
	public TextColorChanger ()
	{
		m_color_i_want_to_be = Color.black;
	}
	
	public virtual void Start ()
	{
		this.renderer.material.color = m_color_i_want_to_be;
	}
	
	public virtual void Main ()
	{
	}
}
