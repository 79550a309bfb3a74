/*
 * Drives the intro and game scenes through the GameTest base class's text commands: load a scene,
 * wait some game time, call a method on a named object, or fire a trigger or collision between two
 * objects. It then checks texts, shown objects, animator parameters, sounds and the static state
 * in StaticVariables and PlayerPrefs. The waits are timed against the game's own delays and
 * durations, so changing one in the game means moving the matching waits here. AssertSolved must
 * be called straight after the solving command, because its waits count from that moment.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

/// <summary>One test for each job of the intro and the game scene (19 to 25).</summary>
public class GameJobTests : GameTest
{
    [Fact]
    public void Job19_Intro()
    {
        // Shortly after loading, the first page should hold only part of its text, one to eight
        // characters of the thirteen in the full text.
        Run("load IntroScene", "wait 0.05");
        Assert.Equal(e_GAME_STATE.Intro, StaticVariables.mGameState);
        Assert.InRange(Text("Page1").Length, 1, 8);
        // A click while the page is still being written should complete it at full opacity; per
        // the next asserts, the click after that turns to page 2 and one more completes it.
        Run("call Intro OnButtonClick Next");
        Assert.Equal("Intro page 1.", Text("Page1"));
        Assert.Equal(1f, Get<CanvasGroup>("Page1").alpha);
        Run("call Intro OnButtonClick Next", "call Intro OnButtonClick Next");
        Assert.False(Shown("Page1"));
        Assert.Equal("Intro page 2.", Text("Page2"));
        Assert.Equal("IntroBackground1", Get<Image>("Intro/Background").sprite.name);
        Run("call Intro OnButtonClick Next", "wait 0.5");
        // Not yet recorded as seen; only the final click stores 1 and moves the state to Loading
        // with the Upgrades screen up.
        Assert.Equal(0, PlayerPrefs.GetInt("PBEG_IntroVal"));
        Run("call Intro OnButtonClick Next");
        Assert.Equal(1, PlayerPrefs.GetInt("PBEG_IntroVal"));
        Assert.Equal(e_GAME_STATE.Loading, StaticVariables.mGameState);
        Assert.True(Shown("Upgrades"));

        // Cleared so that the HasKey check below proves Skip stores nothing, rather than finding
        // the 1 stored above.
        PlayerPrefs.DeleteAll();
        Run("load IntroScene", "call Intro OnButtonClick Skip");
        Assert.True(Shown("Upgrades"));
        Assert.False(PlayerPrefs.HasKey("PBEG_IntroVal"));
    }

    [Fact]
    public void Job20_LevelFlow()
    {
        Run("load GameScene");
        Assert.Equal(e_GAME_STATE.InGame, StaticVariables.mGameState);
        Assert.Equal("GamePlayTrack", Get<AudioSource>("SoundsHandler/_BGSoundsource").clip.name);
        Assert.Equal(Find("StartPoint").transform.position, Find("Player").transform.position);
        // Two minutes on the clock at load; after 1.5 s the remaining 118.5 s should show as
        // 01:58, so the display drops the part of a second.
        Assert.Equal("02:00", Text("txt_Timer"));
        Run("wait 1.5");
        Assert.Equal("01:58", Text("txt_Timer"));
        Assert.True(Shown("CheckPoint1"));
        Assert.Equal(Find("CheckPoint1").transform, Get<LookAtReachPoint>("Arrow").Target);
        Assert.Equal(new[] { "HeadPolice(Clone)", "PatrollingPolice(Clone)", "NormalPolice(Clone)" }, Engine.Objects.Where(o => o.name.EndsWith("(Clone)")).Select(o => o.name));

        // The first checkpoint should give 75 XP, swap to the second checkpoint, point the arrow
        // at it and raise the police from three to six.
        Run("trigger Player CheckPoint1");
        Assert.Equal(75, StaticVariables.iXPOnHit);
        Assert.False(Shown("CheckPoint1"));
        Assert.True(Shown("CheckPoint2"));
        Assert.Equal(Find("CheckPoint2").transform, Get<LookAtReachPoint>("Arrow").Target);
        Assert.Equal(6, Engine.Objects.Count(o => o.name.EndsWith("Police(Clone)")));

        // The last checkpoint completes the level and unlocks level 2; the later wait shows the
        // timer stopped at 01:58.
        Run("trigger Player CheckPoint2");
        Assert.Equal(e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
        Assert.Equal(2, StaticVariables.iUnlockedLevels);
        Assert.Equal("_LCSound", Get<AudioSource>("SoundsHandler/_EffectsSoundssource").lastOneShot.name);
        Run("wait 2");
        Assert.Equal("01:58", Text("txt_Timer"));
    }

    [Fact]
    public void Job20_TimerAtZeroFailsTheLevel()
    {
        // At 119.9 s the level still runs; 0.2 s more crosses the two-minute mark, and the failure
        // should show up in what Run returns, play the fail sound and leave the clock at 00:00.
        Run("load GameScene", "wait 119.9");
        Assert.Equal(e_GAME_STATE.InGame, StaticVariables.mGameState);
        Assert.Contains("level failed interstitial", Run("wait 0.2"));
        Assert.Equal(e_GAME_STATE.LevelFail, StaticVariables.mGameState);
        Assert.Equal("00:00", Text("txt_Timer"));
        Assert.Equal("_LFSound", Get<AudioSource>("SoundsHandler/_EffectsSoundssource").lastOneShot.name);
    }

    [Fact]
    public void Job21_Doors()
    {
        // A puzzle door left open in the last level holds back no door of this one.
        Run("load GameScene", "trigger Player NumberDoor", "load GameScene", "trigger Player Door");
        Assert.Equal(true, Parameter("Player", "DoorOpen"));
        Assert.False(Get<Collider>("Door").enabled);
        // The door should still be shut at 0.9 s and turned to 90 degrees by 1.6 s, with the
        // opening flag cleared; a second trigger must not move it.
        Run("wait 0.9");
        Assert.Equal(0f, Find("Door").transform.localEulerAngles.y, 2);
        Run("wait 0.7");
        Assert.Equal(90f, Find("Door").transform.localEulerAngles.y, 2);
        Assert.False(StaticVariables.b_isDoorOpenAnimationActivated);
        Run("trigger Player Door", "wait 2");
        Assert.Equal(90f, Find("Door").transform.localEulerAngles.y, 2);

        Transform policeDoor = Find("PoliceDoor").transform;
        // OpenDoor toggles: the first call swings the door to between 75 and 90 degrees within
        // 0.45 s, the second brings it back to 0, and the third opens it again.
        Run("call PoliceDoor OpenDoor", "wait 0.45");
        Assert.InRange(policeDoor.localEulerAngles.y, 75f, 90f);
        Run("call PoliceDoor OpenDoor", "wait 0.6");
        // Checked on both sides of 0, because a slightly negative angle reads back near 360.
        Assert.True(policeDoor.localEulerAngles.y < 0.5f || policeDoor.localEulerAngles.y > 359.5f);
        Run("call PoliceDoor OpenDoor", "wait 0.45");
        Assert.InRange(policeDoor.localEulerAngles.y, 75f, 90f);
    }

    [Fact]
    public void Job22_NumberCodePuzzle()
    {
        Run("load GameScene", "trigger Player NumberDoor");
        Assert.Equal(e_GAME_STATE.NumberGame, StaticVariables.mGameState);
        NumberGameController game = Get<NumberGameController>("NumberGame");
        // Presses each digit's Increase button as often as that digit of the code, e.g. a code of
        // 3, 0, 7, 1 gives three presses on Increase1 and none on Increase2; the assert expects
        // each digit to start at 0 and go up one per press.
        foreach (int digit in Enumerable.Range(1, 4))
            for (int i = 0; i < game._LockNoList[digit - 1]; i++)
                Run("call NumberGame OnButtonClick Increase" + digit);
        Assert.Equal(string.Concat(game._LockNoList), string.Concat(Enumerable.Range(1, 4).Select(i => Text("Digit" + i))));
        Run("call NumberGame OnButtonClick Check");
        Assert.All(Enumerable.Range(1, 4), i => Assert.Equal("_greenSpr", Get<Image>("Mark" + i).sprite.name));
        AssertSolved("NumberGame", "NumberDoor");
    }

    /// <summary>Success shows, and two seconds later the panel hides and the door swings open.</summary>
    static void AssertSolved(string panel, string door)
    {
        Assert.True(Shown(panel + "/obj_Success"));
        // Waits of 1.9 s and then 0.2 s bracket the two-second mark at which the panel hides; the
        // door should have finished turning 1 s later.
        Run("wait 1.9");
        Assert.True(Shown(panel));
        Run("wait 0.2");
        Assert.False(Shown(panel));
        Assert.Equal(e_GAME_STATE.InGame, StaticVariables.mGameState);
        Run("wait 1");
        Assert.Equal(90f, Find(door).transform.localEulerAngles.y, 2);
    }

    [Fact]
    public void Job23_LockPickingPuzzle()
    {
        Run("load GameScene", "trigger Player LockDoor");
        Assert.Equal(e_GAME_STATE.LockGame, StaticVariables.mGameState);
        Transform pick = Find("LockGame/obj_Lock").transform;
        List<float> xs = new List<float>();
        // Samples the pick's x every 0.02 s for 2.4 s; its sweep should reach about 130 at one end
        // and about 300 at the other.
        for (int i = 0; i < 120; i++)
        {
            Run("wait 0.02");
            xs.Add(pick.localPosition.x);
        }
        Assert.InRange(xs.Min(), 125f, 135f);
        Assert.InRange(xs.Max(), 295f, 305f);

        // After a click the pick should still be moving down at 0.2 s and rest at y = -130 by 0.7
        // s.
        Run("call LockGame OnButtonClick", "wait 0.2");
        Assert.True(pick.localPosition.y > -130f);
        Run("wait 0.5");
        Assert.Equal(-130f, pick.localPosition.y, 2);

        LockGameController game = Get<LockGameController>("LockGame");
        // Reads the private key by field name and reports each of its pins as correct, which
        // should mark every one of them and solve the lock.
        List<int> key = Field<List<int>>(game, "_lockKey");
        foreach (int pin in key)
            Run("call LockGame UpdateArray " + pin + " true");
        Assert.All(key, pin => Assert.Equal("_CorrectColor", Get<SpriteRenderer>("Pin" + pin).sprite.name));
        AssertSolved("LockGame", "LockDoor");
    }

    [Fact]
    public void Job24_PlayerHitAndDeath()
    {
        Run("load GameScene");
        AICharacterControl police = Get<AICharacterControl>("NormalPolice(Clone)");
        // Set by the test so that the police's touch counts as an attack.
        police.mb_OnetimeAttackVariable = true;
        Run("collide Player NormalPolice(Clone)");
        // One hit should leave 90 health and a bar at 0.9, i.e. 90 / 100 of full health.
        Assert.Equal(90, Get<ThirdPersonCharacter>("Player").mi_CurrentHealth);
        Assert.Equal(0.9f, Get<Image>("img_HealthBar").fillAmount, 3);
        Assert.True(Shown("Blood(Clone)"));
        Assert.Equal(true, Parameter("Player", "Hit"));
        Assert.StartsWith("Punch", Get<AudioSource>("SoundsHandler/_EffectsSoundssource").lastOneShot.name);

        Run("call PatrollingPolice(Clone) ShootPLAyer");
        // Cleared so that the Hit check below passes only if the bullet sets it again, not the
        // earlier punch.
        Get<Animator>("Player").parameters.Clear();
        Run("collide Bullet(Clone) Player");
        Assert.Equal(true, Parameter("Player", "Hit"));
        Assert.False(Shown("Bullet(Clone)"));

        Assert.Contains("level failed interstitial", Run("call Player MakePlayerToDie"));
        Assert.Equal(0, Get<ThirdPersonCharacter>("Player").mi_CurrentHealth);
        Assert.Equal(0f, Get<Image>("img_HealthBar").fillAmount);
        Assert.Equal(true, Parameter("Player", "Death"));
        Assert.Equal(e_GAME_STATE.LevelFail, StaticVariables.mGameState);
    }

    [Fact]
    public void Job25_Guards()
    {
        Run("load GameScene", "trigger PatrollingPolice(Clone)/Eye Player");
        AI_PatrollingScript guard = Get<AI_PatrollingScript>("PatrollingPolice(Clone)");
        // Seeing the player should alert the guard, set Fire and tint the eye; the level should
        // fail between 1.4 s and 1.6 s later.
        Assert.True(guard.MbAlert);
        Assert.Equal(true, Parameter("PatrollingPolice(Clone)", "Fire"));
        Assert.Equal(new Color(1f, 0.019607844f, 0f, 0.13725491f), Get<Renderer>("PatrollingPolice(Clone)/Eye").material.colors["_TintColor"]);
        Run("wait 1.4");
        Assert.Equal(e_GAME_STATE.InGame, StaticVariables.mGameState);
        Run("wait 0.2");
        Assert.Equal(e_GAME_STATE.LevelFail, StaticVariables.mGameState);

        Run("call PatrollingPolice(Clone) ResetOnVideoRetrive");
        Assert.False(guard.MbAlert);
        Assert.Equal(1f, Get<UnityEngine.AI.NavMeshAgent>("PatrollingPolice(Clone)").speed);
        Assert.Equal(false, Parameter("PatrollingPolice(Clone)", "Fire"));

        // With the state still LevelFail no bullet should appear; once the test sets InGame the
        // guard fires.
        Run("call PatrollingPolice(Clone) ShootPLAyer");
        Assert.False(Shown("Bullet(Clone)"));
        StaticVariables.mGameState = e_GAME_STATE.InGame;
        Run("call PatrollingPolice(Clone) ShootPLAyer");
        // The bullet's velocity should be the unit direction from BulletPosition to AITargetShoot
        // times 0.05, e.g. a target straight ahead along z gives (0, 0, 0.05).
        Vector3 aim = (Find("AITargetShoot").transform.position - Find("PatrollingPolice(Clone)/BulletPosition").transform.position).normalized * 0.05f;
        Assert.True(Vector3.Distance(aim, Get<Rigidbody>("Bullet(Clone)").velocity) < 1e-4f);
        Assert.True(Get<ParticleSystem>("ShotEffect(Clone)").isPlaying);

        // With mfDealyForDitect at 2, one second after AlertTimerSet mfVal should read about 0.5,
        // one second of the two.
        guard.mfDealyForDitect = 2f;
        Run("call PatrollingPolice(Clone) AlertTimerSet", "wait 1");
        Assert.InRange(Field<float>(guard, "mfVal"), 0.45f, 0.55f);
    }

    [Fact]
    public void Job25_SpotlightSendsThePoliceAfterThePlayer()
    {
        Run("load GameScene", "trigger Spotlight Player");
        Assert.Equal(new Color(1f, 0f, 0f, 0.15f), Get<Renderer>("Spotlight").material.colors["_TintColor"]);
        Assert.False(Get<Collider>("Spotlight").enabled);
        Assert.True(Get<AICharacterControl>("NormalPolice(Clone)").isPlayerDetected);
        // Within 5 s the police should be within 1.5 units of the player and attacking, and the
        // spotlight's renderer should be off.
        Run("wait 5");
        Assert.True(Vector3.Distance(Find("NormalPolice(Clone)").transform.position, Find("Player").transform.position) <= 1.5f);
        Assert.Equal(true, Parameter("NormalPolice(Clone)", "Attack"));
        Assert.True(Get<AICharacterControl>("NormalPolice(Clone)").mb_OnetimeAttackVariable);
        Assert.False(Get<Renderer>("Spotlight").enabled);
    }
}
