/* Stand-in for the Unity engine: Animator (states and parameters recorded, nothing animated), ParticleSystem, AnimationCurve. */
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		string state;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void Play(string stateName) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		// As in Unity, GetBool also tells whether a trigger is set.
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetTrigger(string name) { bools[name] = true; }
	}

	public struct AnimatorStateInfo
	{
		string state;

		public AnimatorStateInfo(string state) { this.state = state; }

		public bool IsName(string name) { return state != null && (name == state || name.EndsWith("." + state)); }
	}

	// Nothing is drawn: Play does nothing.
	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		// Linear between keys (in time order), clamped at the ends.
		public float Evaluate(float time)
		{
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
