/*
 * Drives the example's GAME scene through Program.Play lines and checks scene names, Flor's
 * position and which named objects GameObject.Find still returns. The constructor reloads GAME,
 * which destroys every object left by the previous test and lays the scene out again. Each
 * non-wait line steps one 0.02 s frame, and a wait line steps its seconds in 0.02 s frames. Screen
 * points become world units at 100 to one, so a click at 0 100 targets world point 0 1.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's engine state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's lines in its fresh GAME scene.
public class GameTests
{
    public GameTests()
    {
        // Time is static, so a scale left by an earlier test would carry into this test's Step
        // deltaTime.
        Time.timeScale = 1;
        SceneManager.sceneLoaded = Program.LayOut;
        SceneManager.LoadScene("GAME");
    }

    static Vector3 Flor => GameObject.Find("Flor").transform.position;
    static string Scene => SceneManager.GetActiveScene().name;

    static bool Shows(string name) => GameObject.Find(name) != null;

    static void Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            Program.Play(line);
        }
    }

    [Fact]
    public void SceneButtonsLoadTheirScenes()
    {
        Play("HomeScreen");
        Assert.Equal("START", Scene);
        Play("RestartGame");
        Assert.Equal("GAME", Scene);
        Play("HomeScreen", "StartGame");
        Assert.Equal("GAME", Scene);
    }

    [Fact]
    public void LeavingGameQuitsAndLogs()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        var output = new System.IO.StringWriter();
        // The stub's Debug.Log writes to Console, so redirecting Console.Out captures the logged
        // line.
        System.Console.SetOut(output);
        Play("LeavingGame");
        Assert.True(quit);
        Assert.Equal("i work trust", output.ToString().Trim());
    }

    [Fact]
    public void ClickMovesFlorAtSpeedToThePointKeepingZ()
    {
        GameObject.Find("Flor").transform.position = new Vector3(0, 0, 5);
        // The click line steps one frame and wait 0.18 nine more: 10 frames of 0.02 s at speed 3
        // move Flor 0.6 toward y 1.
        Play("click 0 100", "wait 0.18");
        Assert.Equal(0.6f, Flor.y, 3);
        Play("wait 1");
        Assert.Equal(new Vector3(0, 1, 5), Flor);
    }

    [Fact]
    public void ClosedWindowStopsFlorWhereItTouches()
    {
        // The target is world x -6. Unit-wide boxes overlap once their centres are under 1 apart,
        // so the range allows at most one 3 × 0.02 = 0.06 step past x -2.
        Play("click -600 0", "wait 3");
        Assert.InRange(Flor.x, -2.06f, -2f);
    }

    [Fact]
    public void DeathFloorKillsFlorAndEndsTwoSecondsLater()
    {
        // Flor's box meets the death floor at y -3 once its centre drops below -2. That takes
        // about 0.67 s at speed 3, inside these 0.72 s.
        Play("click 0 -300", "wait 0.7");
        var flor = GameObject.Find("Flor");
        Assert.Equal("YOU ARE DEAD", GameObject.Find("state").GetComponent<TextMeshProUGUI>().text);
        Assert.True(flor.GetComponent<Rigidbody2D>().gravityScale == 3 && !flor.GetComponent<BoxCollider2D>().enabled);
        Play("wait 1.9");
        Assert.Equal("GAME", Scene);
        Play("wait 0.2");
        Assert.Equal("GAME OVER", Scene);
    }

    [Fact]
    public void FruitRotsAndOpensTheWindowOneAndAHalfSecondsAfterFlorStandsOnIt()
    {
        // Flor touches the fruit at x 3 once it passes x 2, about 0.67 s in. 1.5 s later is about
        // 2.17 s, between the 2.12 s here and the 2.32 s after the next wait.
        Play("click 300 0", "wait 2.1");
        Assert.True(Shows("fruit") && Shows("closed window") && !Shows("rotten fruit") && !Shows("open window"));
        Play("wait 0.2");
        Assert.True(!Shows("fruit") && !Shows("closed window") && Shows("rotten fruit") && Shows("open window"));
    }

    [Fact]
    public void EachScriptEscapesThroughTheOpenWindow()
    {
        // For each script, the two waits bracket when it ends the scene: it is still TEST after
        // 0.02 s plus the first wait, and GAME OVER 0.04 s later.
        Escape<Targets>("wait 0.98", true);
        Escape<Movement>("wait 0", true);
        Escape<OpenWindow>("wait 1.98", false);
    }

    // Flor with only the one script stands in the open window.
    static void Escape<T>(string notYet, bool hidesFliar) where T : MonoBehaviour, new()
    {
        // TEST is not GAME, so LayOut adds only the UI object, and every GAME object is destroyed.
        SceneManager.LoadScene("TEST");
        var open = Program.Place("open window", 0, 0, 1, "WINDOW");
        var end = Program.Text("end");
        Program.Place("Flor", 0, 0, 1, null).AddComponent<T>().Set("windowClosed", new GameObject("closed window"))
            .Set("windowOpened", open).Set("windowText", end.gameObject).Set("textEnd", end).Set("fliar", new GameObject("fliar"));
        Play("wait 0.02");
        Assert.True(end.text == "YOU HAVE ESCAPED" && Shows("end") && !Shows("closed window") && Shows("fliar") != hidesFliar);
        Play(notYet);
        Assert.Equal("TEST", Scene);
        Play("wait 0.04");
        Assert.Equal("GAME OVER", Scene);
    }

    [Fact]
    public void WindowOpensOnItsOwnAfterThreeMinutes()
    {
        // Each pass checks before its one-second Step, so the window is hidden after 180 s and
        // shown after 181 s.
        for (int i = 0; i < 182; i++)
        {
            Assert.Equal(i > 180, Shows("open window"));
            Engine.Step(1);
        }
    }

    [Fact]
    public void HoverTipShowsAtThePointerAfterAFifthOfASecond()
    {
        Input.mousePosition = new Vector3(50, 60, 0);
        // hover plus wait 0.1 is 6 frames, 0.12 s, short of 0.2 s. After leave, even 0.3 s shows
        // nothing.
        Play("hover", "wait 0.1");
        Assert.False(Shows("tip"));
        Play("leave", "wait 0.3");
        Assert.False(Shows("tip"));
        Play("hover", "wait 0.2");
        var tip = GameObject.Find("tip").GetComponent<RectTransform>();
        Assert.Equal(new Vector3(50, 60, 0), tip.position);
        Assert.Equal(200, tip.sizeDelta.x);
        Play("leave");
        Assert.False(Shows("tip"));
    }

    [Fact]
    public void PauseFreezesFlorAndTimersUntilResumeAndHomeGoesToStart()
    {
        Play("hover", "Pause", "click 0 100", "wait 1");
        Assert.True(Flor.y == 0 && !Shows("tip"));
        // The click was taken while paused. After Resume, its frame plus 14 more make 0.3 s, and
        // 0.3 × 3 = 0.9 toward y 1.
        Play("Resume", "wait 0.28");
        Assert.Equal(0.9f, Flor.y, 3);
        Assert.True(Shows("tip"));
        Play("Pause", "Home");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("START", Scene);
    }

    [Fact]
    public void NoTipsRemovesTheHowToPlayPanel()
    {
        Assert.True(Shows("how to play"));
        Play("NoTips");
        Assert.False(Shows("how to play"));
    }
}
