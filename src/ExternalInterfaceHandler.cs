/*
 * Routes game UI requests to the ad, purchase, social and Play Games services, and carries their
 * results back to a single waiting callback. Game code reaches it through the lazily created
 * Instance and calls OnAdsRelatedCalls, OnExternalCallFromGame or OnPGSRelatedCalls. Most requests
 * go to MyAdsManager.myScript, while several purchases go straight to PluginManager.
 * OnExternalCallFromGame stores the pressed button in mButtonState and the caller's delegate in
 * OnInterfaceCallback. OnReturn or OnVideoAdsViewSuccess later invokes that delegate and clears
 * it. Only one request can be awaited at a time, because a later call with a callback overwrites
 * the stored one.
 */
using UnityEngine;

public class ExternalInterfaceHandler : MonoBehaviour
{
    /// <summary>
    /// Set only by the Instance getter, and it stays null until that getter is first read.
    /// </summary>
    private static ExternalInterfaceHandler mInstance = null;

    public static ExternalInterfaceHandler Instance { 
		get
        {
            // On first access a new GameObject is built and the component is added to it, so no
            // scene has to contain one. DontDestroyOnLoad keeps this object, and with it the
            // pending callback, alive across scene loads.
            if (mInstance == null)
            {
                GameObject _gameObject = new GameObject();
                _gameObject.name = "ExternalInterfaceHandler";

                DontDestroyOnLoad(_gameObject);
                mInstance = _gameObject.AddComponent<ExternalInterfaceHandler>();
            }

            return mInstance;
        }
    }


    /// <summary>
    /// Receives the button state that the result belongs to, such as RewardVideoAds after a
    /// doubled-reward video has finished.
    /// </summary>
    public delegate void ExternalInterfaceCallBack(eBUTTON_CALL_STATE _btnState);
    /// <summary>
    /// Holds at most one pending callback. OnReturn and OnVideoAdsViewSuccess set it back to null
    /// after using it.
    /// </summary>
    public ExternalInterfaceCallBack OnInterfaceCallback;

    /// <summary>
    /// Last button passed to OnExternalCallFromGame. OnReturn reports this state when it is called
    /// with None.
    /// </summary>
    private eBUTTON_CALL_STATE mButtonState;
    private bool isTesting;

    /// <summary>
    /// Passed to each MyAdsManager ad call. OnAdsRelatedCalls sets it to 1 before dispatching, so
    /// it stays 0 only until that method first runs.
    /// </summary>
    private int AdLevelNo;

    private string _status = string.Empty;

    /// <summary>
    /// Maps a game moment to its ad routine. None and StartAdLoading reach the default case and
    /// show nothing.
    /// </summary>
    public void OnAdsRelatedCalls(eADS_STATE mAdsState)
    {
        Debug.Log("Ads State::" + mAdsState);
        AdLevelNo = 1;
        switch (mAdsState)
        {
            case eADS_STATE.GamePlay:
                
                InGame_Ad_INT();
                break;
            case eADS_STATE.LevelComplete:
                
                LC_AD();
                break;
            case eADS_STATE.LevelFailed:
                
                LF_AD();
                break;
            case eADS_STATE.Menu:
              
                Menu_Ad_INT();
                break;
            default:
                break;
        }
    }

