/*
 * Reads typed commands from standard input and plays the game's scenes one 0.02 s frame at a time,
 * printing what each command did. Main first calls Install, which registers the scene names, the
 * Build handler for sceneLoaded, the quit handler and the display modes, and then loads scene 0,
 * the Menu. Each scene load calls Build, which creates that scene's objects and attaches scripts
 * with Make and Add; Add sets the scripts' private fields by reflection. Run then handles one line
 * at a time, and most commands send a message to a named object and then run one Host.Frame so the
 * scripts react. The shared quit flag, set through Application.quitting, stops both the input loop
 * and any multi-frame command.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Michsky.LSS;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: builds the game's scenes from its own classes, loads scene 0 and plays it
/// from typed commands, one a line.
/// </summary>
public static class Program
{
    /// <summary>
    /// These are the exposed mixer parameter names: the Level's mixer is built with them, each
    /// starting at 0 dB, and State prints them in this order.
    /// </summary>
    static readonly string[] volumes = { "Master", "Music", "SFX", "Wind", "Crystals", "Steps" };
    static bool quit;

    public static void Main()
    {
        Install();
        SceneManager.LoadScene(0);
        string line;
        // The loop ends at end of input, when ReadLine gives null, or after the Quit handler has
        // run.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Gives the stand-in engine the scenes in build order and its display.</summary>
    public static void Install()
    {
        SceneManager.buildOrder = new[] { "Menu", "PlayWait", "Level" };
        // Removing before adding keeps a second Install from registering Build twice, which would
        // build every scene's objects twice.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        Application.quitting -= Quit;
        Application.quitting += Quit;
        Screen.resolutions = new[] { Mode(1280, 720, 60), Mode(1920, 1080, 60), Mode(1920, 1080, 144), Mode(2560, 1440, 144) };
        // The current mode starts as the second entry, 1920 x 1080 at 60 Hz.
        Screen.currentResolution = Screen.resolutions[1];
        quit = false;
    }

    static void Quit()
    {
        Console.WriteLine("Application quit");
        quit = true;
    }

    static Resolution Mode(int width, int height, int refreshRate) =>
        new Resolution { width = width, height = height, refreshRate = refreshRate };

    static GameObject Make(string name, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        // This runs before any script is added, so it wakes nothing yet; the scripts on an
        // inactive object stay asleep until something activates it.
        go.SetActive(active);
        return go;
    }

    /// <summary>Adds a script with the fields a scene sets, given as name, value pairs.</summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        // fields holds name, value pairs, so ("levelName", "Level") sets levelName to "Level". A
        // name the type lacks makes GetField return null and SetValue throw, and an odd count
        // reads past the array.
        for (int i = 0; i < fields.Length; i += 2)
        {
            // NonPublic lets scenes set private serialized fields as well as public ones.
            typeof(T).GetField((string)fields[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, fields[i + 1]);
        }
        return c;
    }

    static AudioSource Sound(string name, string tag = "Untagged") => Add<AudioSource>(Make(name, tag));

    /// <summary>
    /// Each clip carries only a name, which Show prints as the last one-shot.
    /// </summary>
    static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToArray();

    static GameObject[] Children(GameObject parent, params string[] names) => names.Select(n =>
    {
        var child = Make(n);
        // The child is listed under the parent's transform, so scripts can reach it through
        // childCount and GetChild.
        child.transform.SetParent(parent.transform);
        return child;
    }).ToArray();

    static void Build(Scene scene)
    {
        Console.WriteLine("Scene " + scene.name);
        // Menu and PlayWait get one object each; any other name, which here means Level, gets the
        // full level.
        if (scene.name == "Menu")
        {
            Add<LevelToLoad>(Make("Play"), "levelName", "Level");
        }
        else if (scene.name == "PlayWait")
        {
            var loader = Make("Loader");
            Add<LoadingScreenManager>(loader);
            Add<LoadLevel>(loader);
        }
        else
        {
            BuildLevel();
        }
    }

    static void BuildLevel()
    {
        // Objects join Host.objects in creation order. After Build returns, their scripts wake in
        // that order, sorted only by DefaultExecutionOrder, so the player's scripts wake before
        // those created below.
        var player = Make("Player", "Player");
        player.transform.position = new Vector3(0, 1, 0);
        // PlayerCollider finds this collider through the Player tag, and enter, stay and hit hand
        // it to the zones.
        Add<Collider>(player);
        var movement = Add<SS_Movement>(player);
        var character = Add<CharacterMovement>(player);
        // Steps play from the player's own source, while crystal sounds play from a separate
        // object.
        Add<PlayerAudioController>(player, "steps", Clips("Step1", "Step2", "Step3"), "crystals", Clips("Crystal1", "Crystal2"),
            "stepsSource", Add<AudioSource>(player), "cristalSource", Sound("CrystalSound"));
        Add<Camera>(Make("Camera", "MainCamera")).transform.position = new Vector3(0, 2, -5);
        Add<SS_FollowPlayer>(Make("Listener"));

        Add<SS_MusicManager>(Make("MusicManager", "MusicManager"), "instruments", new[] { Sound("Drums"), Sound("Bass"), Sound("Melody") });
        // These two sources start playing now, before any script in the level wakes.
        Sound("Wind", "Wind").Play();
        Sound("Area", "AreaSound").Play();
        Add<AddTrack>(Make("Track1"));
        Add<AddTrack>(Make("Track2"));

        // The timer object starts inactive. The Chronometer writes to the text on it, and the
        // PauseController is handed the same object.
        var timer = Make("Timer", active: false);
        Add<Chronometer>(Make("Chronometer"), "textTime", Add<TMP_Text>(timer));
        var pauseMenu = Make("PauseMenu");
        Add<MenuPauseGUI>(pauseMenu, "player", movement, "characterMovement", character, "menuPauseGUI", Make("PausePanel"),
            "optiosMenu", Make("OptionsPanel", active: false), "areas", new List<AudioSource>());
        Add<PauseController>(Make("Pause"), "menuPauseGUI", pauseMenu, "timer", timer);

        var settings = Make("Settings");
        Add<SS_MixerController>(settings, "audioMixer", new AudioMixer(volumes));
        Add<ResolutionControl>(settings, "resolutionDropdown", Add<TMP_Dropdown>(settings));
        Add<SS_DeathArea>(Make("DeathArea"), "menuPauseGUI", Make("FallMenu", active: false));

        var medals = Make("Medals");
        // Each medal gets three thresholds, with gold the lowest: 1, 2 and 3.
        Add<RailgunCounter>(medals, "maxRailgunGold", 1u, "maxRailgunSilver", 2u, "maxRailgunBroze", 3u);
        Add<GrapplingCounter>(medals, "maxGrapplingGold", 1u, "maxGrapplingSilver", 2u, "maxGrapplingBroze", 3u);
        // These three condictions are the scripts that State asks for gold, silver and bronze.
        Add<WinCrystal>(Make("Crystal"), "winScreen", Make("WinScreen", active: false),
            "firstCondiction", Add<ChronometerMetric>(medals, "maxTimeGold", 60u, "maxTimeSilver", 90u, "maxTimeBroze", 120u),
            "secondCondiction", Add<FallCounter>(medals, "maxFallsGold", 0u, "maxFallsSilver", 1u, "maxFallsBroze", 3u),
            "thirdCondiction", Add<BothGrappedMetrics>(medals, "maxRailgunGrappedGold", 2u, "maxRailgunGrappedSilver", 4u, "maxRailgunGrappedBroze", 6u));

        Add<SS_NodeController>(Make("NodeController"), "nodes", new[] { Make("Node1"), Make("Node2") });
        Add<SS_FK_Node>(Make("NodePad"), "rotateInAxis", XYZ.Y);
        Add<SS_FK_NodeChange>(Make("NodeSwitch"));
        var blocks = Make("Blocks");
        // Ramp is Block value 1, so it selects blocks[1], the "Ramp" child, following the enum's
        // order.
        Add<SS_BlockController>(blocks, "block", Block.Ramp, "setRotation", new Vector3(0, 90, 0), "blocks", Children(blocks, "Cube", "Ramp", "Bridge"));
        Add<SS_FinalCheck>(Make("Plate"), "objectToActive", Make("Door", active: false));
        Add<SS_Helice>(Make("Propeller"), "rotationSpeed", 90f);
        var mushrooms = Make("Mushrooms");
        Children(mushrooms, "Mushroom1", "Mushroom2", "Mushroom3");
        Add<SetasGrowing>(mushrooms);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same in every locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Value tries int, then bool, then a comma-separated Vector3, then float. For example, "3"
    /// gives 3, "true" gives true, "1,2,3" gives (1, 2, 3) and "0.5" gives 0.5f. "1,2" throws
    /// IndexOutOfRangeException, which Run reports as a missing argument.
    /// </summary>
    static object Value(string s) =>
        int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i
        : bool.TryParse(s, out var b) ? b
        : s.Contains(',') ? new Vector3(F(s.Split(',')[0]), F(s.Split(',')[1]), F(s.Split(',')[2]))
        : F(s);

    /// <summary>
    /// This searches every loaded object, inactive ones included. An unknown name throws
    /// ArgumentException, whose message Run prints.
    /// </summary>
    static GameObject Find(string name) =>
        Host.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("No object " + name);

    /// <summary>
    /// The result is null when no active object has the Player tag, as in the Menu scene, and the
    /// zones then receive null.
    /// </summary>
    static Collider PlayerCollider() => GameObject.FindGameObjectWithTag("Player")?.GetComponent<Collider>();

    static void Frames(float seconds, Action each)
    {
        // The frame count is seconds / 0.02 rounded, so 1 gives 50 frames. each runs before every
        // frame, and the loop stops early once quit is set.
        for (int i = 0; i < Math.Round(seconds / 0.02f) && !quit; i++)
        {
            each();
            Host.Frame(0.02f);
        }
    }

    /// <summary>Runs one command and prints what it did.</summary>
    public static void Run(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless and a blank line does
        // nothing.
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        try
        {
            switch (a[0])
            {
                case "wait":
                    Frames(F(a[1]), () => { });
                    Console.WriteLine("Waited " + a[1] + " s");
                    break;
                case "press":
                    // The key is released only within this one frame, so Input.GetKeyUp reports it
                    // for that frame alone. A name that is not a KeyCode member throws
                    // ArgumentException.
                    Host.Frame(0.02f, Enum.Parse<KeyCode>(a[1]));
                    Console.WriteLine("Released " + a[1]);
                    break;
                case "enter":
                    Find(a[1]).SendMessage("OnTriggerEnter", PlayerCollider());
                    Host.Frame(0.02f);
                    Console.WriteLine("Entered " + a[1]);
                    break;
                case "stay":
                    var zone = Find(a[1]);
                    // OnTriggerStay is sent before each frame of the stay.
                    Frames(F(a[2]), () => zone.SendMessage("OnTriggerStay", PlayerCollider()));
                    Console.WriteLine("Stayed in " + a[1] + " for " + a[2] + " s");
                    break;
                case "hit":
                    Find(a[1]).SendMessage("OnCollisionEnter", new Collision { transform = PlayerCollider()?.transform });
                    Host.Frame(0.02f);
                    Console.WriteLine("Hit " + a[1]);
                    break;
                case "move":
                    // The position is set without running a frame.
                    Find(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4]));
                    Console.WriteLine("Moved " + a[1]);
                    break;
                case "click":
                    // The optional third word is parsed by Value. Behaviour.Call later converts it
                    // to the method's parameter type.
                    Find(a[1]).SendMessage(a[2], a.Length > 3 ? Value(a[3]) : null);
                    Console.WriteLine("Clicked " + a[1] + " " + a[2]);
                    break;
                case "pref":
                    // A value containing '.' is saved as a float and any other value as an int:
                    // "2" is saved as the int 2, "0.5" as the float 0.5.
                    if (a[2].Contains('.')) PlayerPrefs.SetFloat(a[1], F(a[2]));
                    else PlayerPrefs.SetInt(a[1], int.Parse(a[2]));
                    Console.WriteLine("Saved " + a[1] + " = " + a[2]);
                    break;
                case "show":
                    Show(Find(a[1]));
                    break;
                case "state":
                    State();
                    break;
                default:
                    Console.WriteLine("Unknown command " + a[0]);
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            // IndexOutOfRangeException comes from reading a[n] past the words typed.
            Console.WriteLine(e is IndexOutOfRangeException ? "Missing argument to " + a[0] : e.Message);
        }
    }

    static void Show(GameObject go)
    {
        var t = go.transform;
        Console.WriteLine($"{go.name}: active {go.activeSelf}, position {t.position}, rotation {t.eulerAngles}, scale {t.localScale}");
        foreach (var c in go.GetComponents<Component>())
        {
            if (c is TMP_Text text) Console.WriteLine("  text " + text.text);
            if (c is TMP_Dropdown d) Console.WriteLine($"  dropdown [{string.Join(", ", d.options)}], chosen {d.value}: {d.captionText}");
            if (c is AudioSource s)
            {
                Console.WriteLine($"  audio playing {s.isPlaying}, paused {s.paused}, muted {s.mute}, pitch {s.pitch:F2}, volume {s.volume:F2}, last one-shot {s.lastOneShot?.name}");
            }
        }
    }

    static void State()
    {
        Console.WriteLine($"Scene {SceneManager.GetActiveScene().name}, timeScale {Time.timeScale}, cursor {Cursor.lockState} visible {Cursor.visible}");
        Console.WriteLine($"Chronometer {Chronometer.time:F3} s, falls {FallCounter.countFalls}, screen {Screen.currentResolution} full screen {Screen.fullScreen}");
        // This takes the first SS_MixerController among the loaded objects; outside the Level
        // there is none, so no mixer line is printed.
        var mixer = Host.objects.Select(o => o.GetComponent<SS_MixerController>()).FirstOrDefault(m => m != null)?.audioMixer;
        if (mixer != null)
        {
            // A name the mixer lacks is printed without a value.
            Console.WriteLine("Mixer " + string.Join(", ", volumes.Select(v => mixer.GetFloat(v, out var db) ? $"{v} {db:F2} dB" : v)));
        }
        if (WinCrystal.instance != null)
        {
            var crystal = WinCrystal.instance;
            foreach (var m in new[] { crystal.firstCondiction, crystal.secondCondiction, crystal.thirdCondiction })
            {
                Console.WriteLine($"{m.GetType().Name}: gold {m.CheckGold()}, silver {m.CheckSilver()}, bronze {m.CheckBronze()}");
            }
        }
    }
}
