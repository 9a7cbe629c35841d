// Stands in for the billing, ad, analytics and rating SDKs: billing answers unpaid, the others log
// what they would do.
using UnityEngine;

public class ZallalinSDK
{
    static ZallalinSDK instance;

    static ZallalinSDK()
    {
        Engine.Resetting += () => instance = null;
    }

    public static ZallalinSDK Instance()
    {
        if (instance == null)
            instance = new ZallalinSDK();
        return instance;
    }

    // Purchases made; nothing here makes one, only a test's own call may set it.
    internal int PurchaseCount { get; set; }

    internal bool InterstitialsOff { get; private set; }

    public int TotalPurchaseCount() { return PurchaseCount; }

    public void RestoreTransactions() { Debug.Log("ZallalinSDK: RestoreTransactions: no purchases to restore"); }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        InterstitialsOff = true;
        Debug.Log("ZallalinSDK: interstitial ads turned off");
    }
}

public class AdmobAd
{
    static AdmobAd instance;
    string adUnitId;

    static AdmobAd()
    {
        Engine.Resetting += () => instance = null;
    }

    public static AdmobAd Instance()
    {
        if (instance == null)
            instance = new AdmobAd();
        return instance;
    }

    public void Init(string id)
    {
        adUnitId = id;
        Debug.Log("AdmobAd: init " + id);
    }

    public void LoadInterstitialAd()
    {
        if (ZallalinSDK.Instance().InterstitialsOff)
            Debug.Log("AdmobAd: interstitial ads are off");
        else
            Debug.Log("AdmobAd: would load an interstitial ad for " + adUnitId);
    }
}

public class GoogleAnalyticsV4
{
    static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public static GoogleAnalyticsV4 getInstance() { return instance; }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("GoogleAnalyticsV4: event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}

namespace ZenmerexGames.Common
{
    public class Singleton<T> where T : new()
    {
        static T instance;

        static Singleton()
        {
            Engine.Resetting += () => instance = default(T);
        }

        public static T GetInstance()
        {
            if (instance == null)
                instance = new T();
            return instance;
        }
    }
}

namespace ZenmerexGames.Rateme
{
    public class RatemeHandler
    {
        public void ShowGamePage() { Debug.Log("RatemeHandler: would open the store page of " + Application.productName); }
    }

    public static class RatemeLevelHandler
    {
        // The PlayerPrefs entry that holds the count of levels played.
        internal const string PlayedLevelCountKey = "Rateme_PlayedLevelCount";

        public static int PlayedLevelCount() { return PlayerPrefs.GetInt(PlayedLevelCountKey, 0); }
    }
}
