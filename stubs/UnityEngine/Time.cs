/* Stand-in for the Unity engine: Time - frame clock advanced by Engine.Step (kept in double, read as float as in Unity). */
namespace UnityEngine
{
	public static class Time
	{
		internal static double clock, unscaledClock;
		public static float time { get { return (float)clock; } }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get { return (float)unscaledClock; } }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)unscaledClock; } }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
	}
}
