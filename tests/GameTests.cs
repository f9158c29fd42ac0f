/*
 * Drives the game's scenes through text commands passed to Program.Run, then checks the results
 * through named objects in Host.objects, static counters and Unity's global settings. Each fact
 * starts from the constructor's reset, and most then call Level, which loads the level and runs
 * one frame so its scripts have started before the test acts. Time-dependent checks advance the
 * clock with Host.Frame or "wait" commands and compare against Chronometer.time. Objects are
 * looked up by name, so renaming a scene object breaks the lookup before any assertion runs.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Plays the example's scenes, built from the game's classes, through the example's commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every fact, so this reset runs before each one.
    /// Time.timeScale goes back to 1 because a test can end paused at 0, as the timer-hiding test
    /// does.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Program.Install();
    }

    /// <summary>
    /// Commands run in the order given, so each one sees the state the previous one left.
    /// </summary>
    static void Play(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    /// <summary>
    /// First throws when no object has the name. When names repeat, it returns the earliest in
    /// Host.objects.
    /// </summary>
    static GameObject Obj(string name) => Host.objects.First(o => o.name == name);
    static T Get<T>(string name) => Obj(name).GetComponent<T>();
    /// <summary>
    /// The order is gold, silver, bronze, which matches the expected arrays built in AssertTiers.
    /// </summary>
    static bool[] Tiers(MedalAction medal) => new[] { medal.CheckGold(), medal.CheckSilver(), medal.CheckBronze() };

    /// <summary>Loads the level and runs its first frame, in which its scripts start.</summary>
    static void Level()
    {
        SceneManager.LoadScene("Level");
        Host.Frame(0.02f);
    }

    [Fact]
    public void TimerIsHiddenWithoutTheSettingAndCountsInMinutesSecondsAndMilliseconds()
    {
        Level();
        Assert.False(Obj("Timer").activeSelf);
        // The hidden timer still holds its zero text in minutes, seconds and milliseconds.
        Assert.Equal("0:00.000", Get<TMP_Text>("Timer").text);
        PlayerPrefs.SetInt("UseTimer", 1);
        Level();
        // 61.0455 seconds reads as 1:01.045: one minute, two-digit seconds and three-digit
        // milliseconds.
        Host.Frame(61.0455f);
        Assert.True(Obj("Timer").activeSelf);
        Assert.Equal("1:01.045", Get<TMP_Text>("Timer").text);
        // Subtracting the current clock makes this frame land the timer on exactly 75.4321
        // seconds, whatever it already showed.
        Host.Frame(75.4321f - Chronometer.time);
        Assert.Equal("1:15.432", Get<TMP_Text>("Timer").text);
    }

    [Fact]
    public void LevelToLoadGoesThroughTheLoadingScreenToTheLevel()
    {
        SceneManager.LoadScene(0);
        Play("click Play LoadLevel");
        // The click loads the loading scene first. The level itself only becomes active after the
        // next short wait.
        Assert.Equal("PlayWait", SceneManager.GetActiveScene().name);
        Play("wait 0.02");
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EscapePausesTimePlayerCursorAndSoundsAndEscapeAgainResumes()
    {
        Level();
        var sounds = new[] { "Drums", "Wind", "Area" }.Select(Get<AudioSource>).ToArray();
        Play("press Escape", "wait 0.1");
        float time = Chronometer.time;
        Assert.Equal(0, Time.timeScale);
        // Pausing must disable both movement components on the player, not just one.
        Assert.False(Get<SS_Movement>("Player").enabled || Get<CharacterMovement>("Player").enabled);
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        Assert.All(sounds, s => Assert.False(s.isPlaying));
        Play("wait 0.1");
        // Another 0.1 seconds while paused must leave the clock frozen at the value read after the
        // pause.
        Assert.Equal(time, Chronometer.time);

        Play("press Escape", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Chronometer.time > time);
        Assert.True(Get<SS_Movement>("Player").enabled && Get<CharacterMovement>("Player").enabled);
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
        Assert.All(sounds, s => Assert.True(s.isPlaying));
    }

    [Fact]
    public void PauseMenuButtonsSwapPanelsRestartQuitAndGoToTheMenu()
    {
        Level();
        Play("press Escape", "click PauseMenu Options");
        Assert.Equal((false, true), (Obj("PausePanel").activeSelf, Obj("OptionsPanel").activeSelf));
        Play("click PauseMenu CloseOptions");
        Assert.Equal((true, false), (Obj("PausePanel").activeSelf, Obj("OptionsPanel").activeSelf));
        // Two Escape presses with the options open end on the pause panel with the options closed
        // again.
        Play("click PauseMenu Options", "press Escape", "press Escape");
        Assert.Equal((true, false), (Obj("PausePanel").activeSelf, Obj("OptionsPanel").activeSelf));

        var player = Obj("Player");
        // Restart reloads the level, which destroys the old Player, so Unity's overloaded ==
        // reports the held reference as null.
        Play("click PauseMenu Restart", "wait 0.04");
        Assert.True(player == null);
        // A restart from the paused menu must also set the time scale back to 1.
        Assert.Equal(("Level", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));

        bool quit = false;
        Action onQuit = () => quit = true;
        // Exit is detected through Application.quitting. The handler is removed again so it does
        // not outlive this fact.
        Application.quitting += onQuit;
        Play("press Escape", "click PauseMenu Exit", "click PauseMenu Menu");
        Application.quitting -= onQuit;
        Assert.True(quit);
        // Menu returns to build index 0 with time running again.
        Assert.Equal((0, 1f), (SceneManager.GetActiveScene().buildIndex, Time.timeScale));
    }

    [Fact]
    public void HittingTheDeathAreaPutsThePlayerBackAndCountsAFall()
    {
        Level();
        // The player is first moved well away from the spawn, so the check proves the death area
        // reset the position.
        Play("move Player 5 -20 3", "hit DeathArea");
        Assert.Equal(new Vector3(0, 1, 0), Obj("Player").transform.position);
        Assert.Equal(1u, FallCounter.countFalls);
    }

    [Fact]
    public void EachTrackTriggerAddsTheNextInstrumentOnce()
    {
        Level();
        var instruments = new[] { "Drums", "Bass", "Melody" }.Select(Get<AudioSource>).ToArray();
        Assert.All(instruments, s => Assert.True(s.isPlaying));
        // All three sources play from the start, but only Drums is audible. Bass and Melody are
        // muted until their triggers.
        Assert.Equal(new[] { false, true, true }, instruments.Select(s => s.mute));
        // Entering Track1 twice unmutes only Bass, so a repeated trigger does not skip ahead to
        // Melody.
        Play("enter Track1", "enter Track1");
        Assert.Equal(new[] { false, false, true }, instruments.Select(s => s.mute));
        Play("enter Track2");
        Assert.Equal(new[] { false, false, false }, instruments.Select(s => s.mute));
    }

    [Fact]
    public void MedalTiersPassAtOrBelowTheirLimitsAndTheCrystalShowsTheWinScreen()
    {
        Level();
        var crystal = WinCrystal.instance;
        // Time limits are 60, 90 and 120 seconds, reached by advancing frames. The values run in
        // ascending order because the clock cannot go back.
        AssertTiers(crystal.firstCondiction, v => Host.Frame(v - Chronometer.time), 60, 90, 120);
        AssertTiers(crystal.secondCondiction, v => FallCounter.countFalls = v, 0, 1, 3);
        // Railgun is held at 1 and grappling at v - 1, so the two counts add up to the value under
        // test. For example, 4 gives 1 and 3.
        AssertTiers(crystal.thirdCondiction, v => (RailgunCounter.countRailgun, GrapplingCounter.countGrappling) = (1, v - 1), 2, 4, 6);
        Play("enter Crystal");
        Assert.True(Obj("WinScreen").activeSelf);
    }

    static void AssertTiers(MedalAction medal, Action<uint> set, uint gold, uint silver, uint bronze)
    {
        // Each limit is tried, plus one value past bronze. With fall limits 0, 1 and 3, a value of
        // 1 fails gold but passes silver and bronze, and 4 fails all three.
        foreach (var value in new[] { gold, silver, bronze, bronze + 1 })
        {
            set(value);
            Assert.Equal(new[] { value <= gold, value <= silver, value <= bronze }, Tiers(medal));
        }
    }

    [Fact]
    public void SavedVolumesApplyAtStartAndSlidersSetDecibels()
    {
        // Each pair is a PlayerPrefs key and the mixer parameter it feeds.
        var saved = new[] { ("GeneralVolume", "Master"), ("MusicVolume", "Music"), ("SFXVolume", "SFX"),
            ("WindVolume", "Wind"), ("StepsVolume", "Steps"), ("CrystalVolume", "Crystals") };
        // The six saved volumes are 0.1 through 0.6, so each parameter expects a different level.
        for (int i = 0; i < saved.Length; i++) PlayerPrefs.SetFloat(saved[i].Item1, 0.1f * (i + 1));
        Level();
        var mixer = Get<SS_MixerController>("Settings").audioMixer;
        for (int i = 0; i < saved.Length; i++)
        {
            mixer.GetFloat(saved[i].Item2, out var db);
            // A linear volume becomes decibels as 20·log10(v). For example, 0.1 gives -20 dB and
            // 0.5 gives about -6.02 dB.
            Assert.Equal(20 * Math.Log10(0.1 * (i + 1)), db, 0.001);
        }
        Play("click Settings SetMusicVolume 0.5");
        Assert.True(mixer.GetFloat("Music", out var music));
        Assert.Equal(-6.02, music, 0.01);
    }

    [Fact]
    public void OnlySavedVolumesApplyAndAnUnexposedNameChangesNothing()
    {
        PlayerPrefs.SetFloat("MusicVolume", 0.1f);
        Level();
        var controller = Get<SS_MixerController>("Settings");
        // Only the music volume was saved, so Master keeps 0 dB.
        Assert.True(controller.audioMixer.GetFloat("Master", out var master) && master == 0);
        // The replacement mixer exposes only "Master". Setting the crystal volume must neither add
        // a "Crystals" parameter nor change Master.
        controller.audioMixer = new AudioMixer("Master");
        controller.SetCrystalVolume(0.5f);
        Assert.False(controller.audioMixer.GetFloat("Crystals", out _));
        Assert.True(controller.audioMixer.GetFloat("Master", out master) && master == 0);
    }

    [Fact]
    public void ResolutionDropdownListsTheCurrentRefreshRateAndSetsTheChosenMode()
    {
        Level();
        var dropdown = Get<TMP_Dropdown>("Settings");
        // Options are listed as "width x height", and the dropdown starts on the entry for the
        // current mode.
        Assert.Equal(new[] { "1280 x 720", "1920 x 1080" }, dropdown.options);
        Assert.Equal(1, dropdown.value);
        Play("click Settings SetFullScreen true", "click Settings SetResolution 0");
        Assert.Equal((1280, 720, true), (Screen.currentResolution.width, Screen.currentResolution.height, Screen.fullScreen));
    }

    [Fact]
    public void NoMatchingScreenModeLeavesTheFirstEntry()
    {
        // 1600 x 900 matches no listed mode, so the dropdown keeps index 0.
        Screen.currentResolution = new Resolution { width = 1600, height = 900, refreshRate = 60 };
        Level();
        Assert.Equal(0, Get<TMP_Dropdown>("Settings").value);
    }

    [Fact]
    public void FootstepsWaitForTheirCooldownAndTheCrystalSoundPlaysWhereGiven()
    {
        Level();
        var steps = Get<PlayerAudioController>("Player").stepsSource;
        Play("click Player PlayWalking");
        // At level start the step cooldown has not passed, so the first walking step plays
        // nothing. After 0.16 seconds a step does play.
        Assert.Null(steps.lastOneShot);
        Play("wait 0.16", "click Player PlayWalking");
        Assert.NotNull(steps.lastOneShot);
        // The recorded sound is cleared so the running call right after is judged on its own. It
        // also waits for the cooldown.
        steps.lastOneShot = null;
        Play("click Player PlayRunning");
        Assert.Null(steps.lastOneShot);
        // The argument is a position: the crystal sound object moves there and then plays.
        Play("click Player PlayCrystal 1,2,3");
        Assert.Equal(new Vector3(1, 2, 3), Obj("CrystalSound").transform.position);
        Assert.NotNull(Get<AudioSource>("CrystalSound").lastOneShot);
    }

    [Fact]
    public void SecondCopiesOfTheSingletonsGoAsTheirCommentsSay()
    {
        Level();
        var audio = new GameObject("Audio2");
        audio.AddComponent<PlayerAudioController>();
        var crystal = new GameObject("Crystal2");
        crystal.AddComponent<WinCrystal>();
        // This frame runs the new copies' start-up. The duplicate audio controller destroys its
        // whole object, while the duplicate crystal removes only its component.
        Host.Frame(0.02f);
        Assert.True(audio == null);
        Assert.True(crystal != null && crystal.GetComponent<WinCrystal>() == null);
        Assert.Same(Get<PlayerAudioController>("Player"), PlayerAudioController.instance);
    }

    [Fact]
    public void NodePadTurnsTheCurrentNodeAndTheSwitchGoesToTheNextThenBackToTheFirst()
    {
        Level();
        // One second on the pad turns Node1 by 40 degrees, so 0.5 seconds gives 20.
        Play("stay NodePad 1");
        Assert.Equal(40, Obj("Node1").transform.eulerAngles.y, 0.01);
        Play("enter NodeSwitch", "stay NodePad 0.5");
        Assert.Equal(20, Obj("Node2").transform.eulerAngles.y, 0.01);
        // The second switch wraps back to Node1. Its turn adds to the earlier 40 degrees, giving
        // 40 + 20 = 60.
        Play("enter NodeSwitch", "stay NodePad 0.5");
        Assert.Equal(60, Obj("Node1").transform.eulerAngles.y, 0.01);
    }

    [Fact]
    public void OnlyTheChosenBlockIsActiveAtTheSetRotation()
    {
        Level();
        // Only the chosen block is active, and the parent holding all three carries the 90-degree
        // turn.
        Assert.Equal(new[] { false, true, false }, new[] { "Cube", "Ramp", "Bridge" }.Select(n => Obj(n).activeSelf));
        Assert.Equal(90, Obj("Blocks").transform.eulerAngles.y, 0.01);
    }

    [Fact]
    public void PlateSinksJustPastItsDepthStopsAndTurnsOnItsTarget()
    {
        Level();
        Play("enter Plate", "wait 1");
        float y = Obj("Plate").transform.position.y;
        // After one second the plate sits slightly below its stop depth, in the range -0.0601 to
        // -0.081, and the door is on.
        Assert.InRange(y, -0.081f, -0.0601f);
        Assert.True(Obj("Door").activeSelf);
        Play("wait 1");
        // A further second must not move the plate at all, so sinking has stopped.
        Assert.Equal(y, Obj("Plate").transform.position.y);
    }

    [Fact]
    public void PropellerTurnsItsSpeedInDegreesASecond()
    {
        Level();
        Play("wait 1");
        // One second at a speed of 90 gives 90 degrees.
        Assert.Equal(90, Obj("Propeller").transform.eulerAngles.y, 0.01);
    }

    [Fact]
    public void MushroomsStayHiddenUntilTheyGrowToFullSizeInASecondAndStop()
    {
        Level();
        Play("wait 0.5");
        var mushroom = Obj("Mushroom3").transform;
        // Half a second without StartGrowing leaves the mushroom at zero scale.
        Assert.Equal(Vector3.zero, mushroom.localScale);
        Play("click Mushrooms StartGrowing", "wait 2");
        // Two seconds after StartGrowing, the scale sits near 1. It reached full size and did not
        // keep growing.
        Assert.InRange(mushroom.localScale.y, 0.98f, 1.03f);
    }

    [Fact]
    public void ListenerFollowsTheMainCamera()
    {
        Level();
        Play("move Camera 1 2 3", "wait 0.02");
        Assert.Equal(new Vector3(1, 2, 3), Obj("Listener").transform.position);
    }

    [Fact]
    public void PauseHidesTheTimerOnlyWhenUseTimerIsOne()
    {
        PlayerPrefs.SetInt("UseTimer", 0);
        Level();
        Play("press Escape");
        // With UseTimer at 0, the timer stays hidden whether or not the game is paused.
        Assert.False(Obj("Timer").activeSelf);
        PlayerPrefs.SetInt("UseTimer", 1);
        Level();
        Play("press Escape");
        Assert.False(Obj("Timer").activeSelf);
        Play("press Escape");
        Assert.True(Obj("Timer").activeSelf);
        // Resuming with the button restores the timer just as a second Escape does.
        Play("press Escape", "click PauseMenu Resume", "wait 0.02");
        Assert.True(Obj("Timer").activeSelf);
        Play("press Escape");
        Assert.False(Obj("Timer").activeSelf);
    }

    [Fact]
    public void CountersRestartAtZeroWhenTheirSceneLoadsAgain()
    {
        Level();
        // The chained assignment sets all three counters to 5. Reloading the level must zero each
        // of them.
        FallCounter.countFalls = RailgunCounter.countRailgun = GrapplingCounter.countGrappling = 5;
        Level();
        Assert.Equal(new uint[] { 0, 0, 0 }, new[] { FallCounter.countFalls, RailgunCounter.countRailgun, GrapplingCounter.countGrappling });
    }

    [Fact]
    public void TriggerMedalAnswersItsFlagForEveryTier()
    {
        // The medal is built without loading a scene. isTriggered is static, so the test sets it
        // directly.
        var medal = new GameObject("Trigger").AddComponent<TriggerMedal>();
        foreach (var flag in new[] { false, true })
        {
            TriggerMedal.isTriggered = flag;
            Assert.Equal(new[] { flag, flag, flag }, Tiers(medal));
        }
    }
}
