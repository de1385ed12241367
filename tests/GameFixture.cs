using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// Shared setup of the game tests: a clean world and clean saved state, then the example's Game scene.
public static class GameFixture
{
	public const float Frame = 1f / 30f;

	public static void Clean()
	{
		Engine.Reset();
		UnityEngine.Random.InitState(7);
		Environment.SetEnvironmentVariable("UNITY_PREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs"));
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("tutorialStep", (int)GSTutorialController.TutorialStep.END);
		PlayerInfo.Load();
		DWEquipmentManager.Load();
		DWChapters.Load();
		DWChapters.selectedChapter = null;
		TryModeInfo.tryModeActive = false;
		// The end of infinite ammo is a private static with no Load; Engine.Reset rewinds the clock under it.
		typeof(DWSupportManager).GetField("infiniteAmmoUntil", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1f);
	}

	/// The Game scene after its first frame (the first street laid and the run started); before
	/// runs on the built scene ahead of that frame.
	public static GameController StartGame(Action<GameController> before = null)
	{
		Scenes.Register();
		SceneManager.LoadScene("Game");
		before?.Invoke(GameController.instance);
		Engine.Step(Frame);
		return GameController.instance;
	}

	public static T Find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}

	/// Runs frames for the given seconds, or until the condition holds; true if it came to hold.
	public static bool Run(float seconds, Func<bool> until = null, Action eachFrame = null)
	{
		for (float t = 0f; t < seconds; t += Frame)
		{
			if (until != null && until())
				return true;
			eachFrame?.Invoke();
			Engine.Step(Frame);
		}
		return until != null && until();
	}
}
