/*
 * Plays a clip whenever PlayerControl raises onSupportActivated. It subscribes in OnEnable and
 * unsubscribes in OnDisable so no handler outlives the component. Each SupportType maps to one
 * clip, played on a single AudioSource that Start finds or adds and scales by the sound-effects
 * volume.
 */
using UnityEngine;

public class GSSupportsSoundManager : MonoBehaviour
{
    public AudioClip rocketClip;
    public AudioClip waveClip;
    public AudioClip medpackClip;

    private AudioSource audioSource;

    private void OnEnable()
    {
        PlayerControl.onSupportActivated += PlaySupportSound;
    }

    private void OnDisable()
    {
        PlayerControl.onSupportActivated -= PlaySupportSound;
    }

    private void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();

        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        audioSource.volume *= DWSettings.sfx_volume;
    }

    private void PlaySupportSound(SupportType type)
    {
        // A type not listed here keeps the previously set clip, which is then played again.
        switch (type)
        {
            case SupportType.Grenade:
                audioSource.clip = rocketClip;
                break;
            case SupportType.Molotov:
                audioSource.clip = waveClip;
                break;
            case SupportType.Defibrilator:
                audioSource.clip = medpackClip;
                break;
        }

        audioSource.Play();
    }
}
