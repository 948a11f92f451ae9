// Stands in for the Unity engine: Time, a game clock the host advances frame by frame.
namespace UnityEngine
{
	public static class Time
	{
		internal static double clock, fixedClock, realClock;
		internal static float frameDelta;
		internal static bool inFixedStep;

		public static float time { get { return (float)(inFixedStep ? fixedClock : clock); } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float realtimeSinceStartup { get { return (float)realClock; } }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		internal static int frameCount;
	}
}