    //Communication between Game to Native Code.
    public void OnExternalCallFromGame(eBUTTON_CALL_STATE _touchState, ExternalInterfaceCallBack onCallBack = null)
    {
        Debug.Log("::" + _touchState);

        // Recorded before the switch, so even buttons whose case is empty can still be answered
        // later through OnReturn.
        mButtonState = _touchState;
        // A null argument keeps whatever callback is already stored instead of clearing it.
        if (onCallBack != null)
        {
            OnInterfaceCallback = onCallBack;
        }

        switch (_touchState)
        {
            #region Google PLus Button

            // Each MyAdsManager call is skipped while myScript is null, which is the case until
            // some MyAdsManager has run Awake.
            case eBUTTON_CALL_STATE.HideGPlus:
                 if(MyAdsManager.myScript)
                    MyAdsManager.myScript.HideGPlusBtn();
                break;
            case eBUTTON_CALL_STATE.ShowGPlus:
                if (MyAdsManager.myScript)
                    MyAdsManager.myScript.ShowGPlusBtn();
                break;
            #endregion

            #region Video Ads Ex: Coin Video Ad, Unlock Video Ad, Power Shot Video Ad, Double Coins Video Ad
            case eBUTTON_CALL_STATE.PromoCode:
                if (MyAdsManager.myScript)
                    MyAdsManager.myScript.ShowPromoPopup("Enter Promo Code and get 5000 coins for FREE!!");
                break;
            // The reward type sent here comes back through OnVideoAdsViewSuccess, which turns it
            // into the matching button state for the callback. CoinVideoAds sends Coins, which
            // that method does not forward.
            case eBUTTON_CALL_STATE.ResumeVideoAds:
                if (MyAdsManager.myScript)
                    MyAdsManager.myScript.Call_RewardVideo(RewardType_CaltaVo.WatchToResume);
                break;
            case eBUTTON_CALL_STATE.RewardVideoAds:
                if (MyAdsManager.myScript)
                    MyAdsManager.myScript.Call_RewardVideo(RewardType_CaltaVo.DoubleReward);

                break;
            case eBUTTON_CALL_STATE.CoinVideoAds:
                if (MyAdsManager.myScript)
                    MyAdsManager.myScript.Call_RewardVideo(RewardType_CaltaVo.Coins);
                break;
            case eBUTTON_CALL_STATE.CharacterUnlockVideoAds:
                if (MyAdsManager.myScript)
                    MyAdsManager.myScript.Call_RewardVideo(RewardType_CaltaVo.Unlock);
                break;
            #endregion

            #region In APP Purchase

            // CoinPack1 goes through MyAdsManager.Call_PuchaseCheck with index 3. That method
            // makes the same PluginManager.PurchaseProduct call that packs 2 to 5 make directly,
            // with indexes 4 to 7.
            case eBUTTON_CALL_STATE.CoinPack1:
                  if (MyAdsManager.myScript)
                     MyAdsManager.myScript.Call_PuchaseCheck(3);
                break;
            case eBUTTON_CALL_STATE.CoinPack2:
                PluginManager.Instance.PurchaseProduct(4, PluginManager.InAppPriceType.Normal);
                break;
            case eBUTTON_CALL_STATE.CoinPack3:
                PluginManager.Instance.PurchaseProduct(5, PluginManager.InAppPriceType.Normal);
                break;
            case eBUTTON_CALL_STATE.CoinPack4:
                PluginManager.Instance.PurchaseProduct(6, PluginManager.InAppPriceType.Normal);
                break;
            case eBUTTON_CALL_STATE.CoinPack5:
                PluginManager.Instance.PurchaseProduct(7, PluginManager.InAppPriceType.Normal);
                break;

            // This case and the others with an empty body do nothing, so a callback passed with
            // one of them waits until something calls OnReturn.
            case eBUTTON_CALL_STATE.CoinPack6:
                break;
            case eBUTTON_CALL_STATE.CoinPack7:
                break;
            case eBUTTON_CALL_STATE.CoinPack8:
                break;
            case eBUTTON_CALL_STATE.CoinPack9:
                break;
            case eBUTTON_CALL_STATE.CoinPack10:
                break;

            case eBUTTON_CALL_STATE.RemoveAds:
                break;
            case eBUTTON_CALL_STATE.Discount:
                    PluginManager.Instance.PurchaseProduct(10, PluginManager.InAppPriceType.Normal);
                break;
            // UnlockAllBows and UnlockAllArrows both request product index 1.
            case eBUTTON_CALL_STATE.UnlockAllBows:
                PluginManager.Instance.PurchaseProduct(1, PluginManager.InAppPriceType.Normal);
                break;
            case eBUTTON_CALL_STATE.UnlockAllLevels:
                PluginManager.Instance.PurchaseProduct(0, PluginManager.InAppPriceType.Normal);
                break;
            case eBUTTON_CALL_STATE.UnlockAllArrows:
                PluginManager.Instance.PurchaseProduct(1, PluginManager.InAppPriceType.Normal);
                break;

            case eBUTTON_CALL_STATE.UnlockAllLevelsAndBows:
                PluginManager.Instance.PurchaseProduct(2, PluginManager.InAppPriceType.Normal);
                break;
            case eBUTTON_CALL_STATE.UnlockAssaultUpgrades:
                break;
            case eBUTTON_CALL_STATE.UnlockSniperUpgrades:
                break;
            case eBUTTON_CALL_STATE.ResumeInApp:
                break;
            case eBUTTON_CALL_STATE.DownloadGame_FreeCash:
                break;
            case eBUTTON_CALL_STATE.MoreGames:
                if (MyAdsManager.myScript)
                    MyAdsManager.myScript.Check_MoreGamesLink();
                break;
                case eBUTTON_CALL_STATE.FBShare:
                if (MyAdsManager.myScript)
                    MyAdsManager.myScript.Call_FbShare();
                break;
            case eBUTTON_CALL_STATE.FBLike:
                if (MyAdsManager.myScript)
                    MyAdsManager.myScript.Call_FBLike();
                break;
            case eBUTTON_CALL_STATE.FreeCash_FB:
                break;
            case eBUTTON_CALL_STATE.FreeCash_Insta:
                break;
            case eBUTTON_CALL_STATE.FreeCash_twitter:
                break;
            case eBUTTON_CALL_STATE.FreeCash_Youtube:
                break;
            #endregion
            case eBUTTON_CALL_STATE.Rate:
                break;
           
        }
    }

