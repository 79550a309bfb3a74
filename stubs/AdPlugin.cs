// Stand-in for the game's ad, billing and share plugin (the services are not rebuilt): it prints
// what it is asked. Purchases answer unpaid; rewarded videos count as watched at once.
using UnityEngine;

public class PluginManager
{
    public static readonly PluginManager Instance = new PluginManager();

    public enum InAppPriceType { Normal }

    /// <summary>Off: every purchase is refused. Only a test's own call sets it.</summary>
    public static bool PaysForTest;

    public void PurchaseProduct(int index, InAppPriceType type)
    {
        if (!PaysForTest)
        {
            Debug.Log("PluginManager: purchase of product " + index + " (" + type + ") refused: not paid, nothing granted");
            return;
        }
        Debug.Log("PluginManager: product " + index + " paid");
        MyAdsManager.myScript.InAppSucces(index);
    }

    public void ShowRewardedVideoAd(RewardType_CaltaVo type)
    {
        Debug.Log("PluginManager: rewarded video " + type + " watched");
        if (type == RewardType_CaltaVo.Coins) MyAdsManager.myScript.VideoSucces_WatchandEarn();
        else if (type == RewardType_CaltaVo.Unlock) MyAdsManager.myScript.VideoSucces_UpgradeUnlock();
        else if (type == RewardType_CaltaVo.WatchToResume) MyAdsManager.myScript.VideoSucces_ResumeGame();
        else if (type == RewardType_CaltaVo.DoubleReward) MyAdsManager.myScript.VideoSucces_DoubleReward();
    }

    public void RequestRewardedVideoAd() { Debug.Log("PluginManager: rewarded video requested"); }
    public void ShowLevelCompletedInterstitialAd() { Debug.Log("PluginManager: level completed interstitial shown"); }
    public void ShowLevelFailedInterstitialAd() { Debug.Log("PluginManager: level failed interstitial shown"); }
    public void MoreGames() { Debug.Log("PluginManager: more games shown"); }
    public void NativeShare(NativeShare share) { Debug.Log("PluginManager: native share on " + share); }
    public void ShowSharePopUp() { Debug.Log("PluginManager: share popup shown"); }
    public void ShowToast(string text) { Debug.Log("PluginManager: toast \"" + text + "\""); }
}

public class MenuAdHandler_CaltaVo
{
    public static readonly MenuAdHandler_CaltaVo Instance = new MenuAdHandler_CaltaVo();
    public void RequestInterstitial() { Debug.Log("MenuAdHandler_CaltaVo: interstitial requested"); }
}

public class CaltaVoLibHandler
{
    public static readonly CaltaVoLibHandler Instance = new CaltaVoLibHandler();
    public void FBShare(string title, string url) { Debug.Log("CaltaVoLibHandler: share \"" + title + "\" " + url); }
}
