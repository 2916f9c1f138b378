using UnityEngine;

/// <summary>
/// Sound switches; lives beside SoundManager.
/// </summary>
public class Settings : MonoBehaviour
{
    public static Settings Instance;

    private void Awake()
    {
        if (Instance == null) Instance = this;
    }

    public void MusicToggle()
    {
        int musicOn = 1 - PlayerPrefs.GetInt("MusicOn", 1);
        PlayerPrefs.SetInt("MusicOn", musicOn);
        if (musicOn == 1)
        {
            SoundManager.Instance.PlayMusic(SFX.theme);
        }
        else
        {
            SoundManager.Instance.musicSource.Stop();
        }
    }

    /// <summary>
    /// Returns whether sound effects are on after the switch.
    /// </summary>
    public bool SFXToggle()
    {
        int soundOn = 1 - PlayerPrefs.GetInt("SoundOn", 1);
        PlayerPrefs.SetInt("SoundOn", soundOn);
        return soundOn == 1;
    }
}
