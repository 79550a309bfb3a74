/*
 * Checks the rules the menu and game features rest on: puzzle marking and timing, store refusals,
 * hit life, upgrade videos, daily bonus dates, achievement tiers, callbacks, level progress, hits
 * and patrols. Each test writes statics, PlayerPrefs or controller fields directly to reach a
 * chosen case, drives it with host commands through Run, and reads the result back from statics,
 * UI objects, or private fields through GameTest's reflection helper.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Reads the sprite name of the mark beside a digit place, counted from 1.
    /// </summary>
    static string Mark(int digit) { return Get<Image>("Mark" + digit).sprite.name; }

    [Fact]
    public void NumberPuzzle_MarksDigitsAndWraps()
    {
        Run("load GameScene", "trigger Player NumberDoor");
        NumberGameController game = Get<NumberGameController>("NumberGame");
        // Overwriting _LockNoList after the door opens fixes the secret code as 1 2 3 9.
        game._LockNoList = new List<int> { 1, 2, 3, 9 };
        // Digits wrap both ways: decreasing 0 gives 9, and increasing 9 gives 0.
        Run("call NumberGame OnButtonClick Decrease1");
        Assert.Equal("9", Text("Digit1"));
        Run("call NumberGame OnButtonClick Increase1");
        Assert.Equal("0", Text("Digit1"));

        // 1 is green in the first place, so the 1 in the second place is red, not yellow.
        game._OutputList = new List<int> { 1, 1, 5, 2 };
        Run("call NumberGame OnButtonClick Check");
        // Place 4 holds 2, which is in the code elsewhere, so it is yellow; 5 is not in the code,
        // so it is red.
        Assert.Equal(new[] { "_greenSpr", "_redSpr", "_redSpr", "_yellowSpr" }, new[] { 1, 2, 3, 4 }.Select(Mark));
        Assert.True(Shown("NumberGame/obj_NumbersShow"));
        Assert.False(Shown("NumberGame/obj_Success"));

        // Once the right code is checked the digits stop changing: increasing place 1 leaves 1.
        game._OutputList = new List<int> { 1, 2, 3, 9 };
        Run("call NumberGame OnButtonClick Check", "call NumberGame OnButtonClick Increase1");
        Assert.Equal(1, game._OutputList[0]);
    }

    [Fact]
    public void NumberPuzzle_DrawsANewCodeAtTimeOut()
    {
        Run("load GameScene", "trigger Player NumberDoor");
        NumberGameController game = Get<NumberGameController>("NumberGame");
        // A drawn code has four different digits. Swapping in 0 0 0 0 shows that a new distinct
        // code is drawn at 45 seconds and not at 44.9.
        Assert.Equal(4, game._LockNoList.Distinct().Count());
        List<int> first = game._LockNoList;
        game._LockNoList = new List<int> { 0, 0, 0, 0 };
        Run("wait 44.9");
        Assert.False(Shown("NumberGame/obj_CodeResetted"));
        Run("wait 0.1");
        Assert.True(Shown("NumberGame/obj_CodeResetted"));
        Assert.Equal(4, game._LockNoList.Distinct().Count());
        // The timer text has a three-character prefix; after the reset the number reads between 29
        // and 39.
        Assert.InRange(int.Parse(Text("txt_Time").Substring(3)), 29, 39);
        Run("wait 3");
        Assert.False(Shown("NumberGame/obj_CodeResetted"));
    }

    [Fact]
    public void LockPuzzle_AWrongPinKeepsItShut()
    {
        Run("load GameScene", "trigger Player LockDoor");
        LockGameController game = Get<LockGameController>("LockGame");
        // _lockKey is private, so it is read by reflection; the wrong pin is the lowest of 1 to 5
        // not in the key.
        List<int> key = Field<List<int>>(game, "_lockKey");
        int wrong = Enumerable.Range(1, 5).First(pin => !key.Contains(pin));
        // The wrong pin and every key pin but the first are pressed, so the wrong pin is marked
        // and the first key pin is not.
        Run("call LockGame UpdateArray " + wrong + " true");
        foreach (int pin in key.Skip(1))
            Run("call LockGame UpdateArray " + pin + " true");
        Assert.Equal("_WrongColor", Get<SpriteRenderer>("Pin" + wrong).sprite.name);
        Assert.Equal("_NormalColor", Get<SpriteRenderer>("Pin" + key[0]).sprite.name);
        Assert.False(Shown("LockGame/obj_Success"));
        // With all key pins down, the pressed wrong pin still keeps the lock shut; releasing it
        // with false opens the lock and restores its colour.
        Run("call LockGame UpdateArray " + key[0] + " true");
        Assert.False(Shown("LockGame/obj_Success"));
        Run("call LockGame UpdateArray " + wrong + " false");
        Assert.True(Shown("LockGame/obj_Success"));
        Assert.Equal("_NormalColor", Get<SpriteRenderer>("Pin" + wrong).sprite.name);
    }

    [Fact]
    public void Store_WithoutEnoughCoinsOpensTheCoinShop()
    {
        OpenUpgrades("Upgrades");
        StaticVariables.iTotalCoins = 1000;
        // With 1000 coins each purchase opens the Store and spends nothing; the tab is clicked
        // first because a button acts only on its own page.
        foreach (string button in new[] { "Upgrades BuyHealthUpgrade", "Upgrades BuyPunchUpgrade", "Weapons BuyWeapon", "Consumables ShieldPackBuy" })
        {
            // The null-conditional covers the first pass, when the Store has not been shown.
            Find("Store")?.SetActive(false);
            Run("call Upgrades OnButtonClick " + button.Split(' ')[0], "call Upgrades OnButtonClick " + button.Split(' ')[1]);
            Assert.True(Shown("Store"), button);
            Assert.Equal(1000, StaticVariables.iTotalCoins);
        }
        // Levels, the shield pack count of 5 and the selected weapon of -1 keep their starting
        // values.
        Assert.Equal(1, StaticVariables.iHealthUpgrade);
        Assert.Equal(5, StaticVariables.iShieldPackCount);
        Assert.Equal(-1, StaticVariables.iSelectedWeapon);
    }

    [Fact]
    public void Store_ButtonsActOnlyOnThePageState()
    {
        // Without OpenUpgrades the menu has not come in, so the Consumables click leaves the buy
        // inactive: no coins are spent and health packs stay at 5.
        StaticVariables.iTotalCoins = 10000;
        Run("call Upgrades OnButtonClick Consumables", "call Upgrades OnButtonClick HealthPackBuy");
        Assert.Equal(10000, StaticVariables.iTotalCoins);
        Assert.Equal(5, StaticVariables.iHealthPackCount);
    }

    [Fact]
    public void Weapons_WithNoHitsLeftShowAsNotOwned()
    {
        // Hit life is kept in PlayerPrefs under str_BulletWeapon plus the index; 12 of 50 hits
        // left shows as owned.
        PlayerPrefs.SetInt(StaticVariables.str_BulletWeapon + 0, 12);
        OpenUpgrades();
        Assert.Equal("12/50 Hits", Text("txt_WeaponHitLife"));
        // At 0 hits the weapon shows Buy with its full 50 hits, and the unlocked string marks no
        // weapon as owned.
        PlayerPrefs.SetInt(StaticVariables.str_BulletWeapon + 0, 0);
        Run("call Upgrades OnButtonClick Weapons");
        Assert.True(Shown("obj_Buy"));
        Assert.Equal("50 Hits", Text("txt_WeaponHitLife"));
        Assert.Equal("0000000", StaticVariables.strUnlockedWeapon);
    }

    [Fact]
    public void Upgrades_VideoProgressCountsPerLevel()
    {
        OpenUpgrades("Upgrades");
        // One video leaves 2 to go, and its 1000 coins cannot pay the 3552 upgrade, so the level
        // stays 1.
        Run("call Upgrades OnButtonClick VideoHealthUpgrade");
        Assert.Equal("2", Text("txt_HealthVideoCount"));
        Run("call Upgrades OnButtonClick BuyHealthUpgrade");
        Assert.Equal(1, StaticVariables.iHealthUpgrade);
        // With 5000 coins the buy succeeds; level 2 needs 5 videos and costs 8535, while the one
        // video for level 1 stays recorded under Video_HealthUpgrade1.
        StaticVariables.iTotalCoins = 5000;
        Run("call Upgrades OnButtonClick BuyHealthUpgrade");
        Assert.Equal(2, StaticVariables.iHealthUpgrade);
        Assert.Equal("5", Text("txt_HealthVideoCount"));
        Assert.Equal("8535", Text("txt_HealthBuyCost"));
        Assert.Equal(1, PlayerPrefs.GetInt("Video_HealthUpgrade1"));
    }

    /// <summary>
    /// Each row gives days since the stored date, the claimed flag and the streak, then the
    /// expected availability and streak. Today keeps the streak and is available only while
    /// unclaimed; yesterday claimed continues it (3 to 4); yesterday unclaimed or a 3-day gap
    /// restarts it at 1. The stored date ends as today in every row.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 3, true, 3)]
    [InlineData(0, 1, 3, false, 3)]
    [InlineData(1, 1, 3, true, 4)]
    [InlineData(1, 0, 3, true, 1)]
    [InlineData(3, 1, 3, true, 1)]
    public void DailyBonus_FollowsItsRules(int daysAgo, int claimed, int streak, bool available, int newStreak)
    {
        PlayerPrefs.SetString(DailyBonusScript._dailyBonusDate, System.DateTime.Today.AddDays(-daysAgo).ToString(System.Globalization.CultureInfo.InvariantCulture));
        PlayerPrefs.SetInt(DailyBonusScript._dailyBonusClaimed, claimed);
        PlayerPrefs.SetInt(DailyBonusScript._dailyBonusDaysCount, streak);
        Run("load MenuScene");
        Assert.Equal(available, DailyBonusScript.isDailyBonusAvailable);
        Assert.Equal(newStreak, PlayerPrefs.GetInt(DailyBonusScript._dailyBonusDaysCount));
        Assert.Equal(System.DateTime.Today.ToString(System.Globalization.CultureInfo.InvariantCulture), PlayerPrefs.GetString(DailyBonusScript._dailyBonusDate));
    }

    [Fact]
    public void Achievements_UnlockAtTheirThresholdsOnlyWhenSignedIn()
    {
        // Nothing is reported before sign-in, and LevelsBased with no cleared levels unlocks
        // nothing.
        Run("call AchievementsHandler onHealth");
        Assert.Empty(Social.achievements);
        Run("call BtnAct_AdsRelated Call_Authenticate", "call AchievementsHandler LevelsBased");
        Assert.Empty(Social.achievements);
        // With 33 health and 48 shield packs the first calls unlock the first tier of each, and
        // calling again unlocks the next tier.
        PlayerPrefs.SetInt("HealthPack", 33);
        PlayerPrefs.SetInt("shieldPAck", 48);
        Run("call AchievementsHandler onHealth", "call AchievementsHandler onShield");
        Assert.Equal(new[] { GPGSIds.achievement_aspirin, GPGSIds.achievement_holy_protector }, Social.achievements.Keys.OrderBy(k => k));
        Run("call AchievementsHandler onHealth", "call AchievementsHandler onShield");
        Assert.Equal(100, Social.achievements[GPGSIds.achievement_aspirin_adict]);
        Assert.Equal(100, Social.achievements[GPGSIds.achievement_holy_dome]);
    }

    [Fact]
    public void ExternalInterface_CallbacksRunOnce()
    {
        List<eBUTTON_CALL_STATE> answers = new List<eBUTTON_CALL_STATE>();
        ExternalInterfaceHandler handler = ExternalInterfaceHandler.Instance;
        // A waiting callback fires on the first OnReturn only; a second OnReturn does nothing.
        handler.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate, answers.Add);
        handler.OnReturn();
        handler.OnReturn();
        Assert.Equal(new[] { eBUTTON_CALL_STATE.Rate }, answers);
        handler.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate, answers.Add);
        // OnReturn with a state passes that state to the callback instead of the one first
        // requested.
        handler.OnReturn(eBUTTON_CALL_STATE.SignIn);
        Assert.Equal(eBUTTON_CALL_STATE.SignIn, answers.Last());

        // A coins video fires no callback and drops the one waiting.
        handler.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate, answers.Add);
        handler.OnVideoAdsViewSuccess(RewardType_CaltaVo.Coins);
        handler.OnReturn();
        Assert.Equal(2, answers.Count);
    }

    [Fact]
    public void Level_CheckpointsCountOnlyInPlayAndUnlocksNeverDrop()
    {
        StaticVariables.iUnlockedLevels = 5;
        // While paused a checkpoint gives no XP and stays in place.
        Run("load GameScene", "call Pause EntryAnimation Pause", "wait 1", "trigger Player CheckPoint1");
        Assert.Equal(0, StaticVariables.iXPOnHit);
        Assert.True(Shown("CheckPoint1"));
        StaticVariables.mGameState = e_GAME_STATE.InGame;
        // Back in play the two checkpoints complete level 1, and with 5 levels already unlocked
        // the count stays 5.
        Run("trigger Player CheckPoint1", "trigger Player CheckPoint2");
        Assert.Equal(e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
        Assert.Equal(5, StaticVariables.iUnlockedLevels);

        StaticVariables.iSelectedLevel = 30;
        StaticVariables.iUnlockedLevels = 30;
        // Completing level 30 with 30 unlocked leaves the count at 30.
        Run("load GameScene", "trigger Player CheckPoint1", "trigger Player CheckPoint2");
        Assert.Equal(30, StaticVariables.iUnlockedLevels);
    }

    [Fact]
    public void Hits_LandOncePerAttackAndNotThroughTheShield()
    {
        // The first collision does nothing because the one-time attack is not armed, and with the
        // shield on an armed attack is absorbed.
        Run("load GameScene", "collide Player NormalPolice(Clone)");
        ThirdPersonCharacter player = Get<ThirdPersonCharacter>("Player");
        AICharacterControl police = Get<AICharacterControl>("NormalPolice(Clone)");
        Assert.Equal(100, player.mi_CurrentHealth);
        police.mb_OnetimeAttackVariable = true;
        StaticVariables.b_isShieldActivated = true;
        Run("collide Player NormalPolice(Clone)");
        Assert.Equal(100, player.mi_CurrentHealth);
        StaticVariables.b_isShieldActivated = false;
        // An armed attack lands once: two collisions cost only 10, taking health from 100 to 90,
        // and disarm it.
        Run("collide Player NormalPolice(Clone)", "collide Player NormalPolice(Clone)");
        Assert.Equal(90, player.mi_CurrentHealth);
        Assert.False(police.mb_OnetimeAttackVariable);
        Get<AICharacterControl>("HeadPolice(Clone)").mb_OnetimeAttackVariable = true;
        // A head policeman hits for 20, leaving 70 and a bar of 0.7.
        Run("collide Player HeadPolice(Clone)");
        Assert.Equal(70, player.mi_CurrentHealth);
        Assert.Equal(0.7f, Get<Image>("img_HealthBar").fillAmount, 3);

        // A hit that leaves no health kills the player, once.
        player.mi_CurrentHealth = 15;
        AICharacterControl head = Get<AICharacterControl>("HeadPolice(Clone)");
        head.mb_OnetimeAttackVariable = true;
        Run("collide Player HeadPolice(Clone)");
        // From 15 health the 20-point hit leaves the bar at 0, sets Death and moves the state to
        // LevelFail.
        Assert.Equal(0f, Get<Image>("img_HealthBar").fillAmount);
        Assert.Equal(true, Parameter("Player", "Death"));
        Assert.Equal(e_GAME_STATE.LevelFail, StaticVariables.mGameState);
        head.mb_OnetimeAttackVariable = true;
        Assert.DoesNotContain("level failed", Run("collide Player HeadPolice(Clone)"));
    }

    [Fact]
    public void Guards_PatrolInALoopAndStandStillOutsidePlay()
    {
        Run("load GameScene");
        Transform guard = Find("PatrollingPolice(Clone)").transform;
        Vector3 a = Find("PatrollingPoint1a").transform.position, b = Find("PatrollingPoint1b").transform.position;
        List<float> zs = new List<float>();
        // 80 samples 0.1 seconds apart follow the guard's z between its two patrol points.
        for (int i = 0; i < 80; i++)
        {
            Run("wait 0.1");
            zs.Add(guard.position.z);
        }
        // A new point is taken 0.1 short of the last one; samples are 0.35 apart.
        Assert.InRange(zs.Max(), a.z - 0.5f, a.z);
        Assert.InRange(zs.Min(), b.z, b.z + 0.5f);
        // In the later samples the guard still moves more than 5 units, so it keeps looping.
        Assert.True(zs.Skip(50).Max() > zs.Skip(50).Min() + 5f);

        // Outside play the guard stands still.
        StaticVariables.mGameState = e_GAME_STATE.Pause;
        Run("wait 0.1");
        Vector3 stop = guard.position;
        Run("wait 2");
        Assert.Equal(stop, guard.position);
    }
}
