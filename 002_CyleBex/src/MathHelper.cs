using UnityEngine;

public static class MathHelper
{
	public static readonly Vector3 VECTOR3_ZERO = Vector3.zero;
	public static readonly Vector3 VECTOR3_ONE = Vector3.one;
	public static readonly Quaternion QUATERNION_IDENTITY = Quaternion.identity;

	// An index check: min is in range, max is not.
	public static bool within(int value, int min, int max)
	{
		return value >= min && value < max;
	}
}
