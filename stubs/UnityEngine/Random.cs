// Stands in for the Unity engine: Random, the game's dice.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random s_random = new System.Random();

		// Between 0 and 1, both included.
		public static float value { get { return s_random.Next(0x1000001) / (float)0x1000000; } }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		// The top is excluded.
		public static int Range(int min, int max) { return s_random.Next(min, max); }
	}
}
