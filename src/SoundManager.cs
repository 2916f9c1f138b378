using UnityEngine;

/// <summary>
/// Plays the clips indexed by SFX: effects while SoundOn is 1, music while MusicOn is 1. The first
/// instance is kept across scene loads; later copies destroy their object.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    [SerializeField] AudioSource sfxSource;
    public AudioSource musicSource;
    [SerializeField] AudioClip[] clips;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void PlaySFX(SFX sfx)
    {
        if (PlayerPrefs.GetInt("SoundOn", 1) == 1)
        {
            sfxSource.PlayOneShot(clips[(int)sfx]);
        }
    }

    public void PlayMusic(SFX music)
    {
        if (PlayerPrefs.GetInt("MusicOn", 1) == 1)
        {
            musicSource.clip = clips[(int)music];
            musicSource.loop = true;
            musicSource.Play();
        }
    }
}
