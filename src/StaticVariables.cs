/*
 * Holds game-wide state in two kinds. Plain static fields hold session values and reset to their
 * initial values on each launch. Properties read and write PlayerPrefs on every access, so their
 * values persist across launches and fall back to a default when the key is absent. Other scripts
 * share these fields: LevelData sets iPoliceToKill, and PlayerCollisionHandler reads the shield,
 * door and game-state flags and adds XP.
 */
using UnityEngine;

public static class StaticVariables
{
    private static string str_HealthPackAvailable = "JailGame_HealthPack";
    private static string str_ShieldPackAvailable = "JailGame_ShieldPack";
    private static string str_SelectedWeapon = "JailGame_WeaponSelected";
    private static string str_UnlockedWeapon = "JailGame_WeaponUnlocked";
    private static string str_HealthUpgraded = "JailGame_HealthUpgraded";
    private static string str_PunchUpgraded = "JailGame_PunchUpgraded";
    /// <summary>
    /// A public key prefix ending in an underscore.
    /// </summary>
    public static string str_BulletWeapon = "JailGame_BulletInWeapon_";

    private static string str_UnlockedLevels = "JailGame_LevelsUnlocked";
    private static string str_TotalCoins = "JailGame_CoinsAvaliable";
    public static string str_StarsInLevels = "JailGame_StarsInLevels";
    public static string str_SkipLevels = "JailGame_SkipLevels";

    /// <summary>
    /// The fields from here to mGameState live only in memory.
    /// </summary>
    public static int iLastPlayedLevel = 0;
    public static string sSceneToBeLoaded = "MenuScene";

    public static int iSelectedLevel = 1;
    public static int iTotalLevels = 30;
    /// <summary>
    /// Loaded by LevelData from the current checkpoint's PoliceToKill. A value of 0 makes LevelData
    /// show that checkpoint.
    /// </summary>
    public static int iPoliceToKill = 0;

    public static bool b_isNumberGame = false;
    public static bool b_isLockGame = false;

    public static bool b_isPlayerAttack = false;
    public static bool b_isPlayerAttackAnimation = false;
    /// <summary>
    /// While true, PlayerCollisionHandler ignores police collisions entirely.
    /// </summary>
    public static bool b_isShieldActivated = false;
    /// <summary>
    /// While true, PlayerCollisionHandler ignores Interactable triggers.
    /// </summary>
    public static bool b_isDoorOpenAnimationActivated = false;
    public static bool b_isShowCharacterSelection = false;
    public static bool b_isShowLevelSelection = false;
    public static bool b_isShowTutorial = false;

    //=========================GAME PLAY=========================

    public static int iPlayerHitValue = 10;
    public static int iPlayerHitNormalValue = 5;

    // Coins in available in the scehe
    public static int iCoin_Free = 500;
    public static int iCoin_ShopVideo = 1000;
    public static int iCoin_Shop1 = 2500;
    public static int iCoin_Shop2 = 7750;
    public static int iCoin_Shop3 = 15000;
    public static int iCoin_Shop4 = 32500;
    public static int iCoin_Shop5 = 74350;

    /// <summary>
    /// PlayerCollisionHandler adds 75 for each checkpoint reached.
    /// </summary>
    public static int iXPOnHit = 0;

    /// <summary>
    /// Seven entries, the same as the length of the default unlocked-weapon string.
    /// </summary>
    public static int[] WeaponHitLifeArray = { 50, 100, 250, 320, 350, 400, 235 };

    /// <summary>
    /// Door and checkpoint triggers in PlayerCollisionHandler only act when this equals InGame.
    /// </summary>
    public static e_GAME_STATE mGameState = e_GAME_STATE.none;

    public static int iUnlockedLevels
    {
        get
        {
            // Defaults to 1 on a fresh install, so one level counts as unlocked.
            return PlayerPrefs.GetInt(StaticVariables.str_UnlockedLevels, 1);
        }
        set
        {
            PlayerPrefs.SetInt(StaticVariables.str_UnlockedLevels, value);
        }
    }

    public static int iTotalCoins
    {
        get
        {
            return PlayerPrefs.GetInt(StaticVariables.str_TotalCoins, 0);
        }
        set
        {
            // Setters do not call PlayerPrefs.Save, so writes reach storage through Unity's own
            // saving.
            PlayerPrefs.SetInt(StaticVariables.str_TotalCoins, value);
        }
    }

    public static int iHealthPackCount
    {
        get
        {
            // A fresh install reports five health packs, and shields below default to five as
            // well.
            return PlayerPrefs.GetInt(StaticVariables.str_HealthPackAvailable, 5);
        }
        set
        {
            PlayerPrefs.SetInt(StaticVariables.str_HealthPackAvailable, value);
        }
    }

    public static int iShieldPackCount
    {
        get
        {
            return PlayerPrefs.GetInt(StaticVariables.str_ShieldPackAvailable, 5);
        }
        set
        {
            PlayerPrefs.SetInt(StaticVariables.str_ShieldPackAvailable, value);
        }
    }

    public static int iHealthUpgrade
    {
        get
        {
            return PlayerPrefs.GetInt(StaticVariables.str_HealthUpgraded, 1);
        }
        set
        {
            PlayerPrefs.SetInt(StaticVariables.str_HealthUpgraded, value);
        }
    }

    public static int iPunchUpgrade
    {
        get
        {
            return PlayerPrefs.GetInt(StaticVariables.str_PunchUpgraded, 1);
        }
        set
        {
            PlayerPrefs.SetInt(StaticVariables.str_PunchUpgraded, value);
        }
    }

    public static int iSelectedWeapon
    {
        get
        {
            // Defaults to -1, which PrisonerAnimationHandler treats as no weapon selected.
            return PlayerPrefs.GetInt(StaticVariables.str_SelectedWeapon, -1);
        }
        set
        {
            PlayerPrefs.SetInt(StaticVariables.str_SelectedWeapon, value);
        }
    }

    public static string strUnlockedWeapon
    {
        get
        {
            // Defaults to a string of seven '0' characters.
            return PlayerPrefs.GetString(StaticVariables.str_UnlockedWeapon, "0000000");
        }
        set
        {
            PlayerPrefs.SetString(StaticVariables.str_UnlockedWeapon, value);
        }
    }

    public static int iSoundStatus
    {
        get
        {
            // Uses a literal key rather than a str_ field. It defaults to 1, which SoundsHandler
            // applies as full volume.
            return PlayerPrefs.GetInt("JBEG_Sounds", 1);
        }
        set
        {
            PlayerPrefs.SetInt("JBEG_Sounds", value);
        }
    }
}
