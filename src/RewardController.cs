/*
 * Grants a daily bonus once per calendar day, starting from the second launch. The bonus day
 * number cycles from 1 through 7, and both the day and the last reward date are stored in
 * PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RewardController : MonoBehaviour
{
    [SerializeField]
    private DailyReward dailyReward;
    private void Start()
    {
        if (PlayerPrefs.GetInt("FirstGif", 0) == 0)
        {
            PlayerPrefs.SetInt("FirstGif", 1);
            return;
        }
        now = DateTime.Today;
        // When no date is stored the default is yesterday, so a missing key counts as a new day.
        // Any differing date, earlier or later, triggers a reward.
        last = DateTime.Parse(PlayerPrefs.GetString("LastReward", DateTime.Today.AddDays(-1).ToString()));
        day = PlayerPrefs.GetInt("DayOfDailyReward", 0);
        if (CheckForNewDay())
        {
            PlayerPrefs.SetString("LastReward", DateTime.Today.ToString());
            day++;
            if (day > 7)
            {
                day = 1;
            }
            PlayerPrefs.SetInt("DayOfDailyReward", day);
            dailyReward.Active("Daily Bonus", day);
        }
    }
    DateTime now;
    DateTime last;
    private int day;

    void Update()
    {

    }
    public bool CheckForNewDay()
    {
        return !now.Equals(last);
    }


}
