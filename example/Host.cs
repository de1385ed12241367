/* The host's input side: runs frames and the typed commands (click, hold, wait, show, quit),
 * finding objects by "Root/Child/Child" paths among the active objects. */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	public const float FrameTime = 1f / 30f;

	public static void Frames(float seconds)
	{
		int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
		for (int i = 0; i < n; i++)
			Engine.Step(FrameTime);
	}

	public static void Run(TextReader input, TextWriter output)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#"))
				continue;
			output.WriteLine("> " + string.Join(" ", w));
			float seconds;
			switch (w[0])
			{
				case "quit":
					return;
				case "wait":
					if (w.Length > 1 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Frames(seconds);
					else output.WriteLine("usage: wait <seconds>");
					break;
				case "show":
					Show(w.Length > 1 ? w[1] : null, output);
					break;
				case "click":
					if (w.Length < 3) { output.WriteLine("usage: click <object path> <Method> [arguments]"); break; }
					Click(w[1], w[2], w.Skip(3).ToArray(), output);
					Engine.Step(FrameTime);
					break;
				case "hold":
					if (w.Length < 4 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { output.WriteLine("usage: hold <seconds> <object path> <Method> [arguments]"); break; }
					for (float t = 0; t < seconds && Click(w[2], w[3], w.Skip(4).ToArray(), output); t += FrameTime)
						Engine.Step(FrameTime);
					break;
				default:
					output.WriteLine("unknown command " + w[0] + " (click, hold, wait, show, quit)");
					break;
			}
		}
	}

	static IEnumerable<Transform> Roots()
	{
		return Object.FindObjectsOfType<Transform>().Where(t => t.parent == null);
	}

	static IEnumerable<Transform> Children(Transform t)
	{
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf)
				yield return t.GetChild(i);
	}

	/// The active object at "Root/Child/Child"; a name may end in #N for the N-th sibling of that name.
	public static GameObject Find(string path)
	{
		IEnumerable<Transform> level = Roots();
		Transform found = null;
		foreach (string part in path.Split('/'))
		{
			int hash = part.LastIndexOf('#'), n = 1;
			string name = hash > 0 && int.TryParse(part.Substring(hash + 1), out n) ? part.Substring(0, hash) : part;
			found = level.Where(t => t.name == name).Skip(Math.Max(n, 1) - 1).FirstOrDefault();
			if (found == null)
				return null;
			level = Children(found);
		}
		return found == null ? null : found.gameObject;
	}

	public static void Show(string path, TextWriter output)
	{
		if (path == null)
		{
			ShowList(Roots(), 0, output);
			return;
		}
		GameObject go = Find(path);
		if (go == null)
			output.WriteLine("no active object " + path);
		else
		{
			ShowList(new[] { go.transform }, 0, output);
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				var values = mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
					.Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum).Select(f => f.Name + "=" + Convert.ToString(f.GetValue(mb), CultureInfo.InvariantCulture));
				if (values.Any())
					output.WriteLine("  " + mb.GetType().Name + ": " + string.Join(" ", values));
			}
		}
	}

	static void ShowList(IEnumerable<Transform> list, int depth, TextWriter output)
	{
		var seen = new Dictionary<string, int>();
		foreach (Transform t in list.ToArray())
		{
			seen[t.name] = seen.TryGetValue(t.name, out int k) ? k + 1 : 1;
			output.WriteLine(new string(' ', depth * 2) + t.name + (seen[t.name] > 1 ? "#" + seen[t.name] : "") + Describe(t.gameObject));
			ShowList(Children(t), depth + 1, output);
		}
	}

	static string Describe(GameObject go)
	{
		var sb = new StringBuilder();
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Text text) sb.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
			else if (c is Image image) { if (image.overrideSprite != null) sb.Append(" [" + image.overrideSprite.name + "]"); }
			else if (c is Button button) sb.Append(button.interactable ? " (button)" : " (button, disabled)");
			else if (c is AudioSource audio) { if (audio.lastPlayed != null) sb.Append(" (sound " + audio.lastPlayed.name + ")"); }
			else if (c is Renderer r && r.sharedMaterial != null && r.sharedMaterial.shader != null)
				sb.Append(" {" + r.sharedMaterial.shader.name + (r.sharedMaterial.color.Equals(Color.white) ? "" : ", color " + r.sharedMaterial.color) + "}");
			else if (c is Collider) sb.Append(string.Format(CultureInfo.InvariantCulture, " @({0:0.#}, {1:0.#})", c.transform.position.x, c.transform.position.z));
			else if (c is MonoBehaviour && c.GetType().Assembly != typeof(Object).Assembly) sb.Append(" <" + c.GetType().Name + ">");
		}
		return sb.ToString();
	}

	/// Calls the method on the first component of the object that has it, as a button or trigger would.
	public static bool Click(string path, string method, string[] args, TextWriter output)
	{
		GameObject go = Find(path);
		// QualityManager's static methods stand in for the settings panel, which the scripts lack.
		Type type = go == null && path == typeof(QualityManager).Name ? typeof(QualityManager) : null;
		if (go == null && type == null)
		{
			output.WriteLine("no active object " + path);
			return false;
		}
		foreach (bool publicOnly in new[] { true, false })
			foreach (object c in go != null ? go.GetComponents<Component>() : new object[] { null })
				foreach (MethodInfo m in c != null ? c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : type.GetMethods(BindingFlags.Static | BindingFlags.Public))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name != method || m.IsPublic != publicOnly || ps.Length != args.Length || m.IsGenericMethod
						|| m.DeclaringType.Assembly == typeof(Object).Assembly || m.DeclaringType.Assembly == typeof(object).Assembly)
						continue;
					var values = new object[args.Length];
					if (Enumerable.Range(0, args.Length).Any(i => !TryParse(args[i], ps[i].ParameterType, out values[i])))
						continue;
					try { m.Invoke(c, values); }
					catch (TargetInvocationException e) { output.WriteLine("exception: " + e.InnerException); }
					return true;
				}
		output.WriteLine("no method " + method + "(" + string.Join(", ", args) + ") on " + path);
		return false;
	}

	static bool TryParse(string s, Type type, out object value)
	{
		value = null;
		if (type == typeof(string)) value = s;
		else if (type.IsEnum) { if (Enum.TryParse(type, s, true, out object e) && (Enum.IsDefined(type, e) || char.IsDigit(s[0]) || s[0] == '-')) value = e; }
		else if (type == typeof(int) && int.TryParse(s, out int i)) value = i;
		else if (type == typeof(float) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) value = f;
		else if (type == typeof(bool) && bool.TryParse(s, out bool b)) value = b;
		return value != null;
	}
}
