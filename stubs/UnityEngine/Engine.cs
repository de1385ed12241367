/* Stand-in for the Unity engine: the frame loop (Engine.Step, stand-in only), message dispatch, coroutines and Invokes. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> live = new List<Behaviour>();
		internal static readonly List<Behaviour> pendingStarts = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static readonly List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();
		internal static int hold;
		internal static bool inStep;

		internal class InvokeEntry { public MonoBehaviour owner; public string method; public float due, rate; public bool cancelled; }

		/// Host's frame entry: advances time and runs Start, Update, coroutines, Invokes, LateUpdate and due Destroys.
		public static void Step(float deltaTime)
		{
			inStep = true;
			try
			{
				Time.frameCount++;
				Time.deltaTime = deltaTime;
				Time.clock += Time.deltaTime;
				for (int guard = 0; pendingStarts.Count > 0 && guard < 100; guard++)
				{
					var starts = pendingStarts.ToArray();
					pendingStarts.Clear();
					foreach (Behaviour b in starts)
						if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
				}
				foreach (Behaviour b in live.ToArray()) if (b.live && b.started) Send(b, "Update");
				foreach (Coroutine c in coroutines.ToArray()) if (c.Ready()) c.Advance();
				foreach (InvokeEntry e in invokes.ToArray())
				{
					if (e.cancelled || Time.time < e.due) continue;
					if (e.owner == null) { e.cancelled = true; continue; }
					if (e.rate < 0f) e.cancelled = true;
					else e.due += e.rate > 0f ? e.rate : Time.deltaTime;
					if (FindMethod(e.owner.GetType(), e.method, 0) == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
					else Send(e.owner, e.method);
				}
				invokes.RemoveAll(e => e.cancelled);
				foreach (Behaviour b in live.ToArray()) if (b.live && b.started) Send(b, "LateUpdate");
				var due = delayedDestroys.Where(d => d.Value <= Time.time).ToList();
				delayedDestroys.RemoveAll(d => d.Value <= Time.time);
				foreach (var d in due) if (d.Key != null) DestroyNow(d.Key);
				SceneManagement.SceneManager.LoadPending();
			}
			finally { inStep = false; }
		}

		/// Destroys every object (also DontDestroyOnLoad ones) and clears time and the active scene; for tests.
		public static void Reset()
		{
			inStep = false;
			hold = 0;
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); live.Clear(); pendingStarts.Clear(); coroutines.Clear(); invokes.Clear(); delayedDestroys.Clear();
			Time.clock = 0;
			Time.deltaTime = 0f;
			Time.frameCount = 0;
			SceneManagement.SceneManager.Reset();
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, int paramCount)
		{
			var key = (type, name, paramCount);
			if (methods.TryGetValue(key, out var m)) return m;
			for (Type t = type; t != null && t != typeof(Object) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == paramCount && !x.IsGenericMethod);
			return methods[key] = m;
		}

		internal static void Send(Component target, string name)
		{
			MethodInfo m = FindMethod(target.GetType(), name, 0);
			if (m == null) return;
			try
			{
				object r = m.Invoke(target, null);
				if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, null);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) { Debug.LogError("Coroutine couldn't be started: routine is null"); return null; }
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, root = routine, method = method };
			c.stack.Push(routine);
			coroutines.Add(c);
			c.Advance();
			return c;
		}

		// ---- destruction ----
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				var all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray()) if (!c.destroyed) c.OnRemoved(true);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (GameObject g in all) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
				objects.RemoveAll(g => g.destroyed);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component comp)
			{
				comp.OnRemoved(true);
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
			}
			else obj.destroyed = true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		object wait;
		float until;
		int frame;

		internal void Stop() { done = true; Engine.coroutines.Remove(this); }

		internal bool Ready()
		{
			if (done) return false;
			if (owner == null) { Stop(); return false; }
			if (Time.frameCount <= frame) return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is Coroutine c) return c.done;
			if (wait is WWW w) return w.isDone;
			return true;
		}

		internal void Advance()
		{
			while (!done)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); Stop(); return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				wait = y;
				frame = Time.frameCount;
				// Any yielded value other than an IEnumerator, a WaitForSeconds, a Coroutine or a
				// WWW resumes in a later Step, in the coroutine pass right after Update, whatever
				// its type; Unity resumes some yield instructions, such as WaitForEndOfFrame, at
				// other points of the frame.
				if (y is WaitForSeconds ws) until = Time.time + ws.seconds;
				return;
			}
		}
	}
}
