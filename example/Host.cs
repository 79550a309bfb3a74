// The start: it plays the engine's and the player's part. It builds the game's scenes in code, as
// Unity's scene files would, and takes the player's input as typed commands, one a line, running
// one frame of 1/60 s after each. It holds no game logic: the game's own scripts do the work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public static class Host
{
    /// <summary>
    /// Instance members of any access only; without Static, Fill never fills a static field such as
    /// Instance, and the call command never finds a static method.
    /// </summary>
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// Roots made by Root and not yet switched on. Activate turns each one on and empties the list.
    /// A builder removes a root from it to leave that root inactive.
    /// </summary>
    static readonly List<GameObject> pending = new List<GameObject>();

    public static int Main()
    {
        Start();
        string line;
        // Reads until input ends. Each non-blank line is one command followed by one frame.
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
        // The exit code is 1 if the engine counted any reported exception during the run, and 0
        // otherwise.
        return Engine.Exceptions > 0 ? 1 : 0;
    }

    /// <summary>A new world: the objects kept across scenes, then the first scene, and a frame.</summary>
    public static void Start()
    {
        Engine.Reset();
        // From here on, a scene load started by the game's scripts or by the load command comes
        // back to Build with the scene's name.
        Engine.SceneBuilder = Build;
        // The kept objects are built and woken first, so GooglePlayGamesHandler.Awake has already
        // set its Instance by the time MenuPageHandler.Start checks it.
        BuildKept();
        Build("MenuScene");
        // This one frame lets the first scene's Start methods run before the first command is
        // read.
        Engine.Frame(1f / 60f);
    }

    #region Scenes
    // A root object, inactive until its fields are set; Build makes it active at the end.
    static GameObject Root(string name, string tag = null)
    {
        GameObject go = new GameObject(name);
        // Keeping the object off holds back Awake and OnEnable of the scripts added to it. For
        // example, LSLevelDetails.OnEnable reads levelNo and its Unlocked child, and BuildMenu
        // sets both only after AddComponent.
        go.SetActive(false);
        if (tag != null)
            go.tag = tag;
        pending.Add(go);
        return go;
    }

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays set to false, the child keeps its local position, rotation and
        // scale as given instead of being adjusted for the parent.
        go.transform.SetParent(parent.transform, false);
        // A child switched on stays inactive in the hierarchy while its root is pending, or while
        // its root is the inactive Prefabs or Store root.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Places the child on the ground plane at local (x, 0, z). For example, Child(upgrades,
    /// "RunPoint", 5, 0) ends at local (5, 0, 0).
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x, float z, string tag = null)
    {
        GameObject go = Child(parent, name);
        go.transform.localPosition = new Vector3(x, 0, z);
        if (tag != null)
            go.tag = tag;
        return go;
    }

    static T[] Children<T>(GameObject parent, string name, int count) where T : Component, new()
    {
        // Names count from 1: Children<Image>(upgrades, "HealthLevel", 4) makes HealthLevel1 to
        // HealthLevel4, each holding one new Image.
        return Enumerable.Range(1, count).Select(i => Child(parent, name + i).AddComponent<T>()).ToArray();
    }

    static T[] Placeholders<T>(string name, int count) where T : UnityEngine.Object, new()
    {
        // Names count from 0, unlike Children: Placeholders<Sprite>("Weapon", 7) gives Weapon0 to
        // Weapon6. These objects belong to no scene.
        return Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();
    }

    /// <summary>
    /// A child object for each scene reference the script leaves unset (engine objects only, named
    /// after the field); a Sprite or AudioClip gets a blank placeholder with that name.
    /// </summary>
    static T Fill<T>(T script) where T : Component
    {
        // Only fields that are still null get filled. A builder therefore sets the references it
        // wants kept before calling Fill, and sets arrays after it.
        foreach (FieldInfo f in script.GetType().GetFields(All))
        {
            // Skips private fields without SerializeField, fields that already hold a value, and
            // types outside the UnityEngine namespaces. UnityEngine.UI still passes the prefix
            // test, so a Text field such as txt_Timer gets a child with a Text.
            if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(script) != null || f.FieldType.Namespace == null || !f.FieldType.Namespace.StartsWith("UnityEngine"))
                continue;
            // An array such as GameObject[] reports the UnityEngine namespace but matches none of
            // the branches below. It falls to the final continue, which also keeps the naming line
            // from running on a field left null.
            if (f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip))
                f.SetValue(script, Activator.CreateInstance(f.FieldType));
            else if (f.FieldType == typeof(GameObject))
                f.SetValue(script, Child(script.gameObject, f.Name));
            else if (f.FieldType == typeof(Transform))
                f.SetValue(script, Child(script.gameObject, f.Name).transform);
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
                f.SetValue(script, Child(script.gameObject, f.Name).AddComponent(f.FieldType));
            else
                continue;
            ((UnityEngine.Object)f.GetValue(script)).name = f.Name;
        }
        // Returning the script lets a builder chain a member access straight onto Fill.
        return script;
    }

    static void BuildKept()
    {
        SoundsHandler sounds = Fill(Root("SoundsHandler").AddComponent<SoundsHandler>());
        // Set after Fill, which leaves arrays alone. The two clips are named MenuTrack and
        // GamePlayTrack, in that order.
        sounds._BGSounds = new[] { new AudioClip { name = "MenuTrack" }, new AudioClip { name = "GamePlayTrack" } };
        // Two placeholder clips, Punch0 and Punch1.
        sounds._Punch = Placeholders<AudioClip>("Punch", 2);
        Root("AchievementsHandler").AddComponent<AchievementsHandler>();
        Root("SystemProperties").AddComponent<SystemProperties>();
        Root("RewardConditions").AddComponent<RewardConditions>()._StarConditions = new[] { 1000, 2000, 3000 };
        Root("BackButtonScript").AddComponent<BackButtonScript>();
        // These scripts don't keep themselves: they stand in the scene that is never unloaded.
        UnityEngine.Object.DontDestroyOnLoad(Root("MyAdsManager").AddComponent<MyAdsManager>());
        UnityEngine.Object.DontDestroyOnLoad(Root("GooglePlayGamesHandler").AddComponent<GooglePlayGamesHandler>());
        UnityEngine.Object.DontDestroyOnLoad(Root("AchievementUnlockHandler").AddComponent<AchievementUnlockHandler>());
        UnityEngine.Object.DontDestroyOnLoad(Root("Analytics").AddComponent<UnityAnalyticsHandler_CaltaVo>());
        // Every kept root is switched on here at once, after all of them exist.
        Activate();
        // Reads ExternalInterfaceHandler.Instance and discards the value, so its getter runs now,
        // before any scene script calls it.
        _ = ExternalInterfaceHandler.Instance;
    }

    static void Activate()
    {
        // Iterates over a copy, so a change to the list while scripts wake doesn't break the loop.
        foreach (GameObject go in pending.ToList())
            go.SetActive(true);
        // Emptied so that the next Build switches on only its own roots, and never turns a kept
        // object back on after the game has hidden it.
        pending.Clear();
    }

    /// <summary>Builds the named scene's objects; the engine calls it when a scene loads.</summary>
    public static void Build(string scene)
    {
        // Each known name maps to one builder. An unknown name only prints a message.
        if (scene == "MenuScene")
            BuildMenu();
        else if (scene == "IntroScene")
            BuildIntro();
        else if (scene == "LoadingScene")
            Root("Loading").AddComponent<LoadingSceneHandler>();
        else if (scene == "GameScene")
            BuildGame();
        else
            Console.WriteLine("No scene " + scene);
        // Runs after every branch. For an unknown name the list is empty, so nothing changes.
        Activate();
    }

    static void BuildMenu()
    {
        Root("DailyBonusScript").AddComponent<DailyBonusScript>();
        Root("BtnAct_AdsRelated").AddComponent<BtnAct_AdsRelated>();
        Root("FacebookHandler").AddComponent<FacebookHandler>();

        GameObject store = Root("Store");
        Fill(store.AddComponent<StoreHandler>());
        // Taken out of pending, the store stays inactive until
        // MenuPageHandler.OnButtonClick("Shop") switches it on.
        pending.Remove(store);

        GameObject menu = Root("Menu");
        MenuPageHandler page = menu.AddComponent<MenuPageHandler>();
        // Set before Fill, so Fill keeps this store instead of making an empty obj_Store child.
        page.obj_Store = store;
        // Fill makes obj_SignIn, obj_DiscountPopUp and txt_Discount as children of Menu. The popup
        // starts hidden until ShowDiscountPopUp opens it.
        Fill(page).obj_DiscountPopUp.SetActive(false);
        MenuPageAnimation menuAnim = Fill(menu.AddComponent<MenuPageAnimation>());
        menuAnim.BottomMoveObjs = new[] { Child(menu, "BottomButtons") };
        menuAnim.TopMoveObjs = new[] { Child(menu, "TopButtons") };

        GameObject upgrades = Root("Upgrades");
        GameObject prisoner = Child(upgrades, "Prisoner");
        prisoner.AddComponent<Animator>();
        prisoner.AddComponent<NavMeshAgent>();
        PrisonerAnimationHandler prisonerAnim = prisoner.AddComponent<PrisonerAnimationHandler>();
        prisonerAnim.isMenu = true;
        prisonerAnim._runPoint = Child(upgrades, "RunPoint", 5, 0).transform;
        UpgradeHandler upgrade = upgrades.AddComponent<UpgradeHandler>();
        upgrade.scr_PlayerAnim = prisonerAnim;
        upgrade.UI_Weapons = Placeholders<Sprite>("Weapon", 7);
        // Seven weapon objects under the prisoner, PlayerWeapon0 to PlayerWeapon6, all hidden;
        // there are as many as there are weapon sprites.
        upgrade.Weapons_Player = Enumerable.Range(0, 7).Select(i => Child(prisoner, "PlayerWeapon" + i, false)).ToArray();
        upgrade.img_HealthUpgradedDisplay = Children<Image>(upgrades, "HealthLevel", 4);
        upgrade.img_PacksUpgradedDisplay = Children<Image>(upgrades, "PunchLevel", 4);
        // Every marker in both rows starts disabled.
        foreach (Image image in upgrade.img_HealthUpgradedDisplay.Concat(upgrade.img_PacksUpgradedDisplay))
            image.enabled = false;
        // Filled last, so only the references not set above get new children.
        Fill(upgrade);
        // Fill returns the popup script, and its ScaleObjs array gets the Panel child.
        Fill(upgrades.AddComponent<PopUpAnimationHandler>()).ScaleObjs = new[] { Child(upgrades, "Panel") };

        GameObject rate = Root("RatePopUp");
        RatePopUp_Caltavo ratePopUp = Fill(rate.AddComponent<RatePopUp_Caltavo>());
        // Both parts of the popup start hidden.
        ratePopUp.obj_ThankYou.SetActive(false);
        ratePopUp.obj_Rate.SetActive(false);
        ratePopUp.Stars = Enumerable.Range(0, 5).Select(i =>
        {
            // Five stars named 0 to 4, where "" + i turns the index into a name. Each star is a
            // Button with OnClickRate and a hidden Filled child.
            GameObject star = Child(rate, "" + i);
            star.AddComponent<Button>();
            star.AddComponent<OnClickRate>();
            Child(star, "Filled", false);
            return star.transform;
        }).ToArray();

        for (int i = 1; i <= 4; i++)
        {
            // Levels 1 to 4 become the roots Level1 to Level4.
            GameObject level = Root("Level" + i);
            // levelNo must be set before Activate, because OnEnable compares it with
            // StaticVariables.iUnlockedLevels. With two levels unlocked, Level3 and Level4 come up
            // locked.
            level.AddComponent<LSLevelDetails>().levelNo = i;
            // The command click Level2 calls LSLevelDetails.OnPointerDown, which makes that cell
            // LSLevelDetails._instance, before the button's onClick runs checklevelLock_Unlock.
            level.AddComponent<Button>().onClick.AddListener(level.AddComponent<CheckLevel>().checklevelLock_Unlock);
            // LSLevelDetails.OnEnable finds this child by the name Unlocked and shows it only
            // while the level is unlocked. Without the child, transform.Find returns null and
            // OnEnable fails.
            Child(level, "Unlocked").AddComponent<ButtonClickAnimation>();
        }

        // The MainCamera tag is what Camera.main looks up.
        Root("Main Camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 1, -10);
        Root("Billboard").AddComponent<CameraLookAtUI>().transform.position = new Vector3(3, 0, 0);
    }

    static void BuildIntro()
    {
        GameObject intro = Root("Intro");
        StoryBoard story = intro.AddComponent<StoryBoard>();
        // Three background placeholders, IntroBackground0 to IntroBackground2, shown through the
        // one Background image made next.
        story._BGs = Placeholders<Sprite>("IntroBackground", 3);
        story._BG = Child(intro, "Background").AddComponent<Image>();
        story._StoryBoard = Enumerable.Range(1, 3).Select(i =>
        {
            // Pages Page1 to Page3 start hidden, each with a CanvasGroup and its text.
            GameObject page = Child(intro, "Page" + i, false);
            page.AddComponent<CanvasGroup>();
            page.AddComponent<Text>().text = "Intro page " + i + ".";
            return page;
        }).ToArray();
    }

    static GameObject Police(GameObject parent, string name, int hitValue)
    {
        // A police character at its parent's origin, tagged Police. hitValue goes to
        // ThirdPersonCharacter.mi_HitLifeVal: 20 for the head police and 10 for the normal ones.
        GameObject police = Child(parent, name, 0, 0, "Police");
        police.AddComponent<NavMeshAgent>();
        police.AddComponent<Animator>();
        police.AddComponent<Collider>();
        police.AddComponent<ThirdPersonCharacter>().mi_HitLifeVal = hitValue;
        police.AddComponent<AICharacterControl>();
        return police;
    }

    static PoliceData Spawn(GameObject level, int wave, string kind, float x, float z)
    {
        // kind picks the flags: Head sets isHeadPolice, Patrolling sets isPatrollingPolice, and
        // Normal sets neither.
        PoliceData data = new PoliceData { iPoliceCreateOrder = wave, isHeadPolice = kind == "Head", isPatrollingPolice = kind == "Patrolling" };
        data.obj_CreatePos = Child(level, kind + "Spawn" + wave, x, z);
        // Every kind except Head gets two route points, 5 units ahead and 5 behind. For example,
        // Spawn(level, 2, "Patrolling", 10, 30) spawns at (10, 0, 30), with PatrollingPoint2a at z
        // 35 and PatrollingPoint2b at z 25.
        if (kind != "Head")
            data.patrollingPos = new List<Transform> { Child(level, kind + "Point" + wave + "a", x, z + 5).transform, Child(level, kind + "Point" + wave + "b", x, z - 5).transform };
        return data;
    }

    static void BuildGame()
    {
        GameObject player = Root("Player", "Player");
        player.AddComponent<Animator>();
        player.AddComponent<Collider>();
        player.AddComponent<ThirdPersonCharacter>();
        player.AddComponent<ThirdPersonUserControl>();
        player.AddComponent<PlayerCollisionHandler>();
        // AITargetShoot sits 1.5 units up inside the player.
        Child(player, "AITargetShoot").transform.localPosition = new Vector3(0, 1.5f, 0);
        Root("Main Camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 5, -10);

        // Prefabs are kept under an inactive parent.
        GameObject prefabs = Root("Prefabs");
        // Removed from pending, Prefabs stays off, so its children never wake in the scene and
        // serve as templates for LevelManager and the others.
        pending.Remove(prefabs);
        GameObject blood = Child(prefabs, "Blood");
        blood.AddComponent<waitAndDestroy>().waitTime = 1f;
        GameObject shot = Child(prefabs, "ShotEffect");
        shot.AddComponent<ParticleSystem>();
        GameObject bullet = Child(prefabs, "Bullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<BoxCollider>();
        // The bullet and the GameManager share one blood prefab.
        bullet.AddComponent<AI_bulletScript>().bloodEffect = blood;
        GameObject patrolling = Child(prefabs, "PatrollingPolice", 0, 0, "Police");
        patrolling.AddComponent<NavMeshAgent>();
        patrolling.AddComponent<Animator>();
        AI_PatrollingScript guard = patrolling.AddComponent<AI_PatrollingScript>();
        guard._goEyeObj = Child(patrolling, "Eye");
        guard._goEyeObj.AddComponent<MeshRenderer>();
        guard._goEyeObj.AddComponent<Collider>();
        guard._goEyeObj.AddComponent<TriggerDitectionFOrEYE>().isAIPlayer = true;
        guard.BulletPosition = Child(patrolling, "BulletPosition");
        guard.BulletPosition.transform.localPosition = new Vector3(0, 1.5f, 0.5f);
        guard._bulletShot = shot;
        guard._goBulletPrefab = bullet;
        guard.mfDealyForDitect = 2f;

        LevelManager manager = Root("LevelManager").AddComponent<LevelManager>();
        manager.obj_HeadPolice = Police(prefabs, "HeadPolice", 20);
        manager.obj_NormalPolice = Police(prefabs, "NormalPolice", 10);
        manager.obj_PatrollingPolice = patrolling;
        Root("GameManager").AddComponent<GameManager>().obj_PlayerGetHitParticle = blood;

        // The screen's canvas scales its pieces down to the world.
        GameObject ui = Root("UIManager");
        // With the root at the origin, a piece at local (200, -130, 0), like the lock below, sits
        // at world (2, -1.3, 0).
        ui.transform.localScale = Vector3.one * 0.01f;
        UIManager screen = Fill(ui.AddComponent<UIManager>());
        // The number puzzle panel starts hidden. Fill then gives its script any unset fields it
        // has.
        GameObject number = Child(ui, "NumberGame", false);
        NumberGameController numberGame = Fill(number.AddComponent<NumberGameController>());
        // Four of each: Digit1 to Digit4, Guess1 to Guess4 and Mark1 to Mark4.
        numberGame.txt_No = Children<Text>(number, "Digit", 4);
        numberGame.txt_ShowNo = Children<Text>(number, "Guess", 4);
        numberGame.Img_ShowNo = Children<Image>(number, "Mark", 4);
        screen.scr_NumberGame = numberGame;
        GameObject lockPanel = Child(ui, "LockGame", false);
        LockGameController lockGame = Fill(lockPanel.AddComponent<LockGameController>());
        // obj_Lock exists only after Fill, so it is placed after that call.
        lockGame.obj_Lock.transform.localPosition = new Vector3(200, -130, 0);
        // Five pins, Pin1 to Pin5.
        lockGame.lockIndicator = Children<SpriteRenderer>(lockPanel, "Pin", 5);
        screen.scr_LockGame = lockGame;
        // Fill gives txt_Timer a Text child, which GameTimerHandler.ShowTime writes as mm:ss.
        Fill(Root("GameTimer").AddComponent<GameTimerHandler>());
        // No Target is set, so LookAtReachPoint.Update does nothing until a script gives it one.
        Root("Arrow").AddComponent<LookAtReachPoint>();

        GameObject levelObj = Root("Level");
        LevelData level = levelObj.AddComponent<LevelData>();
        // The player's start point, at local (0, 0, -5).
        level.trans_CharacterPoint = Child(levelObj, "StartPoint", 0, -5).transform;
        level.mf_GameTime = 120;
        level.CheckPoints = new[] { 1, 2 }.Select(i =>
        {
            // Checkpoint i sits at (10i - 15, 0, 20i), which gives (-5, 0, 20) and (5, 0, 40).
            // Both start hidden and are tagged EndPoint.
            GameObject point = Child(levelObj, "CheckPoint" + i, 10 * i - 15, 20 * i, "EndPoint");
            point.SetActive(false);
            point.AddComponent<Collider>();
            point.AddComponent<CheckPointScript>();
            return new CheckPointsData { ChekcPoint = point };
        }).ToArray();
        // Two waves of three police (head, patrolling and normal), six entries in all. Wave w
        // spawns at z = 20w - 10, so at 10 and then 30, before each checkpoint.
        level.listOfPolice = new[] { 1, 2 }.SelectMany(wave => new[] { Spawn(levelObj, wave, "Head", 5, 20 * wave - 10),
            Spawn(levelObj, wave, "Patrolling", 10, 20 * wave - 10), Spawn(levelObj, wave, "Normal", -5, 20 * wave - 10) }).ToArray();

        foreach (string name in new[] { "Door", "NumberDoor", "LockDoor" })
        {
            // Three doors tagged Interactable. The flags mark NumberDoor for the number puzzle and
            // LockDoor for the lock puzzle, while Door has neither.
            GameObject door = Root(name, "Interactable");
            door.AddComponent<Collider>();
            DoorOpenAnimationHandler handler = door.AddComponent<DoorOpenAnimationHandler>();
            handler.isNumberGamePlay = name == "NumberDoor";
            handler.isLockGamePlay = name == "LockDoor";
        }
        Root("PoliceDoor").AddComponent<PoliceDoorOpenScript>();
        GameObject spotlight = Root("Spotlight");
        spotlight.AddComponent<MeshCollider>();
        spotlight.AddComponent<MeshRenderer>();
        spotlight.AddComponent<TriggerDitectionFOrEYE>().isLight = true;
        GameObject pause = Root("Pause");
        // Same pattern as the menu: Fill first, then the two arrays.
        PauseHandler pauseHandler = Fill(pause.AddComponent<PauseHandler>());
        pauseHandler.BottomMoveObjs = new[] { Child(pause, "BottomButtons") };
        pauseHandler.TopMoveObjs = new[] { Child(pause, "TopButtons") };
    }
    #endregion

    #region Commands
    /// <summary>Runs one command, then one frame of 1/60 s.</summary>
    public static void Execute(string line)
    {
        // A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps, so "
        // click   Menu " gives two words.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // A blank line returns before the echo and before the frame, so it doesn't advance time.
        if (words.Length == 0)
            return;
        Console.WriteLine("> " + string.Join(" ", words));
        // A failing command is reported and the run goes on; the frame below still runs.
        try
        {
            Command(words);
        }
        catch (Exception e)
        {
            Engine.Report(e);
        }
        Engine.Frame(1f / 60f);
    }

    static GameObject Find(string[] words, int index)
    {
        // When the word is missing, it prints a message such as "trigger: an object is missing"
        // and returns null, as a failed lookup does.
        if (words.Length <= index)
        {
            Console.WriteLine(words[0] + ": an object is missing");
            return null;
        }
        GameObject go = GameObject.Find(words[index]);
        if (go == null)
            Console.WriteLine("No object " + words[index]);
        return go;
    }

    static void Command(string[] words)
    {
        GameObject go = null, other = null;
        switch (words[0])
        {
            case "call":
                // Without a method name, the call does nothing and prints nothing.
                if ((go = Find(words, 1)) != null && words.Length > 2)
                    Call(go, words[2], words.Skip(3).ToArray());
                break;
            case "click":
                if ((go = Find(words, 1)) == null)
                    break;
                // The order follows a tap: every pointer-down handler, then every pointer-up
                // handler, then the button's onClick.
                foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
                    handler.OnPointerDown(new PointerEventData());
                foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>())
                    handler.OnPointerUp(new PointerEventData());
                if (go.GetComponent<Button>())
                    go.GetComponent<Button>().onClick.Invoke();
                break;
            case "trigger":
                // Sends OnTriggerEnter to the first object, with the second object's collider as
                // the argument. Nothing happens if the second object can't collide.
                if ((go = Find(words, 1)) != null && (other = Find(words, 2)) != null && Collides(other))
                    go.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
                break;
            case "collide":
                if ((go = Find(words, 1)) == null || (other = Find(words, 2)) == null || !Collides(other))
                    break;
                Vector3 a = go.transform.position, b = other.transform.position;
                // The contact lies halfway between the two, and its normal points from the other
                // object toward the first. With go at (0, 0, 0) and other at (0, 0, 4), the point
                // is (0, 0, 2) and the normal is (0, 0, -1).
                ContactPoint contact = new ContactPoint { point = (a + b) / 2f, normal = (a - b).normalized };
                go.SendMessage("OnCollisionEnter", new Collision { gameObject = other, contacts = new[] { contact } });
                break;
            case "wait":
                // Seconds are parsed with the invariant culture, so 0.5 parses the same in every
                // locale. With no argument it waits 1 second, and Execute still adds its own frame
                // afterwards.
                Engine.Run(float.Parse(words.Length > 1 ? words[1] : "1", CultureInfo.InvariantCulture));
                break;
            case "load":
                // With no name it loads MenuScene.
                SceneManager.LoadScene(words.Length > 1 ? words[1] : "MenuScene");
                break;
            case "show":
                // The global state line comes first, then the tree of all roots or of the named
                // object.
                Console.WriteLine("state " + StaticVariables.mGameState + ", coins " + StaticVariables.iTotalCoins + ", volume " + AudioListener.volume);
                if (words.Length == 1)
                    foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null))
                        Show(root, 0);
                else if ((go = Find(words, 1)) != null)
                    Show(go, 0);
                break;
            case "prefs":
                foreach (KeyValuePair<string, object> pref in PlayerPrefs.All)
                    Console.WriteLine(pref.Key + " = " + pref.Value);
                break;
            default:
                Console.WriteLine("No command " + words[0] + " (call, click, trigger, collide, wait, load, show, prefs)");
                break;
        }
    }

    // As in the engine, an object without a collider, or with it switched off, touches nothing.
    static bool Collides(GameObject other)
    {
        Collider collider = other.GetComponent<Collider>();
        return collider != null && collider.enabled;
    }

    /// <summary>
    /// The method by name on the object's script that has it, whatever its access; the words are
    /// converted to its parameter types and missing ones take their defaults.
    /// </summary>
    static void Call(GameObject go, string name, string[] args)
    {
        // Scripts are tried in component order. The first one with a fitting method is the only
        // one called.
        foreach (Component script in go.GetComponents<Component>())
        {
            // Picks the method with the fewest parameters that still accepts every word. With one
            // word, M(int) wins over M(int, bool), and M() is never chosen.
            MethodInfo method = script.GetType().GetMethods(All).Where(m => m.Name == name && m.GetParameters().Length >= args.Length)
                .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            if (method == null)
                continue;
            ParameterInfo[] parameters = method.GetParameters();
            // A missing argument takes its declared default; failing that, a zeroed value for a
            // value type, or null for a reference type.
            object[] values = parameters.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType)
                : p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            object result;
            // Only exceptions thrown inside the method are caught here. A word that fails to
            // convert throws earlier and reaches the catch in Execute.
            try
            {
                result = method.Invoke(script, values);
            }
            catch (TargetInvocationException e)
            {
                Engine.Report(e);
                return;
            }
            // An IEnumerator result is started as a coroutine. For example, call Menu
            // ShowDiscountPopUp Sale 2 opens the popup 2 seconds later.
            if (result is IEnumerator routine)
                ((MonoBehaviour)script).StartCoroutine(routine);
            else if (method.ReturnType != typeof(void))
                Console.WriteLine("= " + result);
            return;
        }
        Console.WriteLine("No method " + name + " on " + go.name);
    }

    static object Convert(string word, Type type)
    {
        // Enum names must match exactly, as ACHEIVMENTS does for SignInType.
        if (type.IsEnum)
            return Enum.Parse(type, word);
        if (type == typeof(Product))
        {
            // A product as id:price:currency.
            string[] parts = word.Split(':');
            // "coins100:0.99:USD" gives the id coins100, the price 0.99 and the currency USD. A
            // word with fewer than three parts throws.
            return new Product { definition = new ProductDefinition { id = parts[0] },
                metadata = new ProductMetadata { localizedPrice = decimal.Parse(parts[1], CultureInfo.InvariantCulture), isoCurrencyCode = parts[2] } };
        }
        // Every other type goes through ChangeType with the invariant culture, so "1.5" becomes
        // the float 1.5 and "true" becomes a bool.
        return System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    /// <summary>An active object and its children, with what they show.</summary>
    static void Show(GameObject go, int depth)
    {
        // An inactive object is skipped together with all its children.
        if (!go.activeInHierarchy)
            return;
        List<string> parts = new List<string>();
        Transform t = go.transform;
        // Only values that differ from the defaults are listed.
        if (t.localPosition != Vector3.zero)
            parts.Add("position " + t.localPosition);
        if (t.localEulerAngles != Vector3.zero)
            parts.Add("rotation " + t.localEulerAngles);
        if (t.localScale != Vector3.one)
            parts.Add("scale " + t.localScale);
        foreach (Component c in go.GetComponents<Component>())
        {
            // Each component adds at most one part, from the first branch it matches. An Animator
            // without parameters, a still Rigidbody and a stopped ParticleSystem add nothing.
            if (c is Text text)
                parts.Add("text \"" + text.text.Replace("\n", "\\n") + "\"");
            else if (c is Image image)
                parts.Add("image " + (image.sprite ? image.sprite.name : "-") + (image.fillAmount < 1f ? " fill " + image.fillAmount : "") + (image.enabled ? "" : " off"));
            else if (c is CanvasGroup group)
                parts.Add("alpha " + group.alpha);
            else if (c is Animator animator && animator.parameters.Count > 0)
                parts.Add("animator " + string.Join(", ", animator.parameters.Select(p => p.Key + "=" + p.Value)));
            else if (c is AudioSource audio)
                parts.Add("audio " + (audio.clip ? audio.clip.name : "-") + " volume " + audio.volume + (audio.isPlaying ? " playing" : "") + (audio.lastOneShot ? ", last effect " + audio.lastOneShot.name : ""));
            else if (c is Rigidbody body && body.velocity != Vector3.zero)
                parts.Add("velocity " + body.velocity);
            else if (c is ParticleSystem particles && particles.isPlaying)
                parts.Add("particles playing");
            else if (c is Renderer renderer)
                parts.Add((renderer is SpriteRenderer sprite ? "sprite " + (sprite.sprite ? sprite.sprite.name : "-") : "renderer") + (renderer.enabled ? "" : " off")
                    + string.Concat(renderer.material.colors.Select(p => " " + p.Key + " " + p.Value)));
        }
        // Indents two spaces per level of depth, so RunPoint under Upgrades prints as two spaces,
        // then "RunPoint: position" and its vector.
        Console.WriteLine(new string(' ', depth * 2) + go.name + (parts.Count > 0 ? ": " + string.Join("; ", parts) : ""));
        // Enumerating a Transform yields its direct children.
        foreach (Transform child in t)
            Show(child.gameObject, depth + 1);
    }
    #endregion
}
