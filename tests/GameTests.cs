/*
 * Drives the example host from end to end: each test hands Program.Run a script of input lines
 * with the console redirected, then checks the printed lines. These hold one status line per input
 * line, mixed with any messages the game prints during frames. Expected numbers follow from the
 * host's fixed 1/60 s frames and the values PlayScene serializes, such as moveSpeed 0.05.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// Each test runs the example host on its own input; the engine's state is static, so all stay in one class.
public class GameTests
{
    static string[] Play(string input)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Run(new StringReader(input));
        // Game messages and status lines come out as separate entries; blank lines are dropped.
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void PlayFromTheMenuLoadsPlayScene()
    {
        Assert.StartsWith("PlayScene bike", Play("play\n")[0]);
    }

    [Fact]
    public void InstructionsLoadsAndItsPlayButtonStartsTheRide()
    {
        string[] lines = Play("instructions\nplay\n");
        Assert.Equal("Instructions", lines[0]);
        Assert.StartsWith("PlayScene bike", lines[1]);
    }

    [Fact]
    public void QuitEndsTheGameWithInputLeft()
    {
        // "quit" prints its status line, "MenuScene", and the loop then stops, so "play" is never
        // read.
        Assert.Equal(new[] { "MenuScene" }, Play("quit\nplay\n"));
    }

    [Fact]
    public void BikeRidesFromTheStartPointAndTheCameraFollows()
    {
        // The "play" frame only loads the scene at its end, so the bike moves in the next 10
        // frames: 10 × 0.05 = 0.50.
        Assert.Contains("bike (0.00, 0.50, 0.00) heading 0 health 5 sprite healthy camera (0.00, 1.30, -10.00)", Play("play\n10\n")[1]);
    }

    [Fact]
    public void SteeringTurnsStraightensAndKeepsTheBikeOnTheRoad()
    {
        string[] lines = Play("play\na\n\nd 100\n\na 200\n");
        Assert.Contains("heading 25 ", lines[1]);
        Assert.Contains("bike (-0.02, 0.10, 0.00) heading 0 ", lines[2]);
        Assert.Contains("bike (1.90, 4.65, 0.00) heading 0 ", lines[3]);
        Assert.Contains("bike (-1.90, 13.83, 0.00) heading 0 ", lines[^1]);
    }

    [Fact]
    public void HealthDrainsEveryTwoSecondsAndTheBikeLooksHurtBelowThree()
    {
        // At 1/60 s per frame, 119 frames stay under two seconds; the next 250 frames cross the 2,
        // 4 and 6 second marks, so the game prints "4", "3" and "2" before the status line.
        string[] lines = Play("play\n119\n250\n");
        Assert.Contains("health 5 ", lines[1]);
        Assert.Equal(new[] { "4", "3", "2" }, lines[2..5]);
        Assert.Contains("health 2 sprite hurt ", lines[5]);
    }

    [Fact]
    public void RepairUsesAKitAndRefillsHealthTheNextFrame()
    {
        string[] lines = Play("play\n365\nr\n\nr\n\n");
        Assert.EndsWith("health 2 sprite hurt camera (0.00, 19.10, -10.00) label Repair Kits Remaining 0", lines[5]);
        Assert.Equal("Just Repaired. Health is 5", lines[6]);
        Assert.Contains("(0.00, 18.30, 0.00) heading 0 health 5 sprite healthy ", lines[7]);
        Assert.EndsWith("(0.00, 19.20, -10.00) label Repair Kits Remaining 0", lines[9]);
    }

    [Fact]
    public void RidingIntoAKitPicksItUpOnce()
    {
        string[] lines = Play("play\nd 30\n165\na 8\n\nd 10\n");
        // Contacts are reported only when a pair starts touching, so riding past the kit must
        // print the message exactly once.
        Assert.Single(lines, "hit a kit");
        Assert.EndsWith("label Repair Kits Remaining 2", lines[^1]);
    }

    [Fact]
    public void RidingIntoTheGoalWinsAndLoadsTheMenu()
    {
        // The win message comes first, then the status of the frame that loaded the menu at its
        // end.
        Assert.Equal(new[] { "Goal!", "MenuScene" }, Play("play\nd 30\n500\nr\n300\n")[^2..]);
    }

    [Fact]
    public void HealthZeroLoadsPlaySceneAfresh()
    {
        string[] lines = Play("play\nr\n660\n");
        // The game prints "0", then the same frame reloads PlayScene, so the last status shows
        // full health again.
        Assert.Equal("0", lines[^2]);
        Assert.EndsWith("health 5 sprite healthy camera (0.00, 3.55, -10.00) label Repair Kits Remaining 1", lines[^1]);
    }
}
