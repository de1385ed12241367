/* Stand-in for the Unity engine: Application (version, OpenURL) and Screen (the width of a portrait phone screen, 1080). */
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Application
	{
		// The game's build version: the informational version of the game assembly (Assembly-CSharp), else "1.0".
		public static string version
		{
			get
			{
				Assembly game = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Assembly-CSharp");
				string v = game?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
				if (string.IsNullOrEmpty(v)) return "1.0";
				int plus = v.IndexOf('+');
				return plus >= 0 ? v.Substring(0, plus) : v;
			}
		}
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Screen
	{
		public static int width { get; } = 1080;
	}
}
