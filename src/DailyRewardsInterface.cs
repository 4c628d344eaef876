using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily reward panel: its day is the number of days in a row on which it was opened, in a
/// week's cycle.
/// </summary>
public class DailyRewardsInterface : MonoBehaviour
{
    public static DailyRewardsInterface Instance;
    public Text dayText;

    void Awake()
    {
        Instance = this;
    }

    public void OnOpenPannel()
    {
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        string last = PlayerPrefs.GetString("DailyRewardLastDay", "");
        int day = PlayerPrefs.GetInt("DailyRewardDay", 0);
        if (last != today)
        {
            day = last == DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") ? day % 7 + 1 : 1;
            PlayerPrefs.SetInt("DailyRewardDay", day);
            PlayerPrefs.SetString("DailyRewardLastDay", today);
        }
        dayText.text = "Day " + day;
    }
}
