/*
 * Defines three serializable arrow states: idle, blinking on and blinking off.
 */
using System;
using UnityEngine;

[Serializable]
internal enum ARROW_STATE
{
	IDLE,
	BLINKING_ON,
	BLINKING_OFF
}