    /// <summary>
    /// There is no null check here, so MyAdsManager.myScript must be set before this is called.
    /// </summary>
    public void ShowToastMsg(string description)
    {
        MyAdsManager.myScript.ShowToastMsg(description);
    }
    
    /// <summary>
    /// ScoreVal is read only by SubmitScore, as the score, and by SubmitAchievement, as an index
    /// into an eight-entry array. For example, 2 selects achievement_be_fit, and any value outside
    /// 0 to 7 throws IndexOutOfRangeException.
    /// </summary>
    public void OnPGSRelatedCalls(eBUTTON_CALL_STATE _touchState, int ScoreVal = 0)
    {
        switch (_touchState)
        {
            case eBUTTON_CALL_STATE.SignIn:
                 if (MyAdsManager.myScript)
                 {
                    MyAdsManager.myScript.Call_Authenticate();
                }
                break;
            case eBUTTON_CALL_STATE.ShowAchievement:
                if (MyAdsManager.myScript)
                   MyAdsManager.myScript.Call_AchShow();
                break;
            case eBUTTON_CALL_STATE.ShowLeaderboard:
                if (MyAdsManager.myScript)
                    MyAdsManager.myScript.Call_LbShow();
                break;
            // The int binds to MyAdsManager.Push_LB(long), which reports the score with an empty
            // leaderboard id.
            case eBUTTON_CALL_STATE.SubmitScore:
                if (MyAdsManager.myScript)
                    MyAdsManager.myScript.Push_LB(ScoreVal);
                break;
            case eBUTTON_CALL_STATE.SubmitAchievement:
                // ScoreVal carries AchievementsHandler's achievement number.
                if (MyAdsManager.myScript)
                    MyAdsManager.myScript.AchievementSubmit(new string[] { GPGSIds.achievement_escape_starts, GPGSIds.achievement_gangsta,
                        GPGSIds.achievement_be_fit, GPGSIds.achievement_aspirin, GPGSIds.achievement_holy_protector,
                        GPGSIds.achievement_punch_harder, GPGSIds.achievement_aspirin_adict, GPGSIds.achievement_holy_dome }[ScoreVal]);
                break;

        }
    }

    /// <summary>
    /// With the default None it answers with the state saved in mButtonState. For example, after
    /// CoinPack1, MyAdsManager.InAppSucces calls OnReturn() and the callback receives CoinPack1.
    /// The callback is cleared afterwards whether or not one was stored.
    /// </summary>
    public void OnReturn(eBUTTON_CALL_STATE mState = eBUTTON_CALL_STATE.None, string _status = "")
    {
        if (mState == eBUTTON_CALL_STATE.None)
        {
            mState = mButtonState;
        }
       
        if (OnInterfaceCallback != null)
        {
            OnInterfaceCallback(mState);
        }
        OnInterfaceCallback = null;
    }
    
    //Signin response when already signedin
    public void OnSignedInResponse()
    {
        // Without a MenuPageHandler instance the sign-in result is dropped.
        if (MenuPageHandler.Instance)
        {
            MenuPageHandler.Instance.OnSignedIn();
        }
    }

