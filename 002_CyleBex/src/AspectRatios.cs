using UnityEngine;

public static class AspectRatios
{
	// The known screen shapes, portrait, short side first.
	static readonly int[,] RATIOS = { { 2, 3 }, { 3, 4 }, { 9, 16 }, { 10, 16 }, { 600, 1004 } };

	/// <summary>
	/// The known ratio nearest the screen's, as its two sides written one after the other: 916 for 9:16.
	/// </summary>
	public static int GetAspectRatio()
	{
		float screen_ratio = (float)Mathf.Min(Screen.width, Screen.height) / Mathf.Max(Screen.width, Screen.height);
		int nearest = 0;
		for (int i = 1; i < RATIOS.GetLength(0); i++)
		{
			if (Mathf.Abs(screen_ratio - (float)RATIOS[i, 0] / RATIOS[i, 1]) < Mathf.Abs(screen_ratio - (float)RATIOS[nearest, 0] / RATIOS[nearest, 1]))
				nearest = i;
		}
		return int.Parse(RATIOS[nearest, 0].ToString() + RATIOS[nearest, 1]);
	}
}
