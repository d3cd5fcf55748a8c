// Console host: a stand-in for the Unity player, not Unity's code. It builds the game's two scenes
// in code, as the engine would load them, runs frames and passes typed button clicks on.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using HWRWeaponSystem;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the game from standard input: Main runs Start once, then passes each line to Run, and Run
/// prints the screens and clickable handlers after every command that is not blank.
/// </summary>
public static class Host
{
    /// <summary>
    /// Seconds per simulated frame; for example, `wait 1` gives RoundToInt(1 / 0.02) = 50 frames.
    /// </summary>
    public const float FrameTime = 0.02f;

    public static void Main()
    {
        Start();
        string line;
        // The loop ends when input runs out or when Application.Quit has set Engine.quitting
        // during a frame.
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Registers the prefabs and the scenes, loads scene 0 and starts it.</summary>
    public static void Start()
    {
        // The prefabs must be registered before the first load, because MainMenuScene gets the
        // menu from Resources.Load("UI/MainMenu"), which finds nothing for a path that has no
        // builder.
        UIPrefabs.Register();
        Engine.RegisterScene(0, "MainMenu", MainMenuScene);
        Engine.RegisterScene(1, "GamePlay", GamePlayScene);
        // This only queues the load; the first Frame builds and activates the scene after its
        // Start and Update passes, and the second Frame runs the new components' Start and first
        // Update, so Print sees a running menu.
        Application.LoadLevel(0);
        Engine.Frame(FrameTime);
        Engine.Frame(FrameTime);
        Print();
    }

    /// <summary>
    /// One command: `Target.Method [N]` clicks and runs a frame, `wait S` runs S seconds of frames,
    /// a key's name releases it for a frame, `gizmos [Object]` runs the editor's gizmo pass.
    /// </summary>
    public static void Run(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless and a blank line does
        // nothing, not even a print.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // The number is parsed with the invariant culture and must be the only argument; a bad
        // `wait` falls through to the other branches and ends as an unknown command, and a zero or
        // negative time runs no frame.
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // The count is rounded, so `wait 0.5` gives 25 frames, and the loop stops early if a
            // frame quits.
            for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0 && !Engine.quitting; i--)
            {
                Engine.Frame(FrameTime);
            }
        }
        else if (words[0] == "gizmos")
        {
            // An unknown or missing name gives null, so only OnDrawGizmos runs; this branch runs
            // no frame.
            Engine.DrawGizmos(words.Length > 1 ? GameObject.Find(words[1]) : null);
        }
        else if (Enum.TryParse(words[0], out KeyCode key) && Enum.IsDefined(key))
        {
            // The key is seen for this one frame only, because Frame clears the released set at
            // its end.
            Engine.ReleaseKey(key);
            Engine.Frame(FrameTime);
        }
        else if (Click(words))
        {
            // A frame runs whenever a matching method was invoked, even if that method threw.
            Engine.Frame(FrameTime);
        }
        else
        {
            Console.WriteLine("Unknown target or method: " + line);
        }
        Print();
    }

    /// <summary>Calls the public method on the active component whose type name or object name is the target.</summary>
    static bool Click(string[] words)
    {
        // The last dot splits the target from the method, so an object name with dots still works;
        // no dot, or a leading dot, rejects the word.
        int dot = words[0].LastIndexOf('.');
        // Each argument must parse as an int, and any other word becomes null and rejects the
        // whole command.
        object[] args = words.Skip(1).Select(w => int.TryParse(w, out int n) ? (object)n : null).ToArray();
        if (dot <= 0 || args.Contains(null))
        {
            return false;
        }
        string target = words[0].Substring(0, dot);
        foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
        {
            // DeclaredOnly means that methods a component inherits are not found, only those its
            // own class declares.
            MethodInfo method = b.GetType().GetMethod(words[0].Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // The first component found whose type name or object name matches wins, so the level
            // buttons can be clicked by their object names, such as Level3; the parameter count
            // must equal the number of arguments.
            if ((b.GetType().Name == target || b.gameObject.name == target) && method != null && method.GetParameters().Length == args.Length)
            {
                try
                {
                    method.Invoke(b, args);
                }
                catch (TargetInvocationException e)
                {
                    // An exception thrown by the handler is logged, as Engine.Send logs one, and
                    // the click still counts as done.
                    Debug.Log(e.InnerException);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>The active screens under the Canvas and the Btn_ handlers that can be clicked now.</summary>
    static void Print()
    {
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null)
        {
            // Only direct children of the Canvas are listed, and by their own active flag, so a
            // screen under an inactive parent would not be listed.
            Console.WriteLine("[screens] " + string.Join(" ", canvas.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name)));
        }
        // Handlers are listed by type name and Distinct folds duplicates, so a type that several
        // objects carry appears once, while Click also accepts those objects' names.
        Console.WriteLine("[click] " + string.Join(" ", Object.FindObjectsOfType<MonoBehaviour>()
            .SelectMany(b => b.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(m => m.Name.StartsWith("Btn_")).Select(m => b.GetType().Name + "." + m.Name)).Distinct()));
    }

    /// <summary>
    /// Engine.Load runs this builder with activation deferred, so every Awake and OnEnable comes
    /// after all the fields below are set.
    /// </summary>
    static void MainMenuScene()
    {
        GameObject canvas = new GameObject("Canvas");
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound._music = sound.gameObject.AddComponent<AudioSource>();
        sound._sound = sound.gameObject.AddComponent<AudioSource>();
        sound.btnClick = new AudioClip { name = "btnClick" };
        sound.enemyAttack = new AudioClip { name = "enemyAttack" };
        sound.enemyDie = new AudioClip { name = "enemyDie" };
        sound.gameOver = new AudioClip { name = "gameOver" };
        sound.gameCompleted = new AudioClip { name = "gameCompleted" };
        sound.plyrDie = new AudioClip { name = "plyrDie" };
        AdsManager ads = new GameObject("AdsManager").AddComponent<AdsManager>();
        ads.admobInterstitialId = "admob-interstitial-placeholder";
        ads.unityRewardedVideoId = "rewardedVideo";
        GameObject menu = (GameObject)Object.Instantiate(Resources.Load("UI/MainMenu"), Vector3.zero, Quaternion.identity);
        // The menu is parented to the Canvas, so Print lists it among the screens.
        menu.transform.parent = canvas.transform;
    }

    /// <summary>
    /// Level N starts at (100 N, 0, 0) and spawns its waves 30 to 34 units ahead of that, within
    /// the weapon's range, on open ground.
    /// </summary>
    static void GamePlayScene()
    {
        Transform canvas = new GameObject("Canvas").transform;
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<TankMover>();

        EnemyCount enemies = new GameObject("EnemyCount").AddComponent<EnemyCount>();
        // Index 0 is the start for level 0, and the spawn loop below begins at level 1, to match
        // the hidden Level0 button.
        Transform[] starts = new Transform[16];
        for (int level = 0; level < starts.Length; level++)
        {
            starts[level] = new GameObject("Start" + level).transform;
            starts[level].gameObject.AddComponent<DrawGizmos>();
            starts[level].position = new Vector3(100 * level, 0, 0);
        }
        for (int level = 1; level < starts.Length; level++)
        {
            // Element 0 stays null; the slots 1 to 5 sit at x offsets of −16, −8, 0, 8 and 16 with
            // z = 30, so their distance from the start runs from 30 at the centre to √(16² + 30²)
            // = 34 at the ends, within TankMover's range of 100.
            Transform[] spawns = new Transform[6];
            for (int i = 1; i < spawns.Length; i++)
            {
                spawns[i] = new GameObject("Spawn" + level + "_" + i).transform;
                spawns[i].position = starts[level].position + new Vector3(8 * i - 24, 0, 30);
            }
            // These are private fields named level_1 to level_15, set by reflection as the loader
            // would set them.
            Engine.SetField(enemies, "level_" + level, spawns);
        }
        Engine.SetField(enemies, "_player", player.transform);
        Engine.SetField(enemies, "_playerPos", starts);
        // Engine.Asset keeps both enemy builds out of the scene, so they get no Awake or Start
        // until they are instantiated; the dragon is element 0 and the ground enemy element 1.
        enemies._enemy = new[] { Engine.Asset(Dragon), Engine.Asset(GroundEnemy) };

        InGameController round = new GameObject("InGameController").AddComponent<InGameController>();
        round._playerHealth = UIPrefabs.Child<Slider>(canvas, "PlayerHealth");
        round._gameOverPanel = Hidden(canvas, "GameOverPanel");
        round._missionSuccessPanel = Hidden(canvas, "MissionSuccessPanel");
        GameObject pausePanel = Hidden(canvas, "PausePanel");
        // CommanButtons and loading2 get the same pause panel object.
        Engine.SetField(new GameObject("CommanButtons").AddComponent<CommanButtons>(), "_pausedMenu", pausePanel);
        new GameObject("FireMissile").AddComponent<FireMissile>();

        loading2 loading = new GameObject("loading2").AddComponent<loading2>();
        loading.PausePanel = pausePanel;
        // loading2 refers to the very panels the round controller shows, so both scripts act on
        // one set of screens.
        loading.MissionSuccessPanel = round._missionSuccessPanel;
        loading.GameOverPanel = round._gameOverPanel;
        loading.loadingPanel = Hidden(canvas, "LoadingPanel");
        loading._refslider = UIPrefabs.Child<Slider>(loading.loadingPanel.transform, "LoadingBar");
        loading.progressText = UIPrefabs.Child<Text>(loading.loadingPanel.transform, "LoadingText");
    }

    /// <summary>
    /// The object is parented first and then deactivated, so Activate skips it and its components
    /// get no Awake until it is shown.
    /// </summary>
    static GameObject Hidden(Transform parent, string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.transform.parent = parent;
        hidden.SetActive(false);
        return hidden;
    }

    static GameObject Dragon()
    {
        MyDragon dragon = new GameObject("Dragon").AddComponent<MyDragon>();
        dragon.gameObject.AddComponent<Animator>();
        // The dragon's own 4-unit box collider; the 2-unit hit zone below is a separate child
        // collider whose DragonDamageManager points back at the dragon's root.
        dragon.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        dragon.gameObject.AddComponent<Rigidbody>();
        dragon._sldrenemyHealth = UIPrefabs.Child<Slider>(dragon.transform, "HealthBar");
        // The flame starts hidden, so its ThrowFlameAtPlayer does not wake until the dragon shows
        // it.
        dragon.particleFlame = Hidden(dragon.transform, "Flame");
        dragon.particleFlame.AddComponent<ThrowFlameAtPlayer>();
        BoxCollider hitZone = UIPrefabs.Child<BoxCollider>(dragon.transform, "HitZone");
        hitZone.size = new Vector3(2, 2, 2);
        hitZone.gameObject.AddComponent<DragonDamageManager>()._enemyRoot = dragon.gameObject;
        return dragon.gameObject;
    }

    static GameObject GroundEnemy()
    {
        MyEnemy enemy = new GameObject("GroundEnemy").AddComponent<MyEnemy>();
        enemy.gameObject.AddComponent<NavMeshAgent>();
        Animation animation = enemy.gameObject.AddComponent<Animation>();
        // The last clip, run, stays the default one.
        foreach (string clip in new[] { "death", "getHit", "idle1", "hornAttack1", "run" })
        {
            animation.clip = new AnimationClip { name = clip, length = 1 };
            // Each 1-second clip is stored under its own name, so Play or CrossFade with any other
            // name only logs that the clip is missing.
            animation.AddClip(animation.clip, clip);
        }
        enemy.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        return enemy.gameObject;
    }
}
