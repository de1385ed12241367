/* Stand-in for the Unity engine: Application (version, OpenURL, Quit) and Screen (a fixed portrait phone screen, 1080 x 1920). */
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
		public static void Quit() { PlayerPrefs.Save(); Debug.Log("Application.Quit"); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}
}