    //Signin response when already signedout
    public void OnSignedOutResponse()
    {
        if (MenuPageHandler.Instance)
        {
            MenuPageHandler.Instance.OnSignedOut();
        }
    }

    /// <summary>
    /// Turns the reward type back into the button that requested it: DoubleReward becomes
    /// RewardVideoAds, WatchToResume becomes ResumeVideoAds, and Unlock becomes
    /// CharacterUnlockVideoAds. Coins and None invoke nothing, but the callback is still cleared.
    /// </summary>
    public void OnVideoAdsViewSuccess(RewardType_CaltaVo mRewardType)
    {
        Debug.Log("TYPE ::" + mRewardType);

        if (mRewardType == RewardType_CaltaVo.DoubleReward)
        {
            if (OnInterfaceCallback != null)
            {
                OnInterfaceCallback(eBUTTON_CALL_STATE.RewardVideoAds);
            }
        }else if(mRewardType == RewardType_CaltaVo.WatchToResume)
        {
            if (OnInterfaceCallback != null)
            {
                OnInterfaceCallback(eBUTTON_CALL_STATE.ResumeVideoAds);
            }
        }else if(mRewardType == RewardType_CaltaVo.Unlock)
        {
            if (OnInterfaceCallback != null)
            {
                OnInterfaceCallback(eBUTTON_CALL_STATE.CharacterUnlockVideoAds);
            }
        }

        OnInterfaceCallback = null;
    }

    /// <summary>
    /// Public, so it can be called directly; in that case AdLevelNo keeps its last value, which is
    /// 0 before OnAdsRelatedCalls has run.
    /// </summary>
    public void InGame_Ad_INT()
    {
        if (MyAdsManager.myScript)
        {
            MyAdsManager.myScript.IngameAd(AdLevelNo);
        }
    }

    public void Menu_Ad_INT()
    {
        if (MyAdsManager.myScript)
        {
            MyAdsManager.myScript.MenuAd(AdLevelNo);
        }
        // The discount popup starts only when MyAdsManager reports one is due and the menu
        // handler's isShowDiscount is set. The coroutine runs on this persistent object rather
        // than on the menu handler.
        if (MyAdsManager.myScript && MyAdsManager.myScript.Check_DiscountPopUp())
        {
            if (MenuPageHandler.Instance)
            {
                if (MenuPageHandler.Instance.isShowDiscount)
                    StartCoroutine(MenuPageHandler.Instance.ShowDiscountPopUp(MyAdsManager.myScript.TextMsg_Discount, 0.5f));
            }
        }
    }

    private void LC_AD()
    {
        if (MyAdsManager.myScript)
        {
            MyAdsManager.myScript.LevelCompAd(AdLevelNo);
        }
    }

    private void LF_AD()
    {
        if (MyAdsManager.myScript)
        {
                MyAdsManager.myScript.LevelFailAd(AdLevelNo);
        }
    }
}


/// <summary>
/// String ids passed to Play Games reporting. The SubmitAchievement array in OnPGSRelatedCalls uses
/// eight of them in a fixed order, so reordering that array changes which achievement each index
/// reports.
/// </summary>
public static class GPGSIds
{
    public const string achievement_baton = "ACHIEVEMENT_BATON_ID";
    public const string achievement_punch_harder = "ACHIEVEMENT_PUNCH_HARDER_ID";
    public const string achievement_gangsta = "ACHIEVEMENT_GANGSTA_ID";
    public const string achievement_be_fit = "ACHIEVEMENT_BE_FIT_ID";
    public const string achievement_use_police_stick_5_times = "ACHIEVEMENT_USE_POLICE_STICK_5_TIMES_ID";
    public const string achievement_escape_starts = "ACHIEVEMENT_ESCAPE_STARTS_ID";
    public const string achievement_aspirin = "ACHIEVEMENT_ASPIRIN_ID";
    public const string achievement_holy_protector = "ACHIEVEMENT_HOLY_PROTECTOR_ID";
    public const string achievement_aspirin_adict = "ACHIEVEMENT_ASPIRIN_ADICT_ID";
    public const string achievement_holy_dome = "ACHIEVEMENT_HOLY_DOME_ID";

    public const string leaderboard_best_score = "LEADERBOARD_BEST_SCORE_ID";
}
