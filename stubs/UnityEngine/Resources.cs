/* Stand-in for the Unity engine: Resources.FindObjectsOfTypeAll - every live object of a type, inactive ones included. */
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object[] FindObjectsOfTypeAll(Type type) { return (Object[])Object.ToTypedArray(Object.AllObjects(type, true), type); }
		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return (T[])Object.ToTypedArray(Object.AllObjects(typeof(T), true), typeof(T)); }
	}
}
