/* Stand-in for the Unity engine: AudioSource and AudioClip. No sound is made; the last clip played is recorded. */
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = lengthSamples / (float)frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public AudioClip clip { get; set; }

		// Stand-in only: what was played last and how many plays there were.
		public AudioClip lastPlayed { get; private set; }
		public int playCount { get; private set; }

		public void Play() { Played(clip); }
		public void PlayOneShot(AudioClip clip) { Played(clip); }

		void Played(AudioClip c) { lastPlayed = c; playCount++; }
	}
}
