/*
 * Serves as the scene-level facade that ExternalInterfaceHandler calls for sign-in, leaderboards,
 * achievements, ads, rewards, purchases, sharing and toasts. Its methods forward to
 * GooglePlayGamesHandler, PluginManager or MenuAdHandler_CaltaVo. Several reward and purchase
 * handlers report back through ExternalInterfaceHandler.Instance so that the waiting game callback
 * fires. Other code reaches the instance through the static myScript, which Awake sets, so nothing
 * here is reachable that way until a MyAdsManager has awakened. Many members have empty bodies and
 * do nothing when called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyAdsManager : MonoBehaviour
{
    /// <summary>
    /// Overwritten by each Awake, so when several instances exist, the last one to awaken is the
    /// one used.
    /// </summary>
    public static MyAdsManager myScript;
    public PopUpTypes PopUpType;
    public static string IsDiscPurchased;
    public enum PopUpTypes
    {
        Native,
        Design,
    }
    
    public enum AppsFlyerStates
    {
        None,
        InAppSucces,
        InAppFail,
        LC,
        LF,
        AchUnlocked,
    }
    public static bool Is_OnlyOnce = false;
    [HideInInspector]
    public string TextMsg_Discount;
    private void Awake()
    {
        myScript = this;
    }

    void Start()
    {
    }

    /// <summary>
    /// Skips the request when already signed in, so repeated calls do not start sign-in again.
    /// </summary>
    void Call_GPAuthenticate()
    {
        if (!GooglePlayGamesHandler.Instance.isSignIn)
        {
            GooglePlayGamesHandler.Instance.SignIn(GooglePlayGamesHandler.SignInType.NONE);            
        }
    }
    public void Call_Authenticate()
    {
        Call_GPAuthenticate();
    }

    public void ShowGPlusBtn()
    {

    }

    public void HideGPlusBtn()
    {

    }

    /// <summary>
    /// Goes through SignIn with the ACHEIVMENTS type rather than a direct show call. What happens
    /// after sign-in is decided by GooglePlayGamesHandler.
    /// </summary>
    public void Call_AchShow()
    {
        GooglePlayGamesHandler.Instance.SignIn(GooglePlayGamesHandler.SignInType.ACHEIVMENTS);
        
    }

    public void Call_LbShow()
    {
        GooglePlayGamesHandler.Instance.SignIn(GooglePlayGamesHandler.SignInType.LEADERBOARD);
    }
    
    /// <summary>
    /// Reports progress 100.0f for the given id. ExternalInterfaceHandler supplies this id from its
    /// GPGSIds table.
    /// </summary>
    public void AchievementSubmit(string id)
    {        
        
        GooglePlayGamesHandler.Instance.ReportProgress(id, 100.0f);
    }

    public void Push_LB(string id, int score)
    {
        GooglePlayGamesHandler.Instance.ReportScore(id, score);
        print("Score Push Here");
    }

    /// <summary>
    /// Int scores from ExternalInterfaceHandler bind here through the implicit int-to-long
    /// conversion, so the id sent is string.Empty.
    /// </summary>
    public void Push_LB(long score)
    {
        GooglePlayGamesHandler.Instance.ReportScore(string.Empty, score);
        print("Score Push Here");
    }

   public void AuthenticationResponse(bool isLogIn)
    {
        if (isLogIn)
        {
            ExternalInterfaceHandler.Instance.OnSignedInResponse();
        }
        else
        {
            ExternalInterfaceHandler.Instance.OnSignedOutResponse();
        }
    }

    /// <summary>
    /// On Android only, starts Play Games sign-in the first time this runs. The PlayerPrefs key
    /// FirstTime persists, so later launches skip it. CurrentLevel is not read.
    /// </summary>
    public void MenuAd(int CurrentLevel)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!PlayerPrefs.HasKey("FirstTime"))
            {
               Call_GPAuthenticate();
                PlayerPrefs.SetString("FirstTime", "Done");
            }
        }
    }
    
    /// <summary>
    /// Requests an interstitial and a rewarded video on every platform; the non-Android branch
    /// differs only in its log line.
    /// </summary>
    public void IngameAd(int CurrentLevel)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            MenuAdHandler_CaltaVo.Instance.RequestInterstitial();
            PluginManager.Instance.RequestRewardedVideoAd();
        }
        else
        {
            
            Debug.Log("RequestInterstitial_____________________");
            MenuAdHandler_CaltaVo.Instance.RequestInterstitial();
            PluginManager.Instance.RequestRewardedVideoAd();
        }
    }

    public void LevelCompAd(int CurrentLevel)
    {
        Debug.Log("LvlCmptd_Ads");
        PluginManager.Instance.ShowLevelCompletedInterstitialAd();
    }

    public void LevelFailAd(int CurrentLevel)
    {
        PluginManager.Instance.ShowLevelFailedInterstitialAd();
    }

    /// <summary>
    /// RewardType_CaltaVo.None and unknown values fall through to default and show no video.
    /// </summary>
    public void Call_RewardVideo(RewardType_CaltaVo _videotype)
    {
            switch (_videotype)
            {
                case RewardType_CaltaVo.Coins:
                    PluginManager.Instance.ShowRewardedVideoAd(RewardType_CaltaVo.Coins);
                    break;
                case RewardType_CaltaVo.Unlock:
                    PluginManager.Instance.ShowRewardedVideoAd(RewardType_CaltaVo.Unlock);
                    break;
                case RewardType_CaltaVo.WatchToResume:
                    PluginManager.Instance.ShowRewardedVideoAd(RewardType_CaltaVo.WatchToResume);
                    break;
                case RewardType_CaltaVo.DoubleReward:
                    PluginManager.Instance.ShowRewardedVideoAd(RewardType_CaltaVo.DoubleReward);
                    break;
                default:
                    break;
            }
        
    }

    /// <summary>
    /// Grants 500 coins directly and does not notify ExternalInterfaceHandler, so any pending
    /// callback stays stored.
    /// </summary>
    public void VideoSucces_WatchandEarn()
    {
        Add_Coins(500);
        ShowToastMsg("Congratulations you got 500 Coins..");
    }

    /// <summary>
    /// Adds 1000 coins before notifying, so the CharacterUnlockVideoAds callback already sees the
    /// new total.
    /// </summary>
    public void VideoSucces_UpgradeUnlock()
    {
        Add_Coins(1000);
        ExternalInterfaceHandler.Instance.OnVideoAdsViewSuccess(RewardType_CaltaVo.Unlock);
    }

    public void VideoSucces_ResumeGame()
    {
        ExternalInterfaceHandler.Instance.OnVideoAdsViewSuccess(RewardType_CaltaVo.WatchToResume);
    }

    public void VideoSucces_DoubleReward()
    {
        ExternalInterfaceHandler.Instance.OnVideoAdsViewSuccess(RewardType_CaltaVo.DoubleReward);
    }

    public void Call_PuchaseCheck(int _value)
    {
        PluginManager.Instance.PurchaseProduct(_value, PluginManager.InAppPriceType.Normal);
    }

        /// <summary>
        /// The id is ignored. OnReturn with no arguments answers with the last button state that
        /// ExternalInterfaceHandler recorded.
        /// </summary>
        public void InAppSucces(int _inAppId)
    {
        ExternalInterfaceHandler.Instance.OnReturn();
    }
    public void Set_InAppPrice(Text _text, int _idcount)
    {
    }

    public void InAppPacks_Succes(int CoinsCount)
    {
    }

    public void UnlockAll_Levels()
    {
    }
    
    public void UnlockAll_Upgrades()
    {
    }

    public void UnlockAll_UpgradesnLevels()
    {
        UnlockAll_Upgrades();
        UnlockAll_Levels();

    }

    public void Check_MoreGamesLink()
    {
            PluginManager.Instance.MoreGames();
    }
    
    public void CheckRate(int CurrentLevel, float Delay)
    {
    }

    public void CheckShare(int CurrentLevel, float Delay)
    {
    }

    void CallRateAfterDelay()
    {
      
    }

    void CallShareAfterDelay()
    {
       
    }

    public void Call_FBLike()
    {
        Application.OpenURL("https://www.facebook.com/samplestudiogames/");
    }

    public void Call_FbShare()
    {
        PluginManager.Instance.NativeShare(NativeShare.FACEBOOK);
        Debug.Log("Share");
    }

    public void ShowPromoPopup(string Description)
    {
    }

    /// <summary>
    /// Changes the shared StaticVariables.iTotalCoins total, then calls UpdateInGameCoinText, whose
    /// body is empty.
    /// </summary>
    public void Add_Coins(int _coins)
    {
        StaticVariables.iTotalCoins += _coins;
        UpdateInGameCoinText();
    }

    public int Get_Coins()
    {
        return StaticVariables.iTotalCoins;
    }

    public void Native_Share()
    {
        PluginManager.Instance.ShowSharePopUp();
    }

    public void Native_Share(int _currentlevel)
    {

        PluginManager.Instance.NativeShare(NativeShare.FACEBOOK);
    }

    public void Native_Rate()
    {
    }

    public void ShowToastMsg(string _string)
    {
        // Passes a zero delay so that both overloads share the same coroutine path.
        StartCoroutine(ShowToastMessage(_string,0.0f));
    }

    public void ShowToastMsg(string _string, float _delay)
    {
        StartCoroutine(ShowToastMessage(_string, _delay));
    }

    /// <summary>
    /// Runs as a coroutine so the toast can wait _delay seconds without blocking the frame.
    /// </summary>
    IEnumerator ShowToastMessage(string _string, float _delay)
    {
        yield return new WaitForSeconds(_delay);
        PluginManager.Instance.ShowToast(_string);
    }

    public  void UpdateInGameCoinText()
    {
    }

    public void CheckInAppBtns()
    {
    }

    /// <summary>
    /// Always returns false, so Menu_Ad_INT never starts the discount popup.
    /// </summary>
    public bool Check_DiscountPopUp()
    {
        return false;
    }
}
