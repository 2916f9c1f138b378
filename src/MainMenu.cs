/*
 * Drives the home screen. On Start it matches the sound button to the saved SoundOn flag, clears
 * the shop ad flag, disables the no-ads button once that purchase is saved, and shows the coin
 * count. Escape opens an exit popup. Every popup (exit, rank, daily, shop) closes the same way:
 * play a sound, fire its animator's FadeOut trigger, then deactivate it after a delay through
 * Invoke. The other handlers pass purchases, ads, settings, leaderboard and sharing to shared
 * singletons.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    [SerializeField] Image soundBtn;
    [SerializeField] Sprite muteSprite;
    [SerializeField] Sprite unmuteSprite;
    public Button buttonNoads;
    public GameObject exitMenu;
    public GameObject rankMenu;
    public GameObject dailyMenu;
    public GameObject shopMenu;
    public GameObject lockModeMenu;


    public Text rankText;
    public Text coinText;

    public Text prices1, prices2, prices3, prices4;
    List<string> prices = new List<string>();

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("SoundOn", 1) == 1)
        {
            soundBtn.sprite = unmuteSprite;
        }
        else
        {
            soundBtn.sprite = muteSprite;
        }

        // Reset on each scene start so the shop's free-hint video can be offered again;
        // FreeHintInShop sets it to 1.
        PlayerPrefs.SetInt("ActiveShopAds", 0);

        if (PlayerPrefs.GetInt("Noads") == 1)
            buttonNoads.interactable = false;

        SetCoinText();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape, which also catches the Android back key, only opens the popup; quitting waits
        // for Exit.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundManager.Instance.PlaySFX(SFX.popupShow);
            exitMenu.SetActive(true);
        }
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void CancelExit()
    {
        HidePopupExit();
    }

    void HidePopupExit()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        exitMenu.GetComponent<Animator>().SetTrigger("FadeOut");
        // Invoke finds the method by its name string, so renaming DisablePopupExit needs this
        // string changed too. The 0.7 s delay lets the fade play before the popup is hidden.
        Invoke("DisablePopupExit", 0.7f);
    }

    void DisablePopupExit()
    {
        exitMenu.SetActive(false);
    }

    public void RankInf()
    {
        rankText.text = "" + PlayerPrefs.GetInt("LevelStar", 1);
    }

    public void SetCoinText()
    {
        // Shows 200 coins when no Coin value has been saved.
        coinText.text = PlayerPrefs.GetInt("Coin", 200) + "";
    }

    public void CancelRank()
    {
        HidePopupRank();
    }

    void HidePopupRank()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        rankMenu.GetComponent<Animator>().SetTrigger("FadeOut");
        Invoke("DisablePopupRank", 0.7f);
    }

    void DisablePopupRank()
    {
        rankMenu.SetActive(false);
    }

    public void CancelDaily()
    {
        HidePopupDaily();
    }

    void HidePopupDaily()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        dailyMenu.GetComponent<Animator>().SetTrigger("FadeOut");
        Invoke("DisablePopupDaily", 0.7f);
    }

    public void ShowShop()
    {
        shopMenu.SetActive(true);
        // The free-hint button is enabled only when no shop ad has been used since Start and an ad
        // is ready.
        if (PlayerPrefs.GetInt("ActiveShopAds", 0) == 0 && AdsManager.Instance.IsAdsAvailable())
        {
            UIManager.Instance.buttonFreeHintInShop1.interactable = true;
        }
        else
        {
            UIManager.Instance.buttonFreeHintInShop1.interactable = false;
        }
        // Price entries 1 to 4 fill the four labels; entry 0 is not shown here.
        prices = Purchaser.Instance.GetPrices();
        if (prices.Count > 0)
        {
            prices1.text = "" + prices[1];
            prices2.text = "" + prices[2];
            prices3.text = "" + prices[3];
            prices4.text = "" + prices[4];
        }
    }

    void DisablePopupDaily()
    {
        dailyMenu.SetActive(false);
    }

    public void CancelShop()
    {
        HidePopupShop();
    }

    void HidePopupShop()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        shopMenu.GetComponent<Animator>().SetTrigger("FadeOut");
        // The shop fades out faster than the other popups and clears UnlockedCoin every time it
        // closes.
        Invoke("DisablePopupShop", 0.5f);

        PlayerPrefs.SetInt("UnlockedCoin", 0);
    }

    void DisablePopupShop()
    {
        shopMenu.SetActive(false);
    }

    public void BuyHint(int hint)
    {
        SoundManager.Instance.PlaySFX(SFX.clickSFX);
        Purchaser.Instance.BuyHints(hint);
    }


    public void FreeHintInShop()
    {
        SoundManager.Instance.PlaySFX(SFX.clickSFX);
        // The three flags are saved before the video starts. The button is disabled at once so it
        // cannot be pressed again during the ad.
        PlayerPrefs.SetInt("TypeVideoAds", 1);
        PlayerPrefs.SetInt("ActiveShopAds", 1);
        PlayerPrefs.SetInt("ShopHome", 1);

        UIManager.Instance.buttonFreeHintInShop1.interactable = false;
        AdsManager.Instance.ShowUnityAds();
    }

    public void SoundToggle()
    {
        Settings.Instance.MusicToggle();
        // Music is toggled first; the sprite then follows the value SFXToggle returns, where true
        // means sound is on.
        if (Settings.Instance.SFXToggle())
        {
            soundBtn.sprite = unmuteSprite;
        }
        else
        {
            soundBtn.sprite = muteSprite;
        }
    }

    public void Close()
    {
        this.gameObject.active = false;
    }

    public void PlayClickSFX()
    {
        SoundManager.Instance.PlaySFX(SFX.clickSFX);
    }
    public void PlayStartSFX()
    {
        SoundManager.Instance.PlaySFX(SFX.buttonPlay);
    }



    public void ShowLB()
    {
        LeaderboardController.Instance.Init();
    }

    public void RemoveAds()
    {
        Purchaser.Instance.BuyRemoveAds();
    }

    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);

    }

    public void Share()
    {
        new NativeShare().SetText("https://play.google.com/store/apps/details?id=" + Application.identifier).Share();
    }

}
