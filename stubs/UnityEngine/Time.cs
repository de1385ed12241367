/* Stand-in for the Unity engine: Time - frame clock advanced by Engine.Step (kept in double, read as float as in Unity). */
namespace UnityEngine
{
	public static class Time
	{
		internal static double clock;
		public static float time { get { return (float)clock; } }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; } = 0.02f;
		internal static int frameCount;
	}
}
