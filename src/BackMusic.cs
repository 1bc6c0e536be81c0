/*
 * Keeps a single music player alive across scene loads. It mutes the player from the music_on
 * preference and switches the clip to the track listed for the current scene. Awake seeds music_on
 * to 1 when it is missing, applies the mute, and destroys any extra copy so that Instance points
 * to the one that survives. ChangeBackgroundMusic compares against the name of the last track it
 * started, so calling it again in the same scene does not restart the clip.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using OBTAVEL_Prototype;

[System.Serializable]
public class SceneTrack
{
    public string sceneName;
    public AudioClip sceneTrack;
}

public class BackMusic : MonoBehaviour {
    private AudioSource sourceAudio;

    public List<SceneTrack> sceneMusic;
    public static BackMusic Instance;

    private string exSceneTrack = string.Empty;
    private string curSceneTrack = string.Empty;
    // Use this for initialization
    void Awake ()
    {
        if (!PlayerPrefs.HasKey("music_on"))
        {
            PlayerPrefs.SetInt("music_on", 1);
        }
        
        sourceAudio = GetComponent<AudioSource>();
        MusicMute();
        DontDestroyOnLoad(this);

        // FindObjectsOfType also counts this instance, so a count above one means a copy from an
        // earlier scene already exists.
        if (FindObjectsOfType(GetType()).Length > 1)
            Destroy(gameObject);
        else
            Instance = this;

    }

    public void MusicMute()
    {
        if (PlayerPrefs.HasKey("music_on" )&& PlayerPrefs.GetInt("music_on") == 0)
        {
            sourceAudio.mute = true;
        }
        else
        {
            sourceAudio.mute = false;
        }
    }

    /// <summary>
    /// Смена фоновой мызыки
    /// </summary>
    public void ChangeBackgroundMusic()
    {
        for (int i = 0; i < sceneMusic.Count; i++)
        {
            if (sceneMusic[i].sceneName == SceneLoader.Instance.GetCurrentScene().ToString() 
                && exSceneTrack != sceneMusic[i].sceneTrack.name)
            {
                sourceAudio.clip = sceneMusic[i].sceneTrack;
                exSceneTrack = sceneMusic[i].sceneTrack.name;
                if (PlayerPrefs.GetInt("music_on") != 0)
                    sourceAudio.Play();
            }
        }
        
    }

}
