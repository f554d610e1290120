/*
 * Toggles sound from a UI button. GlobalValue.AllSoundPlay being true means muted here: the sprite
 * shows soundOff and the volume is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundBtnConsole : MonoBehaviour
{
    public Sprite soundOn,soundOff;
    public AudioSource audioSource;
    void Start()
    {
        // Matches the icon and volume to the shared flag when the scene starts.
        if (GlobalValue.AllSoundPlay == false)
        {
            gameObject.GetComponent<Image>().sprite = soundOn;
            audioSource.volume = 1;
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = soundOff;
            audioSource.volume = 0;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Flips the shared flag and updates this AudioSource's volume and the button sprite to match.
    /// </summary>
    public void OnBtn()
    {
        if (GlobalValue.AllSoundPlay == true)
        {
            gameObject.GetComponent<Image>().sprite = soundOn;
            GlobalValue.AllSoundPlay = false;
            audioSource.volume = 1;

        }
        else
        {
            gameObject.GetComponent<Image>().sprite = soundOff;
            GlobalValue.AllSoundPlay = true;
            audioSource.volume = 0;
        }
    }
}
