/* Stand-in for the Unity engine: GameObject - named node holding components, active state, layer and scene. */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal Scene sceneField;
		Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			sceneField = SceneManager.activeScene;
			Engine.objects.Add(this);
			Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			foreach (Type t in components) if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is kept as the layer here, unlike Unity, which accepts only layers 0 to 31 and
		/// logs an error for any other value.
		/// </summary>
		public int layer { get; set; }
		public Scene scene { get { return tr.root.gameObject.sceneField; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy { get { return activeSelfField && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			activeSelfField = value;
			SyncTree();
		}

		internal void SyncTree()
		{
			if (destroyed || Engine.hold > 0) return;
			foreach (Component c in components.ToArray()) c.Sync();
			foreach (Transform child in tr.children.ToArray()) child.gameObject.SyncTree();
		}

		internal void Attach(Component c)
		{
			c.go = this;
			if (c is Transform t)
			{
				if (tr != null)
				{
					t.CopyLocal(tr);
					foreach (Transform child in tr.children) { child.parentField = t; t.children.Add(child); }
					if (tr.parentField != null) { var sib = tr.parentField.children; sib[sib.IndexOf(tr)] = t; t.parentField = tr.parentField; }
					components.Remove(tr);
					tr.destroyed = true;
				}
				tr = t;
				components.Insert(0, t);
			}
			else components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform) || componentType == tr.GetType()) return tr;
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			c.Sync();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		IEnumerable<Component> InChildren(Type type, bool includeInactive)
		{
			if (includeInactive || activeInHierarchy)
				foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
			foreach (Transform child in tr.children.ToArray())
				foreach (Component c in child.gameObject.InChildren(type, includeInactive)) yield return c;
		}
		IEnumerable<Component> InParents(Type type)
		{
			for (Transform t = tr; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components) if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
		}
		public T GetComponentInChildren<T>() { return (T)(object)InChildren(typeof(T), false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return InChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public T GetComponentInParent<T>() { return (T)(object)InParents(typeof(T)).FirstOrDefault(); }
	}
}
