/*
 * Sets up the menu scene and starts play. Start caps the frame rate at 60, shows the saved player
 * level, initializes both menus, and plays the theme when MusicOn (default 1) is set. StartLevel
 * saves the chosen mode and level, logs the press, switches the UI to the game and initializes
 * game data.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{

    [SerializeField] Text playerLevelText;


    [SerializeField] ModeSelectionMenu modeSelectionMenu;
    [SerializeField] LevelSelectionMenu levelSelectionMenu;
    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 60;
        Init();
        if (PlayerPrefs.GetInt("MusicOn", 1) == 1)
            SoundManager.Instance.PlayMusic(SFX.theme);
    }

    public void Init()
    {
        playerLevelText.text = PlayerPrefs.GetInt("LevelStar", 1) + "";

        // The mode menu is switched on only for its Init call, then hidden again.
        modeSelectionMenu.gameObject.active = true;
        modeSelectionMenu.Init();
        modeSelectionMenu.gameObject.active = false;

        levelSelectionMenu.Init();
    }

    public void  StartLevel(Mode mode, int level)
    {
        SoundManager.Instance.PlaySFX(SFX.start);
        // CurrentMode is the same key LoadingMenu reads to pick its background.
        PlayerPrefs.SetInt("CurrentMode", (int)mode);
        PlayerPrefs.SetInt("CurrentLevel", level);
        FireBaseManager.Instance.LogPressPlay(level);
        FindObjectOfType<UIMainDirect>().ShowGame();
        GameDataController.Instance.InitGame();
    }
}
