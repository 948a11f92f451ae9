/*
 * A trigger volume that sets the mass of rigidbodies entering it. It works only when
 * ABVariables.use_mass_changers is 1; otherwise Start disables and deactivates it. The first cube
 * sets every entering body to the configured mass. Other cubes only lower the mass of heavier
 * bodies and never raise it.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class ObjectMassChanger : MonoBehaviour
{
	[SerializeField]
	private float m_new_mass_of_objects_entering_cube;

	[SerializeField]
	private bool m_is_first_cube;

	public ObjectMassChanger()
	{
	}

	public virtual void Start()
	{
		// A mass of zero is treated as not set, but Start only logs an error and carries on.
		if (this.m_new_mass_of_objects_entering_cube == 0f)
		{
			Debug.LogError("m_new_mass_of_objects_entering_cube not set on " + base.gameObject.name);
		}
		if (ABVariables.use_mass_changers == 1)
		{
			return;
		}
		this.enabled = false;
		base.gameObject.SetActive(false);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.rigidbody)
		{
			if (this.m_is_first_cube)
			{
				if (other.rigidbody.mass != this.m_new_mass_of_objects_entering_cube)
				{
					other.rigidbody.mass = this.m_new_mass_of_objects_entering_cube;
				}
			}
			else if (other.rigidbody.mass > this.m_new_mass_of_objects_entering_cube)
			{
				other.rigidbody.mass = this.m_new_mass_of_objects_entering_cube;
			}
		}
	}

	public virtual void Main()
	{
	}
}
