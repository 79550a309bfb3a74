/*
 * Exercises the menu scene feature by feature, each test starting from the new world and reset
 * statics that GameTest's constructor sets up. Most steps go through Run, which feeds text
 * commands such as call, click, load, trigger and wait to the host and returns what was printed,
 * so many checks are substring matches on that output. Other steps call handlers directly with a
 * callback list to see which answers come back, or read statics, PlayerPrefs, UI text and Animator
 * parameters afterwards. Order inside each test matters: a page must be opened, and the menu's
 * entry animation allowed to finish, before its buttons act.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the menu scene (1 to 18).</summary>
public class MenuJobTests : GameTest
{
    /// <summary>
    /// Buys one level each of health and punch, then forces both to their top level and checks the
    /// finished page. Worked cost: 20000 coins minus 3552 for health and 5525 for punch leaves
    /// 10923.
    /// </summary>
    [Fact]
    public void Job01_Upgrades()
    {
        OpenUpgrades("Upgrades");
        Assert.Equal(e_GAME_STATE.WeaponSelection, StaticVariables.mGameState);
        // At level 1 the health text promises 25 %, the buy price is 3552 and the video counter
        // reads 3.
        Assert.Equal("Increase Health\nby 25 %", Text("txt_HealthDes"));
        Assert.Equal("3552", Text("txt_HealthBuyCost"));
        Assert.Equal("3", Text("txt_HealthVideoCount"));

        Run("call MyAdsManager Add_Coins 20000", "call Upgrades OnButtonClick BuyHealthUpgrade", "call Upgrades OnButtonClick BuyPunchUpgrade");
        Assert.Equal(20000 - 3552 - 5525, StaticVariables.iTotalCoins);
        Assert.Equal(2, StaticVariables.iHealthUpgrade);
        Assert.Equal("Increase Health\nby 50 %", Text("txt_HealthDes"));
        Assert.Equal("Increase Hit\nValue by 50 %", Text("txt_PacksDes"));

        // Setting both statics to 4 skips the purchases. Sign-in comes first because achievements
        // are reported only for a signed-in player, as the rule tests show, and clicking the tab
        // again redraws the page from the new levels.
        StaticVariables.iHealthUpgrade = 4;
        StaticVariables.iPunchUpgrade = 4;
        Run("call BtnAct_AdsRelated Call_Authenticate", "call Upgrades OnButtonClick Upgrades");
        Assert.Equal("Upgrade\nCompleted", Text("txt_HealthDes"));
        Assert.Equal("Upgrade\nCompleted", Text("txt_PacksDes"));
        // A completed upgrade hides every purchase button on the page.
        Assert.False(Shown("obj_HealthUpgradeButtons") || Shown("obj_PacksUpgradeButtons") || Shown("obj_UpgradePurchaseBtn"));
        Assert.Equal(100, Social.achievements[GPGSIds.achievement_be_fit]);
        Assert.Equal(100, Social.achievements[GPGSIds.achievement_punch_harder]);
    }

    /// <summary>
    /// Walks the weapon pages to the last one and buys it, then checks that an owned weapon other
    /// than the equipped one offers Equip instead of Buy.
    /// </summary>
    [Fact]
    public void Job02_Weapons()
    {
        OpenUpgrades();
        Run("call MyAdsManager Add_Coins 20000");
        // Seven Next clicks reach the last page, where btn_Next is hidden, so no further step is
        // possible.
        for (int i = 0; i < 7; i++)
            Run("call Upgrades OnButtonClick NextWeapon");
        Assert.Equal("15235", Text("txt_WeaponCost"));
        Assert.Equal("X10", Text("txt_WeaponDamage"));
        Assert.Equal("45%", Text("txt_WeaponPower"));
        Assert.False(Shown("btn_Next"));

        Run("call Upgrades OnButtonClick BuyWeapon");
        // 20000 - 15235 leaves 4765 coins, and the new weapon starts with its full hit life, 235
        // of 235.
        Assert.Equal(20000 - 15235, StaticVariables.iTotalCoins);
        Assert.Equal("235/235 Hits", Text("txt_WeaponHitLife"));
        Assert.Equal(6, StaticVariables.iSelectedWeapon);
        Assert.True(Shown("obj_Equipped"));
        // Buying also equips: the Prisoner's Weapon parameter turns true and its PlayerWeapon6
        // model is shown.
        Assert.Equal(true, Parameter("Prisoner", "Weapon"));
        Assert.True(Shown("Prisoner/PlayerWeapon6"));

        // With 8126 coins the previous weapon is bought and becomes selected, so stepping forward
        // again finds weapon 6 owned but not equipped, which shows Obj_Equip.
        StaticVariables.iTotalCoins = 8126;
        Run("call Upgrades OnButtonClick PrevWeapon", "call Upgrades OnButtonClick BuyWeapon", "call Upgrades OnButtonClick NextWeapon");
        Assert.True(Shown("Obj_Equip"));
        Run("call Upgrades OnButtonClick EquipWeapon");
        Assert.Equal(6, StaticVariables.iSelectedWeapon);
        Assert.True(Shown("obj_Equipped"));
    }

    [Fact]
    public void Job03_Consumables()
    {
        OpenUpgrades("Consumables");
        Run("call MyAdsManager Add_Coins 5000", "call Upgrades OnButtonClick VideoHealthPack", "call Upgrades OnButtonClick HealthPackBuy");
        // Worked sum: 5000 added, 1000 from the video, 1023 spent on the health pack buy, leaving
        // 4977.
        Assert.Equal(5000 + 1000 - 1023, StaticVariables.iTotalCoins);
        // From the starting count of 5, the video and the buy together leave 10 health packs, and
        // the video counter still reads 3.
        Assert.Equal(10, StaticVariables.iHealthPackCount);
        Assert.Equal("3", Text("txt_HealthPackVideoCount"));
        // One shield buy takes shield packs from 5 to 10.
        Run("call Upgrades OnButtonClick ShieldPackBuy");
        Assert.Equal(10, StaticVariables.iShieldPackCount);
        // Two shield videos add 5 more, 10 to 15, and the available-count label follows the
        // static.
        Run("call Upgrades OnButtonClick VideoShieldPack", "call Upgrades OnButtonClick VideoShieldPack");
        Assert.Equal(15, StaticVariables.iShieldPackCount);
        Assert.Equal("15", Text("txt_ShieldPackAvaliableCount"));
        // Three further health videos take health packs from 10 to 15.
        Run("call Upgrades OnButtonClick VideoHealthPack", "call Upgrades OnButtonClick VideoHealthPack", "call Upgrades OnButtonClick VideoHealthPack");
        Assert.Equal(15, StaticVariables.iHealthPackCount);
    }

    /// <summary>
    /// Upgrade videos pay coins and count down a per-level counter, and the level rises once the
    /// counter runs out.
    /// </summary>
    [Fact]
    public void Job04_RewardedVideos()
    {
        OpenUpgrades("Upgrades");
        // Each of the two videos adds 1000 coins, giving 2000, and the counter drops from 3 to 1.
        Run("call Upgrades OnButtonClick VideoHealthUpgrade", "call Upgrades OnButtonClick VideoHealthUpgrade");
        Assert.Equal(2000, StaticVariables.iTotalCoins);
        Assert.Equal("1", Text("txt_HealthVideoCount"));
        // The third video lifts health to level 2.
        Run("call Upgrades OnButtonClick VideoHealthUpgrade");
        Assert.Equal(2, StaticVariables.iHealthUpgrade);
        // Two punch videos are enough to reach punch level 2.
        Run("call Upgrades OnButtonClick VideoPunchUpgrade", "call Upgrades OnButtonClick VideoPunchUpgrade");
        Assert.Equal(2, StaticVariables.iPunchUpgrade);

        // Five videos have paid 5000; a coin video adds 500 to make 5500 and prints a toast.
        string output = Run("call ExternalInterfaceHandler OnExternalCallFromGame CoinVideoAds");
        Assert.Equal(5500, StaticVariables.iTotalCoins);
        Assert.Contains("toast \"Congratulations you got 500 Coins..\"", output);

        // Resume and reward video requests answer through the callback with their own state, in
        // call order.
        List<eBUTTON_CALL_STATE> answers = new List<eBUTTON_CALL_STATE>();
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ResumeVideoAds, answers.Add);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RewardVideoAds, answers.Add);
        Assert.Equal(new[] { eBUTTON_CALL_STATE.ResumeVideoAds, eBUTTON_CALL_STATE.RewardVideoAds }, answers);
    }

    /// <summary>
    /// Opens the coin shop once directly on its handler and once through a command, to show that
    /// the labels are read from the statics each time the shop opens.
    /// </summary>
    [Fact]
    public void Job05_CoinShopLabels()
    {
        Find("Menu").GetComponent<MenuPageHandler>().OnButtonClick("Shop");
        Assert.Equal(new[] { "2500", "7750", "15000", "32500", "74350", "1000" },
            new[] { "txt_Coin1", "txt_Coin2", "txt_Coin3", "txt_Coin4", "txt_Coin5", "txt_VideoCoins" }.Select(Text));
        // Hiding the Store again lets the next Shop command open it afresh and redraw the labels.
        Find("Store").SetActive(false);
        StaticVariables.iCoin_Shop1 = 3000;
        Run("call Menu OnButtonClick Shop");
        Assert.Equal("3000", Text("txt_Coin1"));
        // iCoin_Shop1 is not among the statics GameTest's constructor resets, so it is put back to
        // 2500 for later tests.
        StaticVariables.iCoin_Shop1 = 2500;
    }

    [Fact]
    public void Job06_InAppPurchases()
    {
        // While PluginManager.PaysForTest is false, purchases are refused: the output names each
        // refused product, no callback fires and no coins are added.
        List<eBUTTON_CALL_STATE> answers = new List<eBUTTON_CALL_STATE>();
        string output = Run("call ExternalInterfaceHandler OnExternalCallFromGame CoinPack1", "call ExternalInterfaceHandler OnExternalCallFromGame UnlockAllLevels");
        Assert.Contains("product 3 (Normal) refused", output);
        Assert.Contains("product 0 (Normal) refused", output);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack2, answers.Add);
        Assert.Empty(answers);
        Assert.Equal(0, StaticVariables.iTotalCoins);

        // With the flag on, the same request answers through the callback with its own state.
        PluginManager.PaysForTest = true;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack1, answers.Add);
        Assert.Equal(new[] { eBUTTON_CALL_STATE.CoinPack1 }, answers);
    }

    [Fact]
    public void Job07_SignInAndPlayGames()
    {
        Assert.True(Shown("Menu/obj_SignIn"));
        // Sign-in hides the sign-in button, and it stays hidden after a round trip through the
        // game scene.
        Run("call BtnAct_AdsRelated Call_Authenticate");
        Assert.True(GooglePlayGamesHandler.Instance.isSignIn);
        Assert.False(Shown("Menu/obj_SignIn"));
        Run("load GameScene", "load MenuScene");
        Assert.False(Shown("Menu/obj_SignIn"));
        // A submitted score is stored on the best-score board and printed; the leaderboard and
        // achievement views print their own lines.
        string output = Run("call ExternalInterfaceHandler OnPGSRelatedCalls SubmitScore 1200", "call BtnAct_AdsRelated Call_LbShow", "call BtnAct_AdsRelated Call_AchShow");
        Assert.Equal(1200, Social.scores[GPGSIds.leaderboard_best_score]);
        Assert.Contains("leaderboard LEADERBOARD_BEST_SCORE_ID 1200", output);
        Assert.Contains("Social: achievements", output);
        // Push_LB writes to whatever board id it is given, not only the best-score board.
        MyAdsManager.myScript.Push_LB("OTHER_BOARD", 7);
        Assert.Equal(7, Social.scores["OTHER_BOARD"]);
    }

    [Fact]
    public void Job07_SignInThroughTheExternalInterface()
    {
        // Signing in through the external interface has the same effect as the button.
        Run("call ExternalInterfaceHandler OnPGSRelatedCalls SignIn");
        Assert.True(GooglePlayGamesHandler.Instance.isSignIn);
        Assert.False(Shown("Menu/obj_SignIn"));
    }

    [Fact]
    public void Job08_Achievements()
    {
        // Four police deaths stay below the gangsta threshold; the fifth reaches it.
        Run("call BtnAct_AdsRelated Call_Authenticate");
        for (int i = 0; i < 4; i++)
            Run("call AchievementsHandler OnPoliceDead");
        Assert.False(Social.achievements.ContainsKey(GPGSIds.achievement_gangsta));
        Run("call AchievementsHandler OnPoliceDead", "call AchievementsHandler onHealth", "call AchievementsHandler onShield",
            "call AchievementsHandler onPlayerHealthMAx", "call AchievementsHandler onPlayerPunchMAx");
        // Each pass selects a level, plays it to its second checkpoint and returns, so clearing
        // levels 1 to 3 unlocks level 4.
        for (int level = 1; level <= 3; level++)
            Run("click Level" + level + "/Unlocked", "load GameScene", "trigger Player CheckPoint1", "trigger Player CheckPoint2", "load MenuScene");
        Assert.Equal(4, StaticVariables.iUnlockedLevels);
        // All six achievements end fully unlocked at 100.
        foreach (string id in new[] { GPGSIds.achievement_gangsta, GPGSIds.achievement_aspirin, GPGSIds.achievement_holy_protector,
            GPGSIds.achievement_be_fit, GPGSIds.achievement_punch_harder, GPGSIds.achievement_escape_starts })
            Assert.Equal(100, Social.achievements[id]);
    }

    [Fact]
    public void Job09_Social()
    {
        // Each social action is checked only by the line it prints. FBLike from the button and
        // from the external interface open two different pages.
        string output = Run("call BtnAct_AdsRelated Call_FBLike", "call FacebookHandler Share Title http://x Text",
            "call ExternalInterfaceHandler OnExternalCallFromGame FBShare", "call ExternalInterfaceHandler OnExternalCallFromGame FBLike",
            "call ExternalInterfaceHandler OnExternalCallFromGame MoreGames", "call MyAdsManager Native_Share", "call MyAdsManager ShowToastMsg Hi");
        Assert.Contains("OpenURL: https://www.facebook.com/examplestudiogames/", output);
        Assert.Contains("share \"Title\" http://x\tText", output);
        Assert.Contains("native share on FACEBOOK", output);
        Assert.Contains("OpenURL: https://www.facebook.com/samplestudiogames/", output);
        Assert.Contains("more games shown", output);
        Assert.Contains("share popup shown", output);
        Assert.Contains("toast \"Hi\"", output);
    }

    [Fact]
    public void Job10_AdsAtGameMoments()
    {
        // Starting the host again is captured so its first ad state line can be seen; by then the
        // menu music track is set.
        Assert.Contains("Ads State::Menu", Capture(Host.Start));
        Assert.Equal("MenuTrack", Get<AudioSource>("SoundsHandler/_BGSoundsource").clip.name);
        // Gameplay requests both an interstitial and a rewarded video, and level complete and
        // level failed each print their own interstitial line.
        string output = Run("call ExternalInterfaceHandler OnAdsRelatedCalls GamePlay");
        Assert.Contains("interstitial requested", output);
        Assert.Contains("rewarded video requested", output);
        Assert.Contains("level completed interstitial", Run("call ExternalInterfaceHandler OnAdsRelatedCalls LevelComplete"));
        Assert.Contains("level failed interstitial", Run("call ExternalInterfaceHandler OnAdsRelatedCalls LevelFailed"));
        // The Menu state prints nothing from PluginManager.
        Assert.DoesNotContain("PluginManager", Run("call ExternalInterfaceHandler OnAdsRelatedCalls Menu"));

        // Loading the game scene makes the gameplay requests, and reaching the last checkpoint the
        // level-completed one.
        output = Run("load GameScene");
        Assert.Contains("interstitial requested", output);
        Assert.Contains("rewarded video requested", output);
        Assert.Contains("level completed interstitial", Run("trigger Player CheckPoint1", "trigger Player CheckPoint2"));
    }

    [Fact]
    public void Job11_DailyBonusFirstLaunch()
    {
        // On a first launch the bonus is available, the streak is 1, nothing is claimed, and the
        // stored date is today in the invariant format.
        Assert.True(DailyBonusScript.isDailyBonusAvailable);
        Assert.Equal(1, PlayerPrefs.GetInt(DailyBonusScript._dailyBonusDaysCount));
        Assert.Equal(0, PlayerPrefs.GetInt(DailyBonusScript._dailyBonusClaimed));
        Assert.Equal(System.DateTime.Today.ToString(CultureInfo.InvariantCulture), PlayerPrefs.GetString(DailyBonusScript._dailyBonusDate));

        // The device's language changes between two sessions of the same day, after a claim.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The second load under de-DE must still see the same day: the bonus stays claimed, the
        // streak stays 1 and the stored date string is unchanged.
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Run("load MenuScene");
            PlayerPrefs.SetInt(DailyBonusScript._dailyBonusClaimed, 1);
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Run("load MenuScene");
        }
        finally
        {
            // Restoring the culture in finally keeps a failed step from leaving de-DE in place for
            // later tests.
            CultureInfo.CurrentCulture = culture;
        }
        Assert.False(DailyBonusScript.isDailyBonusAvailable);
        Assert.Equal(1, PlayerPrefs.GetInt(DailyBonusScript._dailyBonusDaysCount));
        Assert.Equal(System.DateTime.Today.ToString(CultureInfo.InvariantCulture), PlayerPrefs.GetString(DailyBonusScript._dailyBonusDate));
    }

    [Fact]
    public void Job12_Sound()
    {
        // ChangeSoundState toggles: the first call mutes the listener and stores 0, the second
        // brings the volume back to 1.
        Run("call SoundsHandler ChangeSoundState");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, StaticVariables.iSoundStatus);
        Run("call SoundsHandler ChangeSoundState");
        Assert.Equal(1, AudioListener.volume);

        AudioSource music = Get<AudioSource>("SoundsHandler/_BGSoundsource");
        // The new track fades in: 1.5 seconds after the switch its volume is between 0.2 and 0.3.
        Run("call SoundsHandler OnChangeBGSound GamePlay", "wait 1.5");
        Assert.Equal("GamePlayTrack", music.clip.name);
        Assert.True(music.isPlaying);
        Assert.InRange(music.volume, 0.2f, 0.3f);
        // After 3.1 seconds, asking for the same track again and waiting 0.5 seconds leaves the
        // volume at 0.5, so the repeat request does not start the fade over.
        Run("wait 1.6", "call SoundsHandler OnChangeBGSound GamePlay", "wait 0.5");
        Assert.Equal(0.5f, music.volume, 3);
        // NOSound stops the music source.
        Run("call SoundsHandler OnChangeBGSound NOSound");
        Assert.False(music.isPlaying);

        AudioSource effects = Get<AudioSource>("SoundsHandler/_EffectsSoundssource");
        // Each effect name maps to the clip the effects source should play as its last one-shot.
        Dictionary<string, string> clips = new Dictionary<string, string> { { "Button", "_ButtonSound" }, { "LevelFail", "_LFSound" },
            { "LevelComplete", "_LCSound" }, { "Death", "_Death" }, { "OpenLockStart", "_OpenLockSt" }, { "OpenLockEnd", "_OpenLockEnd" } };
        foreach (KeyValuePair<string, string> clip in clips)
        {
            Run("call SoundsHandler OnPlayEffect " + clip.Key);
            Assert.Equal(clip.Value, effects.lastOneShot.name);
        }
    }

    [Fact]
    public void Job13_MenuPauseAndPopupAnimations()
    {
        // At 0.3 seconds the menu is still coming in: Play is hidden, the centre fade is part way
        // (alpha 0.5 to 0.8) and the state is still none.
        Run("wait 0.3");
        Assert.False(Shown("Menu/btn_Play"));
        Assert.InRange(Get<CanvasGroup>("Menu/obj_CenterFade").alpha, 0.5f, 0.8f);
        Assert.Equal(e_GAME_STATE.none, StaticVariables.mGameState);
        // By 1.8 seconds the entry is done: the state is Menu and the button rows rest at heights
        // -63 and 6.
        Run("wait 1.5");
        Assert.Equal(e_GAME_STATE.Menu, StaticVariables.mGameState);
        Assert.Equal(-63f, Find("Menu/BottomButtons").transform.localPosition.y, 3);
        Assert.Equal(6f, Find("Menu/TopButtons").transform.localPosition.y, 3);
        Assert.True(Shown("Menu/btn_Play"));
        // Exit animations deactivate their page, the menu within 1 second and Upgrades within 0.6.
        Run("call Menu ExitAnimation", "wait 1");
        Assert.False(Shown("Menu"));

        Run("call Upgrades ExitAnimation", "wait 0.6");
        Assert.False(Shown("Upgrades"));

        // In the game scene the pause page sets Pause on entry and InGame again on exit.
        Run("load GameScene", "call Pause EntryAnimation Pause", "wait 1");
        Assert.Equal(e_GAME_STATE.Pause, StaticVariables.mGameState);
        Assert.Equal(7f, Find("Pause/TopButtons").transform.localPosition.y, 3);
        Run("call Pause ExitAnimation", "wait 1");
        Assert.False(Shown("Pause"));
        Assert.Equal(e_GAME_STATE.InGame, StaticVariables.mGameState);
    }

    [Fact]
    public void Job14_ButtonPressAndLevelLock()
    {
        // Clicking an unlocked level selects it, replacing the earlier 5, and squeezes the button
        // below scale 1; it springs back within 0.5 seconds.
        StaticVariables.iSelectedLevel = 5;
        Run("click Level1/Unlocked");
        Assert.Equal(1, StaticVariables.iSelectedLevel);
        Assert.True(Find("Level1/Unlocked").transform.localScale.x < 1f);
        Run("wait 0.5");
        Assert.Equal(1f, Find("Level1/Unlocked").transform.localScale.x, 3);

        // Level 2 is locked on a new start, so its Unlocked child is absent and clicking the level
        // opens the Store instead.
        Assert.False(Shown("Level2/Unlocked"));
        Run("click Level2");
        Assert.True(Shown("Store"));
        Find("Store").SetActive(false);
        // The unlocked Level1 does not open the Store.
        Run("click Level1");
        Assert.False(Shown("Store"));
    }

    [Fact]
    public void Job15_RatePopup()
    {
        // Stars are named from 0, so clicking star 3 selects 4 stars and fills stars 0 to 3; four
        // stars show the rate prompt.
        Run("click 3");
        Assert.Equal(4, RatePopUp_Caltavo.Instance.selectedStars);
        Assert.Equal(new[] { true, true, true, true, false }, new[] { "0", "1", "2", "3", "4" }.Select(s => Shown("RatePopUp/" + s + "/Filled")));
        Assert.True(Shown("RatePopUp/obj_Rate"));
        // A second click leaves the selection at 4.
        Run("click 1");
        Assert.Equal(4, RatePopUp_Caltavo.Instance.selectedStars);
        Assert.True(Shown("RatePopUp/3/Filled"));

        // After a reload, clicking star 2 gives 3 stars, which shows the thank-you panel instead
        // of the rate prompt and leaves star 3 empty.
        Run("load MenuScene", "click 2");
        Assert.True(Shown("RatePopUp/obj_ThankYou"));
        Assert.False(Shown("RatePopUp/obj_Rate"));
        Assert.False(Shown("RatePopUp/3/Filled"));
    }

    [Fact]
    public void Job16_Prisoner()
    {
        // Seeding Unity's random generator makes the idle draws repeatable; five samples 2 seconds
        // apart must show more than one idle variant.
        Random.InitState(3);
        HashSet<object> variants = new HashSet<object>();
        for (int i = 0; i < 5; i++)
        {
            variants.Add(Parameter("Prisoner", "IdleVal"));
            Run("wait 2");
        }
        Assert.True(variants.Count > 1);
        // With no weapon selected the Weapon parameter is unset.
        Assert.Null(Parameter("Prisoner", "Weapon"));

        // Selecting weapon 0 and refreshing the idle animation sets it.
        StaticVariables.iSelectedWeapon = 0;
        Run("call Prisoner SetIdleWeaponAnimation");
        Assert.Equal(true, Parameter("Prisoner", "Weapon"));

        // The run animation sets Run and, after 2 seconds, leaves the Prisoner at RunPoint.
        Run("call Prisoner SetRunAnimation", "wait 2");
        Assert.Equal(true, Parameter("Prisoner", "Run"));
        Assert.Equal(Find("RunPoint").transform.position, Find("Prisoner").transform.position);
    }

    [Fact]
    public void Job17_Analytics()
    {
        // TrackEvent prints the event and any level parameter; TrackPurchase takes a single
        // product:price:currency argument.
        Assert.Contains("Analytics event: Menu", Run("call Analytics TrackEvent Menu"));
        Assert.Contains("Analytics event: Level Level=3", Run("call Analytics TrackEvent Level 3"));
        Assert.Contains("Analytics transaction: coins_1 0.99 EUR", Run("call Analytics TrackPurchase coins_1:0.99:EUR"));
    }

    [Fact]
    public void Job18_StartUpPieces()
    {
        // The model line is printed when the host starts, but not on later scene loads.
        Assert.Contains("Model ::", Capture(Host.Start));
        Assert.DoesNotContain("Model ::", Run("load GameScene", "load MenuScene", "wait 0.1"));
        // These handlers must still exist after the scene reloads above.
        foreach (string kept in new[] { "SoundsHandler", "AchievementsHandler", "RewardConditions", "BackButtonScript", "SystemProperties", "ExternalInterfaceHandler" })
            Assert.True(Shown(kept), kept);

        // The billboard faces the main camera: its forward axis is within 0.01 of the direction to
        // the camera.
        Transform billboard = Find("Billboard").transform;
        Vector3 toCamera = (Camera.main.transform.position - billboard.position).normalized;
        Assert.True(Vector3.Distance(billboard.rotation * Vector3.forward, toCamera) < 0.01f);

        Run("load GameScene");
        // Arming the policeman's one-time attack lets the collision land; the blood effect is
        // there at 0.9 seconds and gone by 1.1.
        Get<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>("NormalPolice(Clone)").mb_OnetimeAttackVariable = true;
        Run("collide Player NormalPolice(Clone)", "wait 0.9");
        Assert.True(Shown("Blood(Clone)"));
        Run("wait 0.2");
        Assert.False(Shown("Blood(Clone)"));
    }
}
