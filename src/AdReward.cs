/*
 * Runs a chest that unlocks after a timer and is opened by watching a rewarded ad. On enable it
 * reads the next unlock time, which PlayerPrefs stores as a string. If that time is still ahead,
 * it shows the locked sprite and starts counting; otherwise it shows the available sprite and
 * fires the "Ready" trigger. While counting, Update calls Count about twice a second to refresh an
 * HH:MM:SS label and unlock the chest near zero. OpenReward requests an ad only when not counting.
 * OnOpenReward, when called, grants the reward, saves a new unlock time `hour` hours ahead and
 * resumes counting.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class AdReward : MonoBehaviour
{
    int totalSecond;
    System.DateTime next, current;

    [SerializeField]
    Text timerText;

    Animator ani;
    bool isCounting;

    [SerializeField] private Sprite available, unavailable;
    [SerializeField] private Image box;
    [SerializeField] private Rewarded rewarded;
    [SerializeField] private float hour = 1;
    public GameObject boxGif;

    private float timer;
    void Start()
    {
    }

    private void OnEnable()
    {
        // A missing key defaults to the current time, so a first run shows the chest available.
        // The value goes through DateTime.ToString and Parse in the current culture.
        next = DateTime.Parse(PlayerPrefs.GetString("NextRewardTime", System.DateTime.Now.AddHours(0).ToString()));
        current = DateTime.Now;
        ani = GetComponent<Animator>();
        if (next > current)
        {
            isCounting = true;
            box.sprite = unavailable;
        }
        else
        {
            box.sprite = available;
            ani.SetTrigger("Ready");
            timerText.text = string.Empty;
        }
        if (AdsManager.Instance.IsAdsAvailable())
        {
            boxGif.SetActive(true);
        }
        else
        {
            boxGif.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isCounting)
        {
            // timer counts down by frame time; when it reaches zero it resets to 0.5 and calls
            // Count. It starts at 0, so Count runs on the first counting frame.
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                timer = 0.5f;
                Count();
            }
        }
    }

    void Count()
    {
        current = System.DateTime.Now;
        var result = next.Subtract(current);
        // Under one second left, the chest unlocks; the text below is still rebuilt once more,
        // unless the time has already passed, which leaves it empty.
        if (result.TotalSeconds < 1)
        {
            isCounting = false;
            box.sprite = this.available;
            ani.SetTrigger("Ready");
        }
        timerText.text = string.Empty;
        if (result.TotalSeconds < 0) return;
        // Example: 1 h 5 min 3 s left gives "01:05:03". Hours leaves out whole days, so a wait of
        // more than 24 hours shows only the remainder.
        if (result.Hours <= 9)
        {
            timerText.text += "0";
        }
        timerText.text += result.Hours + ":";
        if (result.Minutes <= 9)
        {
            timerText.text += "0";
        }
        timerText.text += result.Minutes + ":";
        if (result.Seconds <= 9)
        {
            timerText.text += "0";
        }
        timerText.text += result.Seconds;
    }

    public void OpenReward()
    {
        if (isCounting)
        {
            SoundManager.Instance.PlaySFX(SFX.notUnlocked);
            return;
        }
        PlayerPrefs.SetInt("TypeVideoAds", 4);
        AdsManager.Instance.ShowUnityAds();
    }

    public void OnOpenReward()
    {
        StartCoroutine(OpenRewardCo());
    }

    IEnumerator OpenRewardCo()
    {
        int i = 0;
        // Waits 15 frames before granting the reward.
        while(i < 15)
        {
            i++;
            yield return null;
        }
        
        box.sprite = unavailable;
        PlayerPrefs.SetInt("ShopHome", 1);
        rewarded.Active("Congratulation!", 60);
        PlayerPrefs.SetString("NextRewardTime", System.DateTime.Now.AddHours(hour).ToString());
        // Reads back the value just stored, so next matches the string-parsed time that a later
        // OnEnable will see.
        next = DateTime.Parse(PlayerPrefs.GetString("NextRewardTime", System.DateTime.Now.AddHours(hour).ToString()));
        ani.Play("ad_reward_idle");
        isCounting = true;
    }
}
