/*
 * Drives a seven-day login reward cycle stored in PlayerPrefs. Awake seeds defaults, re-arms the
 * "dailyReward" flag when the stored claim date is earlier than today, and enables the button for
 * the current cycle day. A claim through ButtonRewardClick grants coins via DataScript, advances
 * the cycle, clears the flag and stores today's date, so the flag stays cleared until a later
 * Awake on a later date. DailyRewardButton reads the flag through CanGetReward.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class DailyRewardController : MonoBehaviour
{
    public static DailyRewardController instance;
    private int maxDayReward = 7;
    public int currentDayReward;
    public Text receiveCoinText;
    public GameObject receivePanel;
    public GameObject scrollRewardPanel;
    public Button[] dayButtons;

    void Awake()
    {
        DailyRewardController.instance = this;
        if (!PlayerPrefs.HasKey("dailyReward"))
        {
            PlayerPrefs.SetInt("dailyReward", 1);
        }

        if (!PlayerPrefs.HasKey("day"))
        {
            PlayerPrefs.SetInt("day", 1);
        }

        if (!PlayerPrefs.HasKey("month"))
        {
            PlayerPrefs.SetInt("month", 1);
        }

        if (!PlayerPrefs.HasKey("year"))
        {
            // The placeholder year keeps the stored date earlier than the current one, so the
            // first launch arms a reward.
            PlayerPrefs.SetInt("year", 1990);
        }

        if (!PlayerPrefs.HasKey("currentDayReward"))
        {
            PlayerPrefs.SetInt("currentDayReward", 1);
        }
        currentDayReward = PlayerPrefs.GetInt("currentDayReward");
        if (CheckDailyReward())
        {
            SetDailyReward();
        }
        SetUpDayButtons();
    }

    public void UpdateTime()
    {
        SetTime(DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year);
    }

    public bool CanGetReward()
    {
        int check = PlayerPrefs.GetInt("dailyReward");
        if (check == 0)
        {
            return false;
        }
        return true;
    }

    public void GetDailyReward()
    {
        DataScript.Instance.AddRewardCoin(GetDailyRewardCoin(currentDayReward));
        // Wraps 7 back to 1 and otherwise adds one, so 3 becomes 4.
        currentDayReward = (currentDayReward % maxDayReward) + 1;
        PlayerPrefs.SetInt("currentDayReward", currentDayReward);
        PlayerPrefs.SetInt("dailyReward", 0);
        PlayerPrefs.Save();
        // Stamping today's date makes CheckDailyReward return false until the calendar moves past
        // it.
        UpdateTime();
    }

    /// <summary>
    /// Compares the stored date field by field, year first, and returns true only when it is
    /// strictly earlier than now; the same day or a later stored date gives false.
    /// </summary>
    public bool CheckDailyReward()
    {
        int year = DateTime.Now.Year;
        int month = DateTime.Now.Month;
        int day = DateTime.Now.Day;
        if (GetYear() < year)
        {
            return true;
        }
        else
        {
            if (GetYear() == year)
            {
                if (GetMonth() < month)
                {
                    return true;
                }
                else
                {
                    if (GetMonth() == month)
                    {
                        if (GetDay() < day)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    public void SetDailyReward()
    {
        PlayerPrefs.SetInt("dailyReward", 1);
        PlayerPrefs.Save();
    }

    public int GetDailyRewardCoin(int day)
    {
        switch (day)
        {
            case 1:
                return 100;
            case 2:
                return 200;
            case 3:
                return 300;
            case 4:
                return 500;
            case 5:
                return 600;
            case 6:
                return 800;
            case 7:
                return 1000;
            // Any cycle day outside 1 to 7 yields no coins.
            default:
                return 0;
        }
    }

    public int GetDay()
    {
        return PlayerPrefs.GetInt("day");
    }

    public void SetDay(int day)
    {
        PlayerPrefs.SetInt("day", day);
        PlayerPrefs.Save();
    }

    public void SetTime(int day, int month, int year)
    {
        SetDay(day);
        SetMonth(month);
        SetYear(year);

    }

    public int GetMonth()
    {
        return PlayerPrefs.GetInt("month");
    }

    public void SetMonth(int month)
    {
        PlayerPrefs.SetInt("month", month);
        PlayerPrefs.Save();
    }

    public int GetYear()
    {
        return PlayerPrefs.GetInt("year");
    }

    public void SetYear(int year)
    {
        PlayerPrefs.SetInt("year", year);
        PlayerPrefs.Save();
    }

    public void ButtonRewardClick(int numDay)
    {
        SoundManager.Instance.MakeUnlockSound();
        // Read before GetDailyReward advances currentDayReward, so the message shows the amount
        // actually granted; numDay is not used.
        int getRewardCoin = GetDailyRewardCoin(currentDayReward);
        receiveCoinText.text = "You've got " + getRewardCoin + " coins";
        GetDailyReward();
        receivePanel.SetActive(true);
        scrollRewardPanel.SetActive(false);
    }

    private void SetUpDayButtons()
    {
        // currentDayReward runs from 1 to 7, so day 1 maps to dayButtons[0] and the array needs at
        // least seven entries; only this one button is enabled here.
        dayButtons[(currentDayReward - 1)].interactable = true;
        dayButtons[(currentDayReward - 1)].GetComponent<Animator>().enabled = true;
    }

}
