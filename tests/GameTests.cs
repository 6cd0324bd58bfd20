/*
 * Checks the game through the same commands a player types. Each test loads a level, runs commands
 * and reads the last status line. All console output is captured, so the tests can also look for
 * the "sound:" lines. The constructor resets the static state, since that state lasts from one
 * test to the next.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Collects everything written to the console, including both sound lines and status lines.
    /// </summary>
    readonly StringWriter output = new();

    public GameTests()
    {
        Console.SetOut(output);
        // timeScale is static, so every test starts from 1.2 unless it sets its own.
        Time.timeScale = 1.2f;
        // These counters are static and survive level loads and earlier tests, so they are cleared
        // here.
        ScoreManager.score = Auto.count = BoxOver.count = 0;
    }

    string Play(string level, params string[] commands)
    {
        // With a null level, the commands go on in the scene left by the previous call.
        if (level != null) Program.Load(level);
        foreach (var c in commands) Program.Run(c);
        // Gives the status line printed after the last command.
        return output.ToString().TrimEnd().Split('\n').Last();
    }

    [Fact]
    public void ANoteReachedUntappedEndsTheGame()
    {
        // 1.5 seconds is 75 frames.
        var scene = Play("BoxOver", "wait 1.5");
        Assert.Contains("sound: player", output.ToString());
        Assert.StartsWith("score 0, time scale 1.0: box@0.00 GameOver@0.00 camera@0.00 player@1.42 ", scene);
        Assert.EndsWith("background@4.93", scene);
        Assert.Contains("player@1.42 ", scene = Play(null, "wait 1"));
        Assert.EndsWith("background@6.29", scene);
    }

    [Fact]
    public void ATapBesideTheNotesEndsTheGame()
    {
        // The point (3, 2) is outside every note's box, since lane 3 spans y 7.5 to 8.5 and lane 0
        // spans x -0.5 to 0.5. The ray therefore hits the background, which spans x -0.5 to 3.5.
        var scene = Play("BoxOver", "tap 3 2", "wait 1");
        Assert.Contains("sound: background", output.ToString());
        Assert.StartsWith("score 0, time scale 1.0: box@0.00 GameOver@0.00 camera@0.00 player@0.00 ", scene);
        Assert.EndsWith("background@5.00 effect(Clone)@2.00", scene);
    }

    [Fact]
    public void AnEffectRemovesItselfThreeSecondsAfterItAppears()
    {
        Assert.Contains("effect", Play("BoxOver", "tap 3 2", "wait 2.9"));
        // The effect is still there after the tap's two frames and 2.9 seconds, and gone 0.2
        // seconds later.
        Assert.DoesNotContain("effect", Play(null, "wait 0.2"));
    }

    [Fact]
    public void AutoplayScoresEachNoteAndTheMarkerReloadsFaster()
    {
        Time.timeScale = 1;
        var scene = Play("Auto", "wait 10");
        // Splitting on the text gives one more piece than the number of times it occurs.
        Assert.Equal(4, output.ToString().Split("sound: note").Length - 1);
        Assert.StartsWith("score 4, time scale 1.0: star1@0.00 boox@0.00 ", scene);
        scene = Play(null, "wait 3");
        Assert.StartsWith("score 4, time scale 1.3: camera@0.00 player@0.26 ", scene);
        Assert.Contains("GameOver@", Play(null, "wait 8", "tap 3 2", "wait 3"));
        Assert.Equal(1, Auto.count);
    }

    [Fact]
    public void InAutoANoteTaggedNoteEndsTheGameWithoutTheMissSound()
    {
        Program.Load("Auto");
        // The tag is changed after Load but before any frame has run, so no script's Start has
        // seen the old tag yet.
        GameObject.all.First(g => g.name == "note").tag = "note";
        Assert.Contains("GameOver@0.00", Play(null, "wait 1.5"));
        Assert.DoesNotContain("sound: player", output.ToString());
    }

    [Fact]
    public void TappedNotesScoreAndThePlayerPassesThemToTheMarker()
    {
        Time.timeScale = 1;
        // (0, 2) is the centre of the first note.
        var scene = Play("BoxOver", "tap 0 2");
        Assert.Contains("sound: note", output.ToString());
        Assert.StartsWith("score 1, time scale 1.0: camera@0.00 player@0.04 note@2.00", scene);
        Assert.EndsWith("effect(Clone)@2.00", scene);
        Assert.Contains(": camera@0.00 player@3.04 note@4.00", Play(null, "wait 3"));
        Assert.Contains(": star1@0.00 boox@0.00 camera", Play(null, "tap 1 4", "tap 2 6", "tap 3 8", "wait 7"));
        Assert.StartsWith("score 4, time scale 1.2: camera@0.00 player@0.43 note@2.00", Play(null, "wait 3"));
        Assert.Contains("GameOver@", Play(null, "tap 0 2", "tap 1 4", "tap 2 6", "tap 3 8", "wait 8", "tap 3 2", "wait 3"));
        Assert.Equal(1, BoxOver.count);
    }

    [Fact]
    public void StarFourShowsFromTheFourthMarkerOn()
    {
        // Load does not touch this counter, so the value set here is the one the level starts
        // with.
        Auto.count = 3;
        Assert.Contains("star4@", Play("Auto", "wait 9"));
        BoxOver.count = 4;
        Assert.Contains("star4@", Play("BoxOver", "tap 0 2", "tap 1 4", "tap 2 6", "tap 3 8", "wait 9"));
    }
}
