using UnityEngine;

/// <summary>
/// Music and sound effects; the volumes are saved and applied to the two sources.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource musicSource;
    public AudioSource soundSource;
    public AudioClip soundClick;
    public AudioClip soundAddCounts;

    // 0.5 is on, 0 is off.
    public static float MusicVolume
    {
        get { return PlayerPrefs.GetFloat("MusicVolume", 0.5f); }
        set
        {
            PlayerPrefs.SetFloat("MusicVolume", value);
            if (Instance != null) Instance.musicSource.volume = value;
        }
    }

    // 1 is on, 0 is off.
    public static float SoundVolume
    {
        get { return PlayerPrefs.GetFloat("SoundVolume", 1f); }
        set
        {
            PlayerPrefs.SetFloat("SoundVolume", value);
            if (Instance != null) Instance.soundSource.volume = value;
        }
    }

    void Awake()
    {
        Instance = this;
        musicSource.volume = MusicVolume;
        soundSource.volume = SoundVolume;
    }

    void Start()
    {
        musicSource.Play();
    }

    public static void Click()
    {
        PlaySfx(Instance.soundClick);
    }

    // Plays at SoundVolume, the sound source's volume.
    public static void PlaySfx(AudioClip clip)
    {
        Instance.soundSource.PlayOneShot(clip);
    }
}
