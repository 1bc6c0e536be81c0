/*
 * Starts the music track named soundName and sets the music volume to a quarter.
 */
using UnityEngine;

public class BackgroundSoundsChooser : MonoBehaviour
{
    public string soundName;

    public void PlaySound()
    {
        AudioController.PlayMusic(soundName);
        AudioController.SetMusicVolume(0.25f);
    }
}
