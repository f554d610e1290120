/*
 * Loops bg from Start. SoundOnAndOff toggles between mute and full volume, so any nonzero volume,
 * such as 0.4, is muted first.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip bg;
    // Start is called before the first frame update
    void Start()
    {
        audioSource.loop = true;
        audioSource.clip = bg;
        audioSource.Play();
    }

    public void SoundOnAndOff()
    {
        if (audioSource.volume != 0)
        {
            audioSource.volume = 0;
        }
        else
        {
            audioSource.volume = 1;
        }
    }
}
