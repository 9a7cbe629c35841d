using System;
using UnityEngine;

/// <summary>
/// Today's ads reward: the day it was last taken is kept in PlayerPrefs, and OnGetReward is raised
/// when it is taken.
/// </summary>
public static class DailyBonusControl
{
    public static event Action OnGetReward;

    static string Today()
    {
        return DateTime.Now.ToString("yyyy-MM-dd");
    }

    public static bool HasGotAdsReward()
    {
        return PlayerPrefs.GetString("AdsRewardDay", "") == Today();
    }

    public static void GetAdsReward()
    {
        PlayerPrefs.SetString("AdsRewardDay", Today());
        if (OnGetReward != null)
        {
            OnGetReward();
        }
    }
}
