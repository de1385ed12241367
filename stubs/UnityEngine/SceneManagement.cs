/* Stand-in for the Unity engine: scenes. The host registers a builder per scene name (SceneManager.RegisterScene, stand-in only). */
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string sceneName;
		internal int handle;
		internal Scene(string name, int handle) { sceneName = name; this.handle = handle; }

		public string name { get { return sceneName; } }
		public bool isLoaded { get { return handle == SceneManager.activeScene.handle || handle == SceneManager.dontDestroyScene.handle; } }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static int handles = 2;
		static string pending;
		internal static Scene activeScene = new Scene("", 1);
		internal static readonly Scene dontDestroyScene = new Scene("DontDestroyOnLoad", -1);

		/// Stand-in only: registers the code that builds a scene's objects when the scene is loaded.
		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		public static Scene GetActiveScene() { return activeScene; }

		// Inside a frame the load happens at the frame's end (as Unity loads on the next frame); outside a frame, at once.
		public static void LoadScene(string sceneName)
		{
			if (!builders.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pending = sceneName;
			if (!Engine.inStep) LoadPending();
		}

		internal static void LoadPending()
		{
			if (pending == null) return;
			string name = pending;
			pending = null;
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && go.scene.handle != dontDestroyScene.handle) Engine.DestroyNow(go);
			activeScene = new Scene(name, handles++);
			Engine.hold++;
			try { builders[name](); }
			catch (Exception e) { Debug.LogException(e); }
			finally { Engine.hold--; }
			if (Engine.hold == 0)
				foreach (GameObject go in Engine.objects.ToArray())
					if (go.transform.parent == null) go.SyncTree();
		}

		internal static void Reset() { pending = null; activeScene = new Scene("", 1); }
	}
}
