/*
 * Shows or hides an on-screen prompt made of a circle, an optional arrow and a text message.
 * Display turns the pieces on and raises their render queues. The text gets the higher queue, so
 * it draws over the circle and the arrow. Display_Custom also rotates the arrow and sets the text.
 * Hide either destroys the prompt or deactivates it and its children.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class ArrowPrompt : MonoBehaviour
{
	public string message_type;

	public GameObject OBJ_CIRCLE;

	public GameObject OBJ_ARROW;

	public TextMesh TEXT_MESSAGE;

	public ArrowPrompt()
	{
	}

	public virtual void Awake()
	{
		this.TEXT_MESSAGE.gameObject.renderer.material.color = Color.black;
	}

	public virtual void Display(bool use_arrow)
	{
		base.gameObject.active = true;
		this.OBJ_CIRCLE.active = true;
		this.OBJ_CIRCLE.renderer.material.renderQueue = 13000;
		if (use_arrow)
		{
			this.OBJ_ARROW.renderer.material.renderQueue = 13000;
			this.OBJ_ARROW.active = true;
		}
		this.TEXT_MESSAGE.gameObject.active = true;
		this.TEXT_MESSAGE.renderer.material.renderQueue = 13100;
	}

	public virtual void Display_Custom(bool use_arrow, int arrow_angle, float text_size, string message)
	{
		this.Display(use_arrow);
		if (use_arrow)
		{
			// The angle is applied to the arrow's parent rather than to the arrow itself, so the
			// arrow turns about the parent's pivot.
			Vector3 localEulerAngles = this.OBJ_ARROW.transform.parent.localEulerAngles;
			localEulerAngles.z = (float)arrow_angle;
			this.OBJ_ARROW.transform.parent.localEulerAngles = localEulerAngles;
		}
		this.TEXT_MESSAGE.text = message;
	}

	public virtual void Hide(bool destroy)
	{
		if (destroy)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		base.gameObject.SetActiveRecursively(false);
	}

	public virtual void Main()
	{
	}
}
