/*
 * Drives a fresh Host through scenes and commands for each test, and checks the game scripts by
 * their shown text, their PlayerPrefs values and their trace lines. Each test clears PlayerPrefs
 * and writes all output to one StringWriter. Landings and losses are found by counting lines such
 * as sound BallBounceAudio or sound AlarmAudio. Level and Ball are dynamic, so the tests read and
 * set the scripts' fields by name, for instance to jump the score.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state (time, PlayerPrefs, the trace) is shared, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter output = new StringWriter();
    readonly Host host;

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        host = new Host(output);
    }

    dynamic Level => host.main;
    dynamic Ball => host.Find("Ball").components.OfType<MonoBehaviour>().Single();
    string Text(string name) => host.Find(name).GetComponent<Text>().text;
    /// <summary>
    /// This counts lines of the whole output that end with a space and the given text, such as
    /// "5.02s sound AlarmAudio", across every scene loaded so far.
    /// </summary>
    int Count(string line) => output.ToString().Split('\n').Count(shown => shown.EndsWith(" " + line));

    // Runs until a landing, at most 2 s.
    void RunUntil(string line)
    {
        int seen = Count(line);
        // The loop stops on the first frame that adds a new matching line, so matches from before
        // the call don't end it.
        for (int frame = 0; frame < 120 && Count(line) == seen; frame++)
        {
            host.Frame();
        }
    }

    // Turns the box to a face that doesn't match the ball and runs to the landing.
    void Lose()
    {
        // Colour n matches face n + 1; on a match, one left turn moves the box to another face.
        if (Level.currentBoxFaceNumber == Ball.ballColourNumber + 1)
        {
            host.Command("left");
        }
        RunUntil("sound AlarmAudio");
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void ARoundScoresOnTheMatchingFaceAndEndsOnAnother(int level)
    {
        PlayerPrefs.SetInt("LevelSelected", level);
        host.Load("Level" + level);
        host.Run(1);
        Assert.Equal("Ready", Text("ReadySetGoText"));
        host.Run(1.5f);
        Assert.Equal("Steady", Text("ReadySetGoText"));
        host.Run(1);
        Assert.Equal("Go", Text("ReadySetGoText"));

        host.Run(1.5f);
        Assert.Equal(1, Level.score);
        Assert.Equal(1, Count("sound BallBounceAudio"));
        Assert.Same(Ball.ballColourSprite[Ball.ballColourNumber], host.Find("Ball").GetComponent<Image>().sprite);

        // After the losing landing and 0.2 s more, the test expects one alarm, five vibrations, a
        // frozen ball, one pause animation and both scores saved as 1.
        Lose();
        host.Run(0.2f);
        Assert.Equal(1, Count("sound AlarmAudio"));
        Assert.Equal(5, Count("vibrate"));
        Assert.True(host.Find("Ball").GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(1, Count("animation Level" + level + "PauseAnimation"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level" + level + "LastPlayedScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level" + level + "HighSccore"));
    }

    // The first landing comes before 5 s, while the countdown still runs.
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void AMismatchOnTheFirstLandingEndsTheRound(int level)
    {
        host.Load("Level" + level);
        host.Run(4.5f);
        host.Command("left");
        host.Run(1.5f);
        Assert.Equal(1, Count("sound AlarmAudio"));
        Assert.True(host.Find("Ball").GetComponent<Rigidbody2D>().isKinematic);
    }

    [Fact]
    public void TheBestScoreIsKeptOverALowerRound()
    {
        host.Load("Level1");
        host.Frame();
        Level.score = 7;
        // Only this frame, run with score 7, can store the 7. The reload drops that script, so the
        // second round starts on a new one and ends at 1.
        host.Frame();
        host.Load("Level1");
        host.Run(5);
        Lose();
        Assert.Equal(1, PlayerPrefs.GetInt("Level1LastPlayedScore"));
        Assert.Equal(7, PlayerPrefs.GetInt("Level1HighSccore"));
    }

    [Fact]
    public void TheLevelSelectShowsHighScoresAndUnlocksByThreshold()
    {
        PlayerPrefs.SetInt("Level1HighSccore", 50);
        PlayerPrefs.SetInt("Level2HighSccore", 59);
        PlayerPrefs.SetInt("Level3HighSccore", 70);
        host.Load("LevelSelect");
        host.Frame();
        // With level scores of 50, 59 and 70, levels 2 and 4 show their polygons and level 3 shows
        // its lock.
        Assert.Equal(new[] { "50", "59", "70", "0" }, new[] { 1, 2, 3, 4 }.Select(level => Text("Level" + level + "HsText")));
        Assert.Equal(new[] { true, false, true }, new[] { 2, 3, 4 }.Select(level => host.Find("Level" + level + "Polygon").activeSelf));
        Assert.Equal(new[] { false, true, false }, new[] { 2, 3, 4 }.Select(level => host.Find("Level" + level + "Lock").activeSelf));

        // The tap on the hidden polygon is refused, so the scene stays and LevelSelected reads 0,
        // the value of a missing key.
        host.Command("tap 3");
        Assert.Equal("LevelSelect", host.sceneName);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelSelected"));
    }

    [Fact]
    public void ATappedLevelShowsItsInstructionsFillsTheBarAndLoads()
    {
        PlayerPrefs.SetString("PlayerName", "Ann");
        host.Load("LevelSelect");
        host.Frame();
        host.Command("tap 1");
        Assert.Equal("LoadingScreen", host.sceneName);
        // The instructions show by 2 s and the bar is in 0.2 to 0.4 at 4 s. The reverse animation
        // comes between 4 and 6.5 s, then LoadLevel1Animation, and with it the Level1 load, by 7.5
        // s.
        host.Run(2);
        Assert.StartsWith("- Hi Ann\n- There are four sides", Text("InstructionText"));
        Assert.Equal("Polygon4", host.Find("PolygonImage").GetComponent<Image>().sprite.name);
        Assert.Equal(0, host.Find("GreenLoadSlideImage").transform.localScale.x);
        host.Run(2);
        Assert.InRange(host.Find("GreenLoadSlideImage").transform.localScale.x, 0.2f, 0.4f);
        Assert.Equal(0, Count("animation LoadingScreenAnimationReverse"));
        host.Run(2.5f);
        Assert.Equal(1, Count("animation LoadingScreenAnimationReverse"));
        Assert.Equal(0, Count("animation LoadLevel1Animation"));
        host.Run(1);
        Assert.Equal(1, Count("animation LoadLevel1Animation"));
        Assert.Equal("Level1", host.sceneName);
    }

    // A turn from the last face back to face 1 passes through the band below 360.
    [Theory]
    [InlineData(3)]
    [InlineData(4)]
    public void AColourZeroBallScoresRightAfterATurnFromTheLastFaceToFace1(int level)
    {
        host.Load("Level" + level);
        host.Run(4.5f);
        // A right turn at 4.5 s, then a left turn 9 frames later, brings the box back to face 1
        // while its angle is still between 330 and 360 when the ball lands.
        host.Command("right");
        host.Run(0.15f);
        host.Command("left");
        RunUntil("sound BallBounceAudio");
        Assert.Equal(1, Level.score);
        Assert.InRange(host.Find("BoxImage").transform.eulerAngles.z, 330, 360);
    }

    [Fact]
    public void TheSpeedStepsOnlyAtAMultipleOfTen()
    {
        host.Load("Level1");
        host.Run(3);
        // A frame at score 10 and then one at 11 must leave a single speed step: gravityScale 1.25
        // and forceValue 550.
        Level.score = 10;
        host.Frame();
        Level.score = 11;
        host.Frame();
        Assert.Equal(1.25f, host.Find("Ball").GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(550, Ball.forceValue);
    }

    [Fact]
    public void TheColourIsKeptOnEveryTenthPoint()
    {
        host.Load("Level1");
        host.Run(3);
        // The next landing takes the score from 9 to 10; the marker sprite must survive it, and
        // the colour number ends at 0.
        Level.score = 9;
        var marker = new Sprite("marker");
        host.Find("Ball").GetComponent<Image>().sprite = marker;
        RunUntil("sound BallBounceAudio");
        Assert.Equal(10, Level.score);
        Assert.Same(marker, host.Find("Ball").GetComponent<Image>().sprite);
        Assert.Equal(0, Ball.ballColourNumber);
    }

    [Fact]
    public void AStalledBallIsKickedAfter35StillFrames()
    {
        host.Load("Level1");
        host.Run(5.5f);
        var body = host.Find("Ball").GetComponent<Rigidbody2D>();
        // At BoxTop with no speed, Physics sees no new landing and keeps the ball still; velocity
        // stays 0 through 34 frames and turns upward by frame 36.
        body.transform.localPosition = new Vector3(0, Host.BoxTop, 0);
        body.velocity = new Vector2(0, 0);
        Ball.countStopped = 0;
        host.Run(34 * Host.FrameTime);
        Assert.Equal(0, body.velocity.y);
        host.Run(2 * Host.FrameTime);
        Assert.True(body.velocity.y > 0);
    }

    [Theory]
    [InlineData(1, 4)]
    [InlineData(2, 5)]
    [InlineData(3, 6)]
    [InlineData(4, 7)]
    public void AngleCountWrapsBothWays(int level, int faces)
    {
        host.Load("Level" + level);
        host.Run(3);
        // One right turn from face 1 wraps to the last face, and one left turn wraps back to 1.
        host.Command("right");
        host.Run(1);
        Assert.Equal(faces, Level.angleCount);
        Assert.Equal(faces, Level.currentBoxFaceNumber);
        host.Command("left");
        host.Run(1);
        Assert.Equal(1, Level.angleCount);
        Assert.Equal(1, Level.currentBoxFaceNumber);
    }
}
