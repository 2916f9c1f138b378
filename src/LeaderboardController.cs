using UnityEngine;

public class LeaderboardController : MonoBehaviour
{
    public static LeaderboardController Instance;

    [SerializeField] string leaderboardId = "rank";

    private void Awake()
    {
        if (Instance == null) Instance = this;
    }

    /// <summary>
    /// Signs in, reports the player's rank (LevelStar) and shows the board.
    /// </summary>
    public void Init()
    {
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                Social.ReportScore(PlayerPrefs.GetInt("LevelStar", 1), leaderboardId, reported => { });
                Social.ShowLeaderboardUI();
            }
        });
    }
}
