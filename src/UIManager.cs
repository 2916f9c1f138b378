/*
 * Drives the in-game HUD, the end-of-level star progress, popups, and the hint and coin
 * animations. Setters write numbers into Text fields, and ShowEndGame or DoubleReward start
 * UpdateProgress, which fills the star bar step by step, levels up and saves the result. Each
 * popup closes by firing a FadeOut trigger and deactivating itself later through Invoke. The hint
 * effect runs as a chain of coroutines, and AddCoinAnim counts coins up one per frame while
 * merging calls that arrive during a count. Coin totals are read from and saved to the Coin
 * preference, which defaults to 200.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
    public Text levelModeText;
    public Text hintText;
    public Text timeText;
    public Text starText;
    public Text coinText;
    public Text coinEndGameText;
    public Text coinInLevelText;
    public Text hints_5_Text;
    public Text hints_25_Text;
    public Text hints_100_Text;
    public Text hints_250_Text;
    public Text progressStarText;

    public Image typoImage;
    public Image progressStarImage;
    public Button buttonNoads;
    public Button x2Reward;
    public Button buttonFreeHintInShop;
    public Button buttonFreeHintInShop1;

    public GameObject pauseMenu;
    public GameObject endMenu;
    public GameObject timeUpMenu;
    public GameObject confirmReplay;
    public GameObject confirmHint;
    public GameObject ratePopup;
    public GameObject shopMenu;
    public GameObject freeHintMenu;
    public GameObject hintAnim;
    public GameObject buttonHint;
    public GameObject gifLevelUp;

    public ParticleSystem starEffect;

    public Text hintTitleText;
    public Text hintUseText;

    public Image iconCoin;

    public GameObject[] listTypo;

    private bool isX2Reward;
    private bool isAddCoinAnim;
    private int coinAdd;
    private int coin;

    /// <summary>
    /// Set in Awake to the latest instance; other scripts reach the UI through it.
    /// </summary>
    public static UIManager Instance { get; set; }

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 when the key is missing, so the no-ads button stays usable until Noads
        // is saved as 1.
        if (PlayerPrefs.GetInt("Noads") == 1)
        {
            buttonNoads.interactable = false;
        }
        buttonFreeHintInShop.interactable = AdsManager.Instance.IsAdsAvailable();
    }

    public void SetLevelText(Mode mode, int level)
    {
        // Mode.Tutorial with level 3 shows TUTORIAL - 3.
        levelModeText.text = mode.ToString().ToUpper() + " - " + level;
    }

    public void SetModeColor(Color c)
    {
        levelModeText.color = c;
    }

    public void SetHintText(int hints)
    {
        hintText.text = "" + hints;
    }

    public void SetTimeText(int time)
    {
        timeText.gameObject.SetActive(true);
        timeText.text = "" + time;
    }
    public void HideTimeText()
    {
        timeText.gameObject.SetActive(false);
    }

    public void SetCoinText(int coin)
    {
        coinText.text = "" + coin;
    }

    public void SetCoinEndGameText(int coin)
    {
        coinEndGameText.text = "" + coin;
    }

    public void SetCoinInLevelText(int coinInLevel)
    {
        coinInLevelText.text = "" + coinInLevel;
    }

    public void TimeTextBonus(int time)
    {
        timeText.gameObject.SetActive(true);
        timeText.gameObject.GetComponent<Animator>().SetTrigger("bonus");
        timeText.text = "" + time;
    }

    public void SetLevelStarText(int levelStar)
    {
        starText.text = "" + levelStar;
    }

    public void IconCoinAnim(){
        iconCoin.GetComponent<Animator>().SetTrigger("Active");
    }

    public void SetLevelStarProgressText(float progress)
    {
        float pc;
        // Rounding alone would turn 99.6 into 100, so values from 99 up to just below 100 show
        // 99%, and 100% appears only once progress reaches 100; otherwise 45.4 shows 45%.
        if (progress >= 99f && progress < 100f)
        {
            pc = 99;
        }
        else
        {
            pc = Mathf.Round(progress);
        }
        progressStarText.text = "" + pc + "%";
    }

    public void ShowEndGame(int levelStar, float levelStarProgress, float levelStarExp, float levelExp, bool isLevelPassed,int coin, int coinInLevel)
    {
        endMenu.SetActive(true);
        // Every typography banner is hidden and one is picked at random; Random.Range with ints
        // excludes the upper bound, so every index can come up, and listTypo must not be empty.
        foreach(GameObject type in listTypo){
            type.SetActive(false);
        }
        listTypo[Random.Range(0, listTypo.Length)].SetActive(true);
        //show total star
        SetProgress(levelStarProgress);
        // The bar and texts first show the state before this level's gain.
        SetLevelStarText(levelStar);
        SetLevelStarProgressText(levelStarProgress * 100);
        SetCoinEndGameText(coin);
        SetCoinInLevelText(coinInLevel);
        // A passed level skips the gain and hides the double-reward button; otherwise the level's
        // experience as a fraction of one star animates in, e.g. 30 of 120 gives 0.25.
        if (!isLevelPassed)
        {
            float progress = levelExp / levelStarExp;
            StartCoroutine(UpdateProgress(levelStar, levelStarProgress, progress));

        }else{
            x2Reward.gameObject.SetActive(false);
        }
    }

    public void DoubleReward(int levelStar, float levelStarProgress, float levelStarExp, float levelExp, bool isLevelPassed)
    {
        // Marks the reward as doubled so UpdateProgress does not show the button again, then plays
        // the same gain a second time from the given star progress.
        isX2Reward = true;
        x2Reward.gameObject.SetActive(false);
        float progress = levelExp / levelStarExp;
        StartCoroutine(UpdateProgress(levelStar, levelStarProgress, progress));
    }

    public void SetProgress(float progress)
    {
        progressStarImage.fillAmount = progress;
    }

    /// <summary>
    /// Adds levelProgress to the star bar in 50 per-frame steps after a half-second pause; a gain
    /// of 0.25 gives steps of 0.005.
    /// </summary>
    IEnumerator UpdateProgress(int levelStar, float levelStarProgress, float levelProgress)
    {
        yield return new WaitForSeconds(0.5f);
        float incre = levelProgress / 50f;
        // Half a step of slack keeps float rounding from adding a 51st step.
        while (levelProgress > incre / 2)
        {
            levelProgress -= incre;
            levelStarProgress += incre;
            // Crossing a full star carries the remainder over, adds 30 coins to the saved total at
            // once, then after two seconds counts the end-game coin text up over 30 frames,
            // starting from the saved value read before the award.
            if (levelStarProgress >= 1)
            {
                SoundManager.Instance.PlaySFX(SFX.levelup);
				starEffect.gameObject.transform.position = starText.gameObject.transform.position;
				starEffect.Play();
                levelStar++;
                SetLevelStarText(levelStar);
                levelStarProgress--;
                gifLevelUp.GetComponent<Animator>().SetTrigger("Active");
                int coin = PlayerPrefs.GetInt("Coin",200);
                PlayerPrefs.SetInt("Coin", coin+30);
                yield return new WaitForSeconds(2f);
                int i = 30;
                while(i>0)
                {
                    i--;
                    coin++;
                    SetCoinEndGameText(coin);
                    yield return null;
                }
            }
            SetProgress(levelStarProgress);
            SetLevelStarProgressText(levelStarProgress * 100);
            yield return null;
        }
        // Only the final star count and fraction are saved, once the whole animation has run.
        GameDataController.Instance.SaveData(levelStar, levelStarProgress);
        // Offered only when no doubling has happened yet and an ad can be shown.
        if (!isX2Reward && AdsManager.Instance.IsAdsAvailable())
        {
            x2Reward.gameObject.SetActive(true);
        }
        yield return null;
    }

    public void HideEndGame()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        // Cleared so the next end screen can offer the doubled reward again.
        isX2Reward = false;
        endMenu.GetComponent<Animator>().SetTrigger("FadeOut");
        // Deactivation waits so the FadeOut animation can play, since disabling the object at once
        // would cut it off; each popup below closes with the same trigger-then-Invoke steps and
        // its own delay.
        Invoke("DisableEndMenu",0.65f);

    }
    void DisableEndMenu(){
        endMenu.SetActive(false);
        // A BackHome value of 1 makes closing this menu return to the home screen, and the flag is
        // reset so it acts only once.
        if (PlayerPrefs.GetInt("BackHome") == 1)
        {
            FindObjectOfType<UIMainDirect>().ShowHome();
            PlayerPrefs.SetInt("BackHome", 0);
        }
    }

    public void ShowPauseMenu()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        pauseMenu.SetActive(true);
    }

    public void HidePauseMenu()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        pauseMenu.GetComponent<Animator>().SetTrigger("FadeOut");
        Invoke("DisablePauseMenu", 0.45f);
    }
    void DisablePauseMenu(){
        pauseMenu.SetActive(false);
        if (PlayerPrefs.GetInt("BackHome") == 1)
        {
            FindObjectOfType<UIMainDirect>().ShowHome();
            PlayerPrefs.SetInt("BackHome", 0);
        }
    }

    public void ShowTimeUpMenu()
    {
        timeUpMenu.SetActive(true);
    }

    public void HideTimeUpMenu()
    {
        timeUpMenu.GetComponent<Animator>().SetTrigger("FadeOut");
        Invoke("DisableTimeUpMenu",1.1f);
    }
    void DisableTimeUpMenu(){
        timeUpMenu.SetActive(false);
    }

    public void ShowPopupConfirmReplay()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        confirmReplay.SetActive(true);
    }

    public void HidePopupConfirmReplay()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        confirmReplay.GetComponent<Animator>().SetTrigger("FadeOut");
        Invoke("DisablePopupConfirmReplay",0.4f);
    }

    void DisablePopupConfirmReplay(){
        confirmReplay.SetActive(false);
    }

    public void ShowPopupRate()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        ratePopup.SetActive(true);
    }

    public void HidePopupRate()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        ratePopup.GetComponent<Animator>().SetTrigger("FadeOut");
        Invoke("DisablePopupRate",0.4f);
    }

    void DisablePopupRate(){
        ratePopup.SetActive(false);
    }

    public void ShowShop(List<string> prices)
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        shopMenu.SetActive(true);
        // Ad availability sets the free-hint button first, and an ActiveShopAds value of 1 then
        // forces it off.
        buttonFreeHintInShop.interactable = AdsManager.Instance.IsAdsAvailable();
		if (PlayerPrefs.GetInt("ActiveShopAds",0)==1)
		{
			buttonFreeHintInShop.interactable = false;
		}
        // Only entries 1 to 4 are read, so prices must hold at least five items.
        hints_5_Text.text = prices[1];
        hints_25_Text.text = prices[2];
        hints_100_Text.text = prices[3];
        hints_250_Text.text = prices[4];
    }

    public void HideShop()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        shopMenu.GetComponent<Animator>().SetTrigger("FadeOut");
        Invoke("DisableShop",0.4f);
    }
    void DisableShop(){
        shopMenu.SetActive(false);
    }

    public void ShowPopupConfirmHint(int hint)
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        confirmHint.SetActive(true);
        hintUseText.text = ""+ hint;
        // With zero hints the title says none are left, while the count text still shows 0.
        if(hint == 0){
            hintTitleText.text = "NO HINTS LEFT!";
        }else{
            hintTitleText.text = "USE A HINT?";
        }
    }

    public void HidePopupConfirmHint()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        confirmHint.GetComponent<Animator>().SetTrigger("FadeOut");
        Invoke("DisablePopupConfirmHint",0.4f);
    }
    void DisablePopupConfirmHint(){
        confirmHint.SetActive(false);
    }
    public void ShowPopupFreeHint()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        freeHintMenu.SetActive(true);
    }

    public void HidePopupFreeHint()
    {
        SoundManager.Instance.PlaySFX(SFX.popupShow);
        freeHintMenu.GetComponent<Animator>().SetTrigger("FadeOut");
        Invoke("DisablePopupFreeHint",0.4f);
    }
    void DisablePopupFreeHint(){
        freeHintMenu.SetActive(false);
    }
    public void HintCompletedAnim()
    {
        // Starts the hint effect 0.3 s later; the chain runs StartAnim, ScaleHint, MoveObject,
        // then FadeOutColor, which also starts ScaleTextHint.
        Invoke("StartAnim",0.3f);
    }

    void StartAnim(){
        hintAnim.SetActive(true);
        // Solid orange-yellow at full alpha.
        Color c = new Color(1f, 0.8f, 0f);
        c.a = 1f;
        hintAnim.GetComponent<Image>().color = c;
        // The effect appears half a unit above the player taken from InitMap.
        hintAnim.transform.position = InitMap.Instance.player.transform.position + new Vector3(0, 0.5f, 0);
        StartCoroutine(ScaleHint());
    }

    IEnumerator ScaleHint()
    {
        // Grows by 0.01 per axis for 20 frames, holds for one frame, then shrinks by the same
        // amount, so the scale goes 0.2 up and ends where it started.
        for (int i = 0; i < 20; i++)
        {
            hintAnim.transform.localScale += new Vector3(0.01f, 0.01f, 0.01f);
            yield return null;
        }
        yield return null;
        for (int i = 0; i < 20; i++)
        {
            hintAnim.transform.localScale -= new Vector3(0.01f, 0.01f, 0.01f);
            yield return null;
        }
        StartCoroutine(MoveObject(hintAnim.transform.position, buttonHint.transform.position));
    }

    IEnumerator MoveObject(Vector3 source, Vector3 target)
    {
        float startTime = Time.time; // Time.time contains current frame time, so remember starting point
        float duration = 0.3f;

        while (Time.time < startTime + duration)
        { // until duration passed
            hintAnim.transform.position = Vector3.Lerp(source, target, (Time.time - startTime) / duration); // lerp from A to B over duration
            yield return null; // wait for next frame
        }
        // The loop stops short of fraction 1, so this line places the effect exactly on the hint
        // button.
        hintAnim.transform.position = target; // make sure we got there
        StartCoroutine(FadeOutColor());
    }

    IEnumerator FadeOutColor()
    {
        // Runs alongside the fade, pulsing the hint counter.
        StartCoroutine(ScaleTextHint());
        float startTime = Time.time; // Time.time contains current frame time, so remember starting point
        float duration = 0.7f;
        while (Time.time < startTime + duration)
        { // until duration passed
            // Each frame lerps from the already faded colour instead of the starting one, so the
            // fade speeds up toward transparent; the colour is then set fully transparent and the
            // object hidden.
            hintAnim.GetComponent<Image>().color = Color.Lerp(hintAnim.GetComponent<Image>().color, new Color(0, 0, 0, 0), (Time.time - startTime) / duration);
            yield return null; // wait for next frame
        }
        hintAnim.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        hintAnim.SetActive(false);
    }

    IEnumerator ScaleTextHint()
    {
        SoundManager.Instance.PlaySFX(SFX.buttonPlay);
        // Same pulse as ScaleHint but with 0.015 per step, a net 0.3 up and back.
        for (int i = 0; i < 20; i++)
        {
            hintText.gameObject.transform.localScale += new Vector3(0.015f, 0.015f, 0.015f);
            yield return null;
        }
        yield return null;
        for (int i = 0; i < 20; i++)
        {
            hintText.gameObject.transform.localScale -= new Vector3(0.015f, 0.015f, 0.015f);
            yield return null;
        }
    }

    /// <summary>
    /// Calls made during a running count only add to coinAdd, which the running loop keeps
    /// draining; 10 and then 5 give 15 frames, and the saved coin rises by 15.
    /// </summary>
    public void AddCoinAnim(int c)
    {
        if (!isAddCoinAnim)
        {
            coin = PlayerPrefs.GetInt("Coin", 200);
            coinAdd = c;
            // StartCoroutine runs CoinIncreAnim up to its first yield at once, so isAddCoinAnim is
            // already true when this method returns.
            StartCoroutine(CoinIncreAnim());
        }
        else
        {
            coinAdd += c;
        }
    }

    IEnumerator CoinIncreAnim()
    {
        isAddCoinAnim = true;
        while (coinAdd>0)
        {
            coinAdd--;
            coin ++;
            SetCoinText(coin);
            yield return null;
        }
        isAddCoinAnim = false;
        // The total is saved only after the count finishes, at one coin per frame.
        PlayerPrefs.SetInt("Coin", coin);    
    }
}
