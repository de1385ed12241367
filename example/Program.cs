/* The host's start: registers the scenes, loads the first one (Menu, or the name given as first
 * argument) and then runs frames and the typed commands read from standard input. */
using System;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		// The menu starts the global helpers; a Game scene loaded first needs them too.
		Global.Init();
		SceneManager.LoadScene(args.Length > 0 ? args[0] : "Menu");
		Host.Frames(0.5f);
		Host.Run(Console.In, Console.Out);
	}
}
