using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the banner and rewarded videos. A finished video pays the reward that TypeVideoAds names:
/// 1 a free hint, 2 the end screen's double reward, 4 the ad reward chest.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    [SerializeField] string rewardedPlacement = "rewardedVideo";
    [SerializeField] string bannerPlacement = "banner";

    private void Awake()
    {
        if (Instance == null) Instance = this;
    }

    public bool IsAdsAvailable()
    {
        return Advertisement.IsReady(rewardedPlacement);
    }

    public void ShowBanner()
    {
        // No banner once remove-ads is bought.
        if (PlayerPrefs.GetInt("Noads") != 1)
        {
            Advertisement.Banner.Show(bannerPlacement);
        }
    }

    public void HideBanner()
    {
        Advertisement.Banner.Hide();
    }

    public void ShowUnityAds()
    {
        if (IsAdsAvailable())
        {
            Advertisement.Show(rewardedPlacement, new ShowOptions { resultCallback = HandleShowResult });
        }
    }

    void HandleShowResult(ShowResult result)
    {
        if (result != ShowResult.Finished) return;
        switch (PlayerPrefs.GetInt("TypeVideoAds"))
        {
            case 1:
                int hints = PlayerPrefs.GetInt("Hint") + 1;
                PlayerPrefs.SetInt("Hint", hints);
                // ShopHome 0: watched in game, where the hint count and its animation show.
                if (PlayerPrefs.GetInt("ShopHome") == 0)
                {
                    UIManager.Instance.SetHintText(hints);
                    UIManager.Instance.HintCompletedAnim();
                }
                break;
            case 2:
                UIManager.Instance.DoubleReward(PlayerPrefs.GetInt("LevelStar", 1), PlayerPrefs.GetFloat("LevelStarProgress", 0),
                    GameDataController.StarExp, GameDataController.LevelExp, false);
                break;
            case 4:
                FindObjectOfType<AdReward>().OnOpenReward();
                break;
        }
    }
}
