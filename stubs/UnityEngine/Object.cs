/* Stand-in for the Unity engine: UnityEngine.Object - base of every engine object; Unity's null semantics, Instantiate, Destroy, Find. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }
		public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		// ---- Instantiate ----
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, false, Tuple.Create(position, rotation)); }

		static Object Clone(Object original, Transform parent, bool worldStays, Tuple<Vector3, Quaternion> pose)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				// The copy here is a memberwise one, so array and list fields stay shared with the
				// original. Unity's Instantiate copies an object's serialized data instead.
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			Engine.hold++;
			GameObject clone;
			try
			{
				clone = CloneTree(srcGo, map);
				foreach (var pair in map)
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				clone.name = srcGo.name + "(Clone)";
				Transform t = clone.transform, st = srcGo.transform;
				if (parent != null) t.SetParent(parent, false);
				if (parent != null && worldStays) { t.position = st.position; t.rotation = st.rotation; }
				if (pose != null) { t.position = pose.Item1; t.rotation = pose.Item2; }
			}
			finally { Engine.hold--; }
			if (Engine.hold == 0) clone.SyncTree();
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			map[src] = go;
			go.layer = src.layer;
			go.activeSelfField = src.activeSelf;
			if (src.transform is RectTransform) go.AddComponent<RectTransform>();
			go.transform.CopyLocal(src.transform);
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(cc);
				if (c is Behaviour b) ((Behaviour)cc).enabledField = b.enabledField;
				map[c] = cc;
			}
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform), typeof(GameObject) };
		static bool IsEngine(Type t) { return t.Assembly == typeof(Object).Assembly; }

		// What Unity can serialize in a script field.
		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsEngine(t)) return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true;
		}

		// Script types copy what Unity serializes (public or [SerializeField] fields of serializable types); engine types copy all their state.
		static FieldInfo[] CopiedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var fields)) return fields;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && !engineBases.Contains(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsEngine(t) || (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType)
						&& (f.IsPublic || f.GetCustomAttributes(true).Any(x => x.GetType().Name == "SerializeField"))))
						list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (var f in CopiedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		// References into the cloned hierarchy point at the clone's parts; arrays, lists and plain data objects are copied; assets are shared.
		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v is Delegate || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a)
			{
				var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return na;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) nl.Add(CopyValue(e, map, depth));
				return nl;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>)) return Activator.CreateInstance(t, v);
			if (depth < 10 && (IsEngine(t) ? !t.IsValueType : Serializable(t)))
			{
				object copy = IsEngine(t) || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null
					? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t, true);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return v;
		}

		// ---- Destroy ----
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			// Outside a step the object goes at once. Inside one, even a zero delay waits in
			// delayedDestroys. Unity always holds destruction until the current frame's update is
			// over.
			if (t <= 0f && !Engine.inStep) Engine.DestroyNow(obj);
			else Engine.delayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// For an object under a parent, this stub moves its whole root hierarchy. Unity's
			// DontDestroyOnLoad works only on root objects or components on them.
			if (go != null) go.transform.root.gameObject.sceneField = SceneManagement.SceneManager.dontDestroyScene;
		}

		// ---- Find ----
		internal static IEnumerable<Object> AllObjects(Type type, bool includeInactive)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed || !(includeInactive || go.activeInHierarchy)) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) yield return c;
			}
		}
		internal static Array ToTypedArray(IEnumerable<Object> items, Type type)
		{
			var list = items.ToList();
			var arr = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++) arr.SetValue(list[i], i);
			return arr;
		}
		public static Object[] FindObjectsOfType(Type type) { return (Object[])ToTypedArray(AllObjects(type, false), type); }
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])ToTypedArray(AllObjects(typeof(T), false), typeof(T)); }
		public static T FindObjectOfType<T>() where T : Object { return (T)AllObjects(typeof(T), false).FirstOrDefault(); }
	}
}
