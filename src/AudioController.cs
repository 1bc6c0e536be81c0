using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays sounds and music by clip name (Resources "Sounds/" + name) and lives across scenes.
/// </summary>
public class AudioController : MonoBehaviour
{
    private static AudioController Instance;

    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
    private List<AudioSource> sounds = new List<AudioSource>();
    private List<AudioSource> streams = new List<AudioSource>();
    private List<AudioSource> paused = new List<AudioSource>();
    private AudioSource music;
    private bool keepMusic;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        music = gameObject.AddComponent<AudioSource>();
        music.loop = true;
    }

    /// <summary>
    /// Plays the clip once on a free source; returns its length in seconds.
    /// </summary>
    public static float PlaySound(string name, float volume = 1f)
    {
        AudioSource source = Instance.sounds.Find(s => !s.isPlaying && !Instance.paused.Contains(s));
        if (source == null)
        {
            source = Instance.gameObject.AddComponent<AudioSource>();
            Instance.sounds.Add(source);
        }
        source.clip = GetClip(name);
        source.volume = volume;
        source.Play();
        return source.clip.length;
    }

    public static float PlaySound(params string[] sequence)
    {
        return PlaySound(sequence, 0f);
    }

    /// <summary>
    /// Plays the clips one after another, starting after delay seconds; "||0.2" is a 0.2 s pause.
    /// Returns the seconds until the last one ends.
    /// </summary>
    public static float PlaySound(string[] sequence, float delay)
    {
        float time = delay;
        foreach (string part in sequence)
        {
            if (part.StartsWith("||"))
            {
                time += float.Parse(part.Substring(2), CultureInfo.InvariantCulture);
                continue;
            }
            if (time > 0)
                Instance.StartCoroutine(Instance.PlayLater(part, time));
            else
                PlaySound(part);
            time += GetSoundsLength(part);
        }
        return time;
    }

    IEnumerator PlayLater(string name, float delay)
    {
        yield return new WaitForSeconds(delay);
        PlaySound(name);
    }

    public static void StopSound(string name)
    {
        AudioClip clip = GetClip(name);
        foreach (AudioSource source in Instance.sounds)
        {
            if (source.clip == clip)
                source.Stop();
        }
    }

    public static float GetSoundsLength(string name)
    {
        return GetClip(name).length;
    }

    /// <summary>
    /// Plays the looping music track.
    /// </summary>
    public static void PlayMusic(string name)
    {
        Instance.music.clip = GetClip(name);
        Instance.music.Play();
    }

    public static void SetMusicVolume(float volume)
    {
        Instance.music.volume = volume;
    }

    public static AudioSource GetMusicSrc()
    {
        return Instance.music;
    }

    public static void StopMusic(AudioSource source)
    {
        source.Stop();
    }

    /// <summary>
    /// Plays a scene's own source (with clip when given) and lets Pause and Release reach it.
    /// </summary>
    public static void PlayStream(AudioSource source, AudioClip clip = null, bool loop = false)
    {
        if (clip != null)
            source.clip = clip;
        source.loop |= loop;
        source.Play();
        Instance.streams.Add(source);
    }

    /// <summary>
    /// The next Release leaves the music playing.
    /// </summary>
    public static void DoNotReleaseMusic()
    {
        Instance.keepMusic = true;
    }

    /// <summary>
    /// Stops every sound, stream and pending sequence, and the music unless DoNotReleaseMusic was called.
    /// </summary>
    public static void Release()
    {
        Instance.StopAllCoroutines();
        foreach (AudioSource source in Instance.AllSources())
        {
            if (source != Instance.music || !Instance.keepMusic)
                source.Stop();
        }
        Instance.keepMusic = false;
    }

    /// <summary>
    /// Pauses what plays now, or resumes what was paused.
    /// </summary>
    public static void Pause(bool pause)
    {
        if (pause)
        {
            Instance.paused = Instance.AllSources().FindAll(s => s.isPlaying);
            Instance.paused.ForEach(s => s.Pause());
        }
        else
        {
            Instance.paused.ForEach(s => s.UnPause());
            Instance.paused.Clear();
        }
    }

    private List<AudioSource> AllSources()
    {
        // A stream's source goes with its scene.
        streams.RemoveAll(s => s == null);
        List<AudioSource> all = new List<AudioSource>(sounds);
        all.AddRange(streams);
        all.Add(music);
        return all;
    }

    private static AudioClip GetClip(string name)
    {
        AudioClip clip;
        if (!Instance.clips.TryGetValue(name, out clip))
        {
            clip = CK_LoadData.f_LoadData<AudioClip>("Sounds/" + name);
            Instance.clips[name] = clip;
        }
        return clip;
    }
}
