/*
 * Plays level-up, death and overheat clips through a single AudioSource on this object. OnEnable
 * finds the AudioSource or adds one, and Start then scales its volume by the sound-effects
 * setting. Because the clips share one source, starting one clip cuts off whichever clip is
 * already playing.
 */
using UnityEngine;

public class GSRobotSoundManager : MonoBehaviour
{
    public AudioClip levelupClip;
    public AudioClip deathClip;
    public AudioClip overheatClip;

    private AudioSource effectsSource;

    // Start is called before the first frame update
    void Start()
    {
        // Runs once, after OnEnable has provided the source; enabling the object again does not
        // rescale the volume.
        effectsSource.volume *= DWSettings.sfx_volume;
    }

    private void OnEnable()
    {
        effectsSource = gameObject.GetComponent<AudioSource>();

        if (effectsSource == null)
        {
            effectsSource = gameObject.AddComponent<AudioSource>();
        }
    }

    public void PlayLevelupSound()
    {        
        effectsSource.clip = levelupClip;
        effectsSource.Play();
    }

    public void PlayDeathSound()
    {
        effectsSource.clip = deathClip;
        effectsSource.Play();
    }

    public void PlayOverheatSound()
    {
        effectsSource.clip = overheatClip;
        effectsSource.Play();
    }
}
