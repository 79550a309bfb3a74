/*
 * Declares the shared enums and serializable structs that the game, ad and plugin code pass to
 * each other. The enums name game states, ad placements, button requests, reward types, share
 * targets and ad network settings. The structs group configuration fields and are marked
 * System.Serializable so Unity can serialize them. eBUTTON_CALL_STATE and RewardType_CaltaVo are
 * the values ExternalInterfaceHandler and MyAdsManager use to route requests and their results.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Enumeration method for to get the Play State.
/// </summary>
public enum e_GAME_STATE
{
    none,
    Menu,
    Settings,
    Store,
    Shop,
    LevelSelection,
    WeaponSelection,
    Loading,
    InGame,
    Pause,
    LevelComplete,
    LevelFail,
    Camera_Initial,
    Camera_End,
    ReteriveLevel,
    NumberGame,
    LockGame,
    Credits,
    SkipLevel,
    DailyBonus,
    FirstTime,
    Instructions,
    Help,
    FreeCash,
    Rate,
    Intro
}

public enum RequestPage
{
    Menu_Page,
    Game_Page
}

/// <summary>
/// OnAdsRelatedCalls handles Menu, GamePlay, LevelComplete and LevelFailed. None and StartAdLoading
/// fall to its default case and do nothing.
/// </summary>
public enum eADS_STATE
{
    None,
    Menu,
    GamePlay,
    LevelComplete,
    LevelFailed,
    StartAdLoading
}

public enum OSNotificationPermission
{
    NotDetermined,
    Denied,
    Authorized
}


public enum eACHIEVEMENTS_STATE
{
    UnlockAllBows,
    UnlockAllArrows,
    UnlockWorld2,
    UnlockWorld3,
    Get_200Stars,
    World1_AllLevels_3Stars,
    World2_AllLevels_3Stars,
    World3_AllLevels_3Stars,
    Complete3Levels,
    Complete10Levels
}

public enum eEffectSoundSource
{
    noSound,
    Button,
    LevelFail,
    LevelComplete,
    Punch,
    Death,
    OpenLockStart,
    OpenLockEnd,
    ChangeTurn,
    DailyBonus
}

/// <summary>
/// None must stay the first member, with value 0, because OnReturn treats it as "no state given"
/// and substitutes the last recorded button. Members are numbered by position, so inserting one
/// shifts the value of every later member.
/// </summary>
public enum eBUTTON_CALL_STATE
{
    None,
    ShowLeaderboard,
    ShowAchievement,
    SubmitScore,
    SubmitAchievement,
    PromoCode,
    ShowGPlus,
    HideGPlus,
    RewardVideoAds,
    CoinVideoAds,
    ResumeVideoAds,
    CharacterUnlockVideoAds,
    RemoveAds,
    UnlockAllLevelsAndBows,
    UnlockAllLevels,
    UnlockAllArrows,
    UnlockAllBows,
    ResumeInApp,
    Discount,
    CoinPack1,
    CoinPack2,
    CoinPack3,
    CoinPack4,
    CoinPack5,
    CoinPack6,
    CoinPack7,
    CoinPack8,
    CoinPack9,
    CoinPack10,
    DownloadGame_FreeCash,
    SignIn,
    MoreGames,
    FBShare,
    FBLike,
    UnlockAssaultUpgrades,
    UnlockSniperUpgrades,
    FreeCash_FB,
    FreeCash_twitter,
    FreeCash_Youtube,
    Rate,
    FreeCash_Insta
}

public enum eBGSoundSource
{
    Menu,
    GamePlay,
    NOSound
}

public enum ADS
{
    CALTAVO,
    UNITY,
    ADMOB,
    VUNGLE,
    IRONSOURCE,
    FACEBOOK,
    APPLOVIN,
    NONE,
    LOADING,
    NEWREQUEST
}

public enum ADTYPE
{
    BANNER,
    INTERSTITIAL
}

public enum ADSHOWINGTYPE
{
    NORMAL,
    ROTATIONAL
}
[System.Serializable]
public struct AdsDelay
{
    public float AdToAdDelay;
    public float LevelCompletedDelay;
    public float LevelFailedDelay;
}

[System.Serializable]
public struct MiniMoreGames
{
    public string folderLocation;
    public List<string> miniGamesPkg;
}




[System.Serializable]
public struct MenuAd
{
    public List<string> excludeMenuAds;
    public Caltavo CaltaVoAd;
}
[System.Serializable]
public struct ExitPage
{
    public string Landscape_Link;
    public string Portrait_Link;
}

[System.Serializable]
public struct Promo
{
    public bool isEnabled;
    public int PromoCoins;
    public string PromoCode;
}


[System.Serializable]
public struct Caltavo
{
    public string Landscape_Link;
    public string Portrait_Link;
    public string PackageName;
}

[System.Serializable]
public struct RatePopUp
{
    public bool isEnabled;
    public List<int> levelNumbers;
    public string message;
    public int Coins;
}

[System.Serializable]
public struct Discount
{
    public bool isAvailable;
    public string DisCountText;
}


public enum PromoPlacement
{
    Mission_Page,
    Store_Page,
    Cash_Page,
    Upgrade_Page
}


[System.Serializable]
public struct Version
{
    public string armv7;
    public string x86;
}

[System.Serializable]
public struct SharePopUp
{
    public List<int> levelNumbers;
    public string message;
    public int Coins;
}

/// <summary>
/// Every value except None has a ShowRewardedVideoAd case in MyAdsManager.Call_RewardVideo; None
/// falls to its default case.
/// </summary>
public enum RewardType_CaltaVo
{
    None,
    Coins,
    Unlock,
    WatchToResume,
    DoubleReward
}

public enum NativeShare
{
    FACEBOOK,
    TWITTER,
    WHATSAPP,
    INSTAGRAM,
    COMMON,
}

public enum NativeDialogType
{
    EXITPAGE,
    PROMOPAGE,
    SHAREPOPUP,
    RATEPOPUP,
    UPDATEPOPUP,
    NONE
}

[System.Serializable]
public struct Share
{
    public string FacebookShare;
    public string WhatsAppShare;
    public string TwitterShare;
}

public enum RenderBillBoardType
{
    Normal,Horizontal,Vertical
}

/// <summary>
/// Explicit values start at 1, so a default-initialised field of this type holds 0, which names no
/// member.
/// </summary>
public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2
}

/// <summary>
/// Also starts at 1, so its default value 0 likewise matches no named size.
/// </summary>
public enum IronSourceBannerSize
{
    BANNER = 1,
    LARGE_BANNER = 2,
    RECTANGLE_BANNER = 3,
    [System.Obsolete]
    TABLET_BANNER = 4,
    SMART_BANNER = 5
}
