/*
 * Plays its clip once on this object's AudioSource, which it finds or adds on the first play and
 * scales by the sound-effects volume.
 */
using UnityEngine;

public class GSPlaySound : MonoBehaviour
{
	public AudioClip soundOnClick;

	private AudioSource audioSource;

	public void Play()
	{
		if (audioSource == null)
		{
			audioSource = gameObject.GetComponent<AudioSource>();
			if (audioSource == null)
				audioSource = gameObject.AddComponent<AudioSource>();
			audioSource.volume *= DWSettings.sfx_volume;
		}
		audioSource.PlayOneShot(soundOnClick);
	}
}
