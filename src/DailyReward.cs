/*
 * Shows the daily reward panel for day d, counted from 1. Active marks earlier days' boxes with
 * their coin amounts and animates the current day's box. It also adds that day's coins to the
 * stored "Coin" total at once; a missing total starts at 200. Timed Invoke calls then play the
 * open effect at the box after 1.4 s, reveal its coin label 1 s later, and show both cancel
 * buttons at 3.2 s.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour
{
    [SerializeField] private List<ParticleSystem> fireworks;
    private int totalRewardedHint;
    public int[] dayCoins;
    public GameObject[] daysBox;
    public ParticleSystem openGifEffect;
    int day;
    public GameObject buttonCancel1;
    public GameObject buttonCancel2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Active(string title, int d)
    {
        gameObject.SetActive(true);
        day = d;
        ClearDaily();
        // d must lie between 1 and daysBox.Length, and dayCoins needs at least d entries, or
        // indexing throws.
        daysBox[day - 1].GetComponent<Animator>().SetTrigger("Active");
        Invoke("ShowCancelButton", 3.2f);
        Invoke("ActiveParticeOpenGif", 1.4f);
        int coin = PlayerPrefs.GetInt("Coin", 200);
        coin += dayCoins[day - 1];
        PlayerPrefs.SetInt("Coin", coin);
    }

    void ShowCancelButton()
    {
        buttonCancel1.SetActive(true);
        buttonCancel2.SetActive(true);
    }

    void ClearDaily()
    {
        for (int i = 0; i < daysBox.Length; i++)
        {
            // Each box's third child holds, as its first child, the coin Text. The first loop
            // hides the third child on every box; the second shows it on the days before d. For
            // example, d = 3 shows it on boxes 0 and 1.
            daysBox[i].transform.GetChild(2).gameObject.SetActive(false);
        }
        for (int i = 0; i < day - 1; i++)
        {
            daysBox[i].transform.GetChild(2).gameObject.SetActive(true);
            daysBox[i].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = dayCoins[i] + "";
        }
    }

    void ActiveParticeOpenGif()
    {
        openGifEffect.gameObject.transform.position = daysBox[day - 1].transform.position;
        openGifEffect.Play();
        Invoke("ShowUnlockGif", 1.0f);
    }

    void ShowUnlockGif()
    {
        daysBox[day - 1].transform.GetChild(2).gameObject.SetActive(true);
        daysBox[day - 1].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = dayCoins[day - 1] + "";
    }

    public void FireWork()
    {
        for (int i = 0; i < fireworks.Count; i++)
        {
            // Null entries in the list are skipped, so empty slots are allowed.
            if (fireworks[i] != null)
            {
                fireworks[i].Play();
            }
        }
        SoundManager.Instance.PlaySFX(SFX.getNewHint);
    }

    public void Deactive()
    {
        gameObject.active = false;
    }
    private void LoginLeaderboard()
    {
        LeaderboardController.Instance.Init();
    }
}
