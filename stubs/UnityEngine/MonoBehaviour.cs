/* Stand-in for the Unity engine: Behaviour (enabled, lifecycle messages) and MonoBehaviour (scripts: Invoke, coroutines). */
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledField = true, awoken, started, live;

		public bool enabled
		{
			get { return enabledField; }
			set { if (enabledField == value) return; enabledField = value; if (go != null) Sync(); }
		}

		// Brings the component's message state in line with its object's activity, as Unity does.
		internal override void Sync()
		{
			if (destroyed || go == null || Engine.hold > 0) return;
			bool active = go.activeInHierarchy;
			if (active && !awoken) { awoken = true; Engine.Send(this, "Awake"); if (destroyed) return; active = go.activeInHierarchy; }
			bool want = active && enabledField;
			if (want && !live)
			{
				live = true;
				Engine.live.Add(this);
				Engine.Send(this, "OnEnable");
				if (!started && !Engine.pendingStarts.Contains(this)) Engine.pendingStarts.Add(this);
			}
			else if (!want && live)
			{
				live = false;
				Engine.live.Remove(this);
				Engine.Send(this, "OnDisable");
			}
			if (!go.activeInHierarchy && this is MonoBehaviour mb) mb.StopAllCoroutines();
		}

		internal override void OnRemoved(bool callOnDestroy)
		{
			if (live) { live = false; Engine.live.Remove(this); Engine.Send(this, "OnDisable"); }
			if (this is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
			if (callOnDestroy && awoken) Engine.Send(this, "OnDestroy");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// ---- Invoke ----
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.InvokeEntry { owner = this, method = methodName, due = Time.time + time, rate = -1f }); }
		/// <summary>
		/// No check on repeatRate here: a rate of 0 or any other non-negative rate is accepted, and
		/// Engine.Step re-runs a rate of 0 every Step; Unity throws a UnityException for a repeat
		/// rate of 0.00001 or less.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.InvokeEntry { owner = this, method = methodName, due = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke() { foreach (var e in Engine.invokes) if (e.owner == (object)this) e.cancelled = true; Engine.invokes.RemoveAll(e => e.cancelled); }
		public void CancelInvoke(string methodName) { foreach (var e in Engine.invokes) if (e.owner == (object)this && e.method == methodName) e.cancelled = true; Engine.invokes.RemoveAll(e => e.cancelled); }

		// ---- Coroutines ----
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null ? 1 : 0) ?? Engine.FindMethod(GetType(), methodName, 1);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.coroutines.ToArray()) if (c.owner == (object)this && c.root == routine) c.Stop(); }
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == (object)this) routine.Stop(); }
		public void StopCoroutine(string methodName) { foreach (var c in Engine.coroutines.ToArray()) if (c.owner == (object)this && c.method == methodName) c.Stop(); }
		public void StopAllCoroutines() { foreach (var c in Engine.coroutines.ToArray()) if (c.owner == (object)this) c.Stop(); }
	}
}
