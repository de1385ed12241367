using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Shared set-up of the menu tests: a clean world and clean saved data before each test, the Menu
// scene from the example's builders, frames, and the panels and popups by type. Exceptions that the
// engine stand-in logs while a test runs fail it.
public abstract class MenuFixture : IDisposable
{
	static readonly TextWriter console = Console.Error;
	static readonly StringWriter errors = new StringWriter();
	protected GSMenuManager menu;

	protected MenuFixture(string wwwBase = "http://127.0.0.1:9/")
	{
		Environment.SetEnvironmentVariable("UNITY_PREFS_FILE", Path.Combine(Path.GetTempPath(), "menu-tests.prefs"));
		Environment.SetEnvironmentVariable("UNITY_WWW_BASE", wwwBase);
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		// The program starts once; its statics are brought back to a first start's state.
		PlayerInfo.Load();
		DWEquipmentManager.Load();
		DWChapters.Load();
		DWChapters.selectedChapter = null;
		Comic.seen = false;
		GSMenuManager.panelAtLaunch = GSMenuManager.MenuPanelType.Main;
		GSMenuManager.showRater = GSMenuManager.showLevelUpRewards = false;
		QualityManager.currentLevel = QualityManager.Level.High;
		DWEnergyManager.endlessEnergy = false;
		Stats.totalKills = Stats.totalCoins = Stats.totalDistance = Stats.totalPoints = 0;
		FacebookController.logInStatus = FacebookController.inviteStatus = null;
		SetAll(typeof(DWEnergyManager), null, DWEnergyManager.MAX_ENERGY);
		SetAll(typeof(Global), null, false);
		SetAll(typeof(FreeItemsManager), FreeItemsManager.instance, false);
		for (int i = 0; i < (int)Achievements.Type.END; i++)
			SetAll(typeof(Achievement), Achievements.GetByType((Achievements.Type)i), 0);
		Console.SetError(errors);
		errors.GetStringBuilder().Clear();
	}

	/// Statics that have no Load are reset through their fields.
	static void SetAll(Type t, object target, object value)
	{
		foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance)))
			if (f.FieldType == value.GetType() && !f.IsInitOnly && !f.IsLiteral)
				f.SetValue(target, value);
	}

	public void Dispose()
	{
		Console.SetError(console);
		Assert.DoesNotContain("Exception:", errors.ToString());
	}

	/// A player past the comic and the tutorial.
	protected static void ReturningPlayer()
	{
		PlayerPrefs.SetInt("comicSeen", 0);
		PlayerPrefs.SetInt("tutorialStep", (int)GSTutorialController.TutorialStep.END);
		Comic.seen = true;
	}

	/// A new start of the program on the saved data.
	protected void Restart()
	{
		Engine.Reset();
		SetAll(typeof(Global), null, false);
		StartMenu();
	}

	protected void StartMenu()
	{
		Scenes.Register();
		SceneManager.LoadScene("Menu");
		Frames(0.5f);
		menu = GSMenuManager.instance;
	}

	protected static void Frames(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.05f)
			Engine.Step(0.05f);
	}

	/// Runs frames until the condition holds, for at most a few seconds of real time.
	protected static bool FramesUntil(Func<bool> condition, int milliseconds = 5000)
	{
		var clock = Stopwatch.StartNew();
		while (!condition() && clock.ElapsedMilliseconds < milliseconds)
		{
			Engine.Step(0.05f);
			System.Threading.Thread.Sleep(5);
		}
		return condition();
	}

	protected T Panel<T>(GSMenuManager.MenuPanelType type) where T : Component
	{
		return menu.GetPanel(type).GetComponent<T>();
	}

	protected T Popup<T>(GSPopup.Type type) where T : Component
	{
		return menu.popupsManager.GetPopupByType(type).GetComponent<T>();
	}

	protected bool Shown(GSPopup.Type type)
	{
		return menu.popupsManager.GetPopupByType(type).activeSelf;
	}

	protected bool Active(GSMenuManager.MenuPanelType type)
	{
		return menu.GetPanel(type).gameObject.activeSelf;
	}
}

// The time-server stand-in on a free port, for the tests that need the time from the server.
public sealed class TimeServerFixture : IDisposable
{
	readonly Process server;
	public readonly string url;

	public TimeServerFixture()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var start = new ProcessStartInfo("python3", Path.Combine(Path.GetDirectoryName(Here()), "../stubs/TimeServer/time_server.py"));
		start.Environment["TIME_SERVER_PORT"] = port.ToString();
		server = Process.Start(start);
		url = "http://127.0.0.1:" + port + "/";
		for (int i = 0; i < 100; i++)
		{
			try { using (new TcpClient("127.0.0.1", port)) return; }
			catch (SocketException) { System.Threading.Thread.Sleep(50); }
		}
	}

	static string Here([CallerFilePath] string path = "")
	{
		return path;
	}

	public void Dispose()
	{
		server.Kill();
		server.WaitForExit();
	}
}
