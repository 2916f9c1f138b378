using UnityEngine;

/// <summary>
/// Runs the level being played: builds it, keeps the HUD, the time limit and the coins picked up,
/// settles the win and the star progress, and serves the in-game buttons.
/// </summary>
public class GameDataController : MonoBehaviour
{
    public static GameDataController Instance;
    // Each first win of a level adds LevelExp / StarExp of a star.
    public const float StarExp = 5f;
    public const float LevelExp = 2f;

    // Paused until a level starts.
    public bool isPause = true;
    public GameObject Player;

    Mode mode;
    int level;
    int timeLeft;
    float timer;
    int coinInLevel;
    Moving moving;

    private void Awake()
    {
        Instance = this;
        moving = Player.GetComponent<Moving>();
    }

    /// <summary>
    /// Builds the level saved in CurrentMode and CurrentLevel and sets the HUD.
    /// </summary>
    public void InitGame()
    {
        mode = (Mode)PlayerPrefs.GetInt("CurrentMode", 0);
        level = PlayerPrefs.GetInt("CurrentLevel", 1);
        moving.StopAllCoroutines();
        moving.isMoving = false;
        moving.isWin = false;
        timeLeft = InitMap.Instance.Init(mode, level).time;
        timer = 0;
        coinInLevel = 0;
        UIManager.Instance.SetLevelText(mode, level);
        UIManager.Instance.SetHintText(PlayerPrefs.GetInt("Hint"));
        UIManager.Instance.SetCoinText(PlayerPrefs.GetInt("Coin", 200));
        if (timeLeft > 0)
            UIManager.Instance.SetTimeText(timeLeft);
        else
            UIManager.Instance.HideTimeText();
        FireBaseManager.Instance.StartCounting(mode.ToString());
        isPause = false;
    }

    public void Replay()
    {
        InitGame();
    }

    void Update()
    {
        // A Time level counts down once a second while it is played.
        if (timeLeft == 0 || isPause || moving.isWin)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer >= 1)
        {
            timer--;
            timeLeft--;
            UIManager.Instance.SetTimeText(timeLeft);
            if (timeLeft == 0)
            {
                isPause = true;
                UIManager.Instance.ShowTimeUpMenu();
            }
        }
    }

    public void AddCoinInLevel(int coin)
    {
        coinInLevel += coin;
        UIManager.Instance.AddCoinAnim(coin);
        UIManager.Instance.IconCoinAnim();
    }

    /// <summary>
    /// Fits the 5.4-unit board, with a margin, in the screen's width.
    /// </summary>
    public void CheckScreenSize()
    {
        Camera.main.orthographicSize = 3f * Screen.height / Screen.width;
    }

    public void SaveData(int levelStar, float levelStarProgress)
    {
        PlayerPrefs.SetInt("LevelStar", levelStar);
        PlayerPrefs.SetFloat("LevelStarProgress", levelStarProgress);
    }

    /// <summary>
    /// The player reached the target: the level is passed and the next one unlocked.
    /// </summary>
    public void Win()
    {
        SoundManager.Instance.PlaySFX(SFX.win);
        string key = mode + " - " + level;
        // A level passed before gives no star progress.
        bool isLevelPassed = PlayerPrefs.GetInt(key + "Passed", 0) == 1;
        PlayerPrefs.SetInt(key + "Passed", 1);
        PlayerPrefs.SetInt(mode + " - " + (level + 1), 1);
        FireBaseManager.Instance.LogLevel(mode, level);
        UIManager.Instance.ShowEndGame(PlayerPrefs.GetInt("LevelStar", 1), PlayerPrefs.GetFloat("LevelStarProgress", 0),
            StarExp, LevelExp, isLevelPassed, PlayerPrefs.GetInt("Coin", 200), coinInLevel);
    }

    /// <summary>
    /// Hints are offered only where CheckStop allows them.
    /// </summary>
    public void ShowHint()
    {
        if (!moving.isMoving && Player.GetComponent<CheckStop>().IsAllowHint())
            UIManager.Instance.ShowPopupConfirmHint(PlayerPrefs.GetInt("Hint"));
        else
            SoundManager.Instance.PlaySFX(SFX.notUnlocked);
    }

    /// <summary>
    /// Spends a hint on the first move of the shortest way to the target; with none left, opens
    /// the shop.
    /// </summary>
    public void UseHint()
    {
        int hints = PlayerPrefs.GetInt("Hint");
        if (hints == 0)
        {
            ShowShop();
            return;
        }
        PlayerPrefs.SetInt("Hint", --hints);
        UIManager.Instance.SetHintText(hints);
        FireBaseManager.Instance.LogUseHint(level);
        moving.Move(InitMap.Instance.GetHintDirection(Player.transform.position));
    }

    /// <summary>
    /// Marks the way home for the end and pause menus, which go there once they close.
    /// </summary>
    public void BackHome()
    {
        PlayerPrefs.SetInt("BackHome", 1);
        FireBaseManager.Instance.StopCounting(mode.ToString());
    }

    public void ShowShop()
    {
        UIManager.Instance.ShowShop(Purchaser.Instance.GetPrices());
    }

    /// <summary>
    /// A rewarded video in game: 1 a free hint (one a visit), 2 the double reward.
    /// </summary>
    public void ShowAds(int type)
    {
        PlayerPrefs.SetInt("TypeVideoAds", type);
        PlayerPrefs.SetInt("ShopHome", 0);
        if (type == 1)
            PlayerPrefs.SetInt("ActiveShopAds", 1);
        AdsManager.Instance.ShowUnityAds();
    }
}
