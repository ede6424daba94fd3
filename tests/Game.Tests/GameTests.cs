/*
 * Drives the game's scripts through the host's scenes and commands with xUnit. Each test checks
 * its outcome by which objects are active, the lines written to the captured console, PlayerPrefs
 * keys and the loaded build index. The scripts share static state (HpController.count, Typer.Go,
 * Trigger2.fail, Gameplay.clearedpoint, PlayerPrefs and the time scale), which the constructor
 * resets before restarting the host at the menu. Because that state is shared, the assembly
 * attribute turns off parallel runs. Time passes only through commands, in frames of 0.02 game
 * seconds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the host's own scenes through the scripts, as the host's commands do.</summary>
public class GameTests
{
    /// <summary>
    /// Console.SetOut sends every Debug.Log here, so the ad, sound, vibrate and scene lines can be
    /// counted.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each test, but static fields and PlayerPrefs outlive it, so
    /// they are reset here. The writer is set before Host.Start so that the menu's load line lands
    /// in this test's log.
    /// </summary>
    public GameTests()
    {
        HpController.count = 0;
        Typer.Go = false;
        Trigger2.fail = false;
        Gameplay.clearedpoint = true;
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Console.SetOut(log);
        Host.Start();
    }

    /// <summary>
    /// Commands go straight to Host.Run, so a failing command throws and fails the test; Main would
    /// only print it.
    /// </summary>
    static void Run(params string[] commands) => Array.ForEach(commands, Host.Run);

    /// <summary>
    /// LoadScene only marks the index. This frame then loads the scene at its end and runs one
    /// frame of it, so the new scene's Start methods have run on return.
    /// </summary>
    static void Load(int index)
    {
        SceneManager.LoadScene(index);
        Engine.Frame();
    }

    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Counts the lines that begin with "Ad: " followed by the placement. Because this is a prefix
    /// test, "video" does not match "rewardedVideo", and a call with no placement counts every ad.
    /// </summary>
    int Ads(string placement = "") => log.ToString().Split('\n').Count(line => line.StartsWith("Ad: " + placement));

    static Transform Followed() => Object.FindObjectOfType<RCCCarCamera>().playerCar;

    [Fact]
    public void MenuPanels()
    {
        Run("play_button");
        Assert.True(Shown("levelselections") && !Shown("menu"));
        Run("back_button");
        Assert.True(Shown("menu") && !Shown("levelselections"));
        Assert.Equal(1, Ads("video"));
        Run("rate_button");
        Assert.True(Shown("help"));
        Run("back_help");
        Assert.True(Shown("menu") && !Shown("help"));
    }

    [Fact]
    public void ExitDialog()
    {
        Run("exit_button");
        Assert.True(Shown("Exit") && !Shown("menu"));
        Assert.Equal(1, Ads("rewardedVideo"));
        Run("No_button_exit");
        Assert.True(Shown("menu") && !Shown("Exit"));
        Run("exit_button", "yes_button_exit");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void LevelSelection()
    {
        // A wait of 2.9 s is 145 frames. The load panel is expected at 3 s, and scene 2 at 8 s.
        Run("level1selected", "wait 2.9");
        Assert.False(Shown("load"));
        Run("wait 0.1");
        Assert.True(Shown("load"));
        Assert.Equal(1, Ads());
        Run("wait 4.9");
        Assert.Equal(1, Application.loadedLevel);
        Run("wait 0.1");
        Assert.Equal(2, Application.loadedLevel);

        // Restarting the host keeps PlayerPrefs, and no level has been cleared, so level 2 shows
        // its lock.
        Host.Start();
        Run("level2selected");
        Assert.True(Shown("Lock"));
        Run("wait 2");
        Assert.False(Shown("Lock"));
        Run("wait 7");
        Assert.Equal(1, Application.loadedLevel);

        for (int level = 16; level <= 20; level++)
        {
            Host.Start();
            Run("level" + level + "selected");
            Assert.Equal(level, Application.loadedLevel);
        }
    }

    [Fact]
    public void IntroStartsThePlayerCar()
    {
        Load(3);
        GameObject car = GameObject.FindGameObjectWithTag("Player");
        Assert.False(car.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.False(Shown("controls") || Shown("parking"));
        // Engine clears Tap after OnGUI, so only one frame's GUI sees the tap.
        Run("tap 700 350", "wait 0.02");
        Assert.True(car.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.True(Shown("controls") && Shown("parking"));
        Run("drive 10", "wait 0.5");
        Assert.Equal(0, car.transform.position.z);
        Run("wait 1");
        Assert.True(car.transform.position.z > 0);

        Load(3);
        Run("wait 4");
        // The briefing's 62 letters at 0.05 s each take about 3.1 s to type. After that, the only
        // button drawn is the start button, and 740, 420 lies inside it (720 to 780 across, 408 to
        // 466 down).
        Assert.Equal(new[] { "button (720, 408, 60x58)" }, Engine.Drawn.Where(drawn => drawn.StartsWith("button")));
        Run("tap 740 420", "wait 0.02");
        Assert.True(Shown("controls") && !Typer.Go);
    }

    [Fact]
    public void TimerCountsDownAndFailsAtZero()
    {
        Load(2);
        Gameplay gameplay = Object.FindObjectOfType<Gameplay>();
        // The format is minutes, seconds and hundredths, so this means 249.98 s are left.
        Assert.Equal("04:09:98", gameplay.textTime);
        // After 199 s, 50.98 s are left and there is no suspense sound; 1.1 s later, 49.88 s are
        // left and it shows.
        Run("wait 199");
        Assert.False(Shown("Suspensesound"));
        Run("wait 1.1");
        Assert.StartsWith("00:49:", gameplay.textTime);
        Assert.True(Shown("Suspensesound"));
        // 49.5 s more leave 0.38 s, so the level has not failed yet; 1.5 s more run the clock out.
        Run("wait 49.5");
        Assert.False(Shown("failedlevel"));
        Run("wait 1.5");
        Assert.True(Shown("failedlevel"));
        Assert.Equal(1, Ads());
    }

    [Fact]
    public void HitsTakeHealthAndEmptyHealthFails()
    {
        Load(2);
        Run("hit");
        // One hit takes health from 1 to 0.9, so ten hits empty it, but the failure panel is
        // expected only after a further wait.
        Assert.Equal(0.9f, Object.FindObjectOfType<UnityEngine.UI.Slider>().value, 4);
        Assert.Contains("Vibrate", log.ToString());
        for (int i = 0; i < 9; i++)
            Run("hit");
        Assert.False(Shown("failedlevel"));
        Run("wait 1");
        Assert.True(Shown("failedlevel"));
    }

    [Fact]
    public void ParkingEveryVehicleClearsAndUnlocksTheNextLevel()
    {
        // Scene 2 has three vehicles. Each park is 55 frames; HpController counts once Temphealth
        // reaches 1.04, about 52 frames in, and the leftover is too small for a second count, so
        // each park adds one.
        Run("level1selected", "wait 8", "park 1.1", "park 1.1", "park 1.1", "wait 1.1");
        Assert.True(Shown("clearlevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("mission1"));
        Assert.Equal(2, Ads("video"));
        // mission1 now holds 1, which unlocks level 2; it loads as scene 3 after 8 s.
        Run("menu_button", "level2selected", "wait 8");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void FailZoneFailsAndAClearedOrFailedLevelStaysSo()
    {
        Load(2);
        Run("enter", "wait 1");
        Assert.True(Shown("failedlevel"));
        Assert.Equal(1, Ads("rewardedVideo"));

        Load(2);
        // The level clears after three parks; the fail zone, ten hits and a wait past the 250 s
        // clock must not turn it into a failure.
        Run("park 1.1", "park 1.1", "park 1.1", "enter", "wait 1.1", "hit", "hit", "hit", "hit", "hit", "hit", "hit", "hit", "hit", "hit", "wait 251");
        Assert.True(Shown("clearlevel") && !Shown("failedlevel") && !Shown("Suspensesound"));
        Assert.Equal(2, Ads());

        Load(3);
        Run("wait 249.9", "park 1.1", "wait 1.1");
        Assert.True(Shown("failedlevel") && !Shown("clearlevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("mission2"));
    }

    [Fact]
    public void PauseResumeRestartMenuAndNext()
    {
        Load(2);
        Gameplay gameplay = Object.FindObjectOfType<Gameplay>();
        Run("pause_button");
        Assert.True(Shown("pause"));
        Assert.Equal(1, Ads("video"));
        string paused = gameplay.textTime;
        Run("wait 1");
        Assert.Equal(paused, gameplay.textTime);
        Run("resume_button", "wait 1");
        Assert.False(Shown("pause"));
        Assert.NotEqual(paused, gameplay.textTime);
        HpController.count = 1;
        Run("restart_button");
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotSame(gameplay, Object.FindObjectOfType<Gameplay>());
        Assert.Equal(0, HpController.count);
        Run("next_button");
        Assert.Equal(3, Application.loadedLevel);
        Run("menu_button");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void ChaseCameraFollowsTheCountedVehicle()
    {
        Load(2);
        Camera camera = Object.FindObjectOfType<Camera>();
        Assert.Equal(50, camera.fieldOfView, 3);
        Run("drive 25", "wait 0.1");
        Assert.Equal(60, camera.fieldOfView, 3);
        Run("drive 0");
        // count is static and outlives loads. At 1, the camera should follow scene 2's second
        // vehicle, jugger, and face yaw 180 while it reverses.
        HpController.count = 1;
        Run("wait 0.02", "drive -5", "wait 3");
        Assert.Equal("jugger", Followed().gameObject.name);
        Assert.Equal(180, camera.transform.eulerAngles.y, 0);

        HpController.count = 0;
        // In scene 4, the camera's own choice replaces the host's first vehicle: Bullet at count
        // 0, and ADP at count 2.
        Load(4);
        Assert.Equal("Bullet", Followed().gameObject.name);
        HpController.count = 2;
        Run("wait 0.02");
        Assert.Equal("ADP", Followed().gameObject.name);
        // count is set before each load so the new scene starts with it. 54 lies between the 50 at
        // rest and the 60 at speed 25.
        foreach (int scene in new[] { 4, 5, 9 })
        {
            HpController.count = 1;
            Load(scene);
            Run("drive 10", "wait 0.1");
            Assert.Equal(54, Object.FindObjectOfType<Camera>().fieldOfView, 3);
        }
    }

    [Fact]
    public void RearMirrorShowsOnlyWhileReversing()
    {
        Load(2);
        Assert.False(Shown("Rear Mirror"));
        Run("drive -5", "wait 0.1");
        Assert.True(Shown("Rear Mirror"));
        Run("drive 5", "wait 0.1");
        Assert.False(Shown("Rear Mirror"));
    }

    [Fact]
    public void SplineMarkersSwitchOffAndHide()
    {
        Load(2);
        Assert.False(Object.FindObjectOfType<GSDSplineC>().enabled || Object.FindObjectOfType<GSDSplineF>().enabled
            || Object.FindObjectOfType<GSDSplineI>().enabled || Object.FindObjectOfType<GSDSplineN>().enabled);
        GSDSplineN marker = Object.FindObjectOfType<GSDSplineN>();
        // The word after the method name is parsed as a bool and passed to the first behaviour
        // that declares ToggleHideFlags.
        Run("ToggleHideFlags true");
        Assert.Equal(HideFlags.HideInHierarchy, marker.transform.hideFlags);
        Run("ToggleHideFlags false");
        Assert.Equal(HideFlags.None, marker.transform.hideFlags);
    }

    [Theory]
    [InlineData(2, 0, false)]
    [InlineData(2, 1, true)]
    [InlineData(2, 2, false)]
    [InlineData(15, 14, true)]
    public void UnlockNeedsTheKeyToEqualTheLevelBelow(int level, int key, bool unlocked)
    {
        // Level n reads mission(n-1), and only the value n-1 unlocks it: 1 for level 2, 14 for
        // level 15. Both 0 and 2 leave level 2 locked.
        PlayerPrefs.SetInt("mission" + (level - 1), key);
        Run("level" + level + "selected");
        Assert.Equal(unlocked, !Shown("Lock"));
    }

    [Theory]
    [InlineData(2, 3)]
    [InlineData(3, 1)]
    [InlineData(5, 5)]
    [InlineData(6, 2)]
    [InlineData(7, 3)]
    [InlineData(8, 1)]
    [InlineData(9, 4)]
    public void LevelClearsOnlyOnceItsGoalIsMet(int scene, int parks)
    {
        // parks is the number each scene's goal needs, which is not always its vehicle count:
        // scene 6 has one vehicle but needs two. The loop stops one short, so with parks at 1 it
        // parks none.
        Load(scene);
        for (int i = 1; i < parks; i++)
            Run("park 1.1");
        Run("wait 1.1");
        Assert.False(Shown("clearlevel"));
        Run("park 1.1", "wait 1.1");
        Assert.True(Shown("clearlevel"));
    }

    [Theory]
    [InlineData(83.495f, "01:23:47")]
    [InlineData(9.075f, "00:09:05")]
    public void CountdownShowsMinutesSecondsAndHundredths(float left, string shown)
    {
        Load(2);
        // The expected strings fit one frame of 0.02 s being taken off: 83.495 becomes 83.475
        // (01:23:47), and 9.075 becomes 9.055 (00:09:05).
        Object.FindObjectOfType<Gameplay>().myTimer = left;
        Run("wait 0.02");
        Assert.Equal(shown, Object.FindObjectOfType<Gameplay>().textTime);
    }
}
