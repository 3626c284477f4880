/*
 * Drives the console host end to end. xUnit builds a new JobTests for each test, and its
 * constructor calls Game.Start, which clears the engine's static state and loads the menu. A test
 * then feeds Game.Command the lines a player would type and reads back one object's printed line
 * through Line. Because that state is static and shared, the assembly attribute turns off parallel
 * runs. Some tests point the console at a StringWriter to catch logged text and script exceptions,
 * which Engine prints instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example host's scenes from the menu, with fresh engine state, by its own commands.
public class JobTests
{
    public JobTests() => Game.Start();

    static void Run(params string[] commands)
    {
        foreach (var command in commands) Game.Command(command);
    }

    // Menu, then the program screen with the four orders, then the level, with every key up again.
    static void ToLevel(params string[] orders)
    {
        // Each down is followed by an up. A key still held does not count as pressed again, so
        // without the release the second Return would do nothing.
        Run("down Return", "up Return");
        // An empty order gives "type 1 ", which Command trims to two words, and so the field is
        // cleared.
        for (var i = 0; i < 4; i++) Run($"type {i + 1} {orders[i]}");
        Run("down Return", "up Return");
    }

    // The README's sample input, up to and with the given line.
    static void PlaySample(string last)
    {
        var lines = File.ReadAllLines("sample.txt");
        // A line missing from the file gives index -1, so nothing runs.
        Run(lines.Take(Array.IndexOf(lines, last) + 1).ToArray());
    }

    /// <summary>
    /// A name must be the whole line or be followed by a space, and null comes back when no line
    /// matches. With a position in the name, as in Laser (6.5, 2), only a beam tile at exactly that
    /// spot matches, and never a Laser end line.
    /// </summary>
    static string Line(string name) => Game.Screen().Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l == name || l.StartsWith(name + " "));

    [Fact]
    public void MenuReturnLoadsTheProgramScreen()
    {
        Run("down Return");
        // One frame with Return down is enough: the load waits for the end of that frame, and the
        // check comes after it.
        Assert.Equal("Program", Engine.activeScene);
    }

    [Fact]
    public void ReturnSavesTheOrdersAndEachPulseRunsItsOwn()
    {
        ToLevel("u", "d", "l", "r");
        Run("wait 1");
        Assert.Equal("Level", Engine.activeScene);
        // Each pulse starts at (4, 2) with 10 energy and a move costs 1, so u gives (4, 3) with 9
        // energy.
        Assert.Equal("Pulse 1 (4, 3) energy 9", Line("Pulse 1"));
        Assert.Equal("Pulse 2 (4, 1) energy 9", Line("Pulse 2"));
        Assert.Equal("Pulse 3 (3, 2) energy 9", Line("Pulse 3"));
        Assert.Equal("Pulse 4 (5, 2) energy 9", Line("Pulse 4"));
    }

    [Fact]
    public void TheProgramScreenComesBackFilledAndReturnSavesWhatItHoldsNow()
    {
        ToLevel("u", "d", "l", "r");
        Run("down R", "up R");
        // The fields print at (0, 0) because nothing positions the canvas, and pulse 2's order is
        // there again after the reload.
        Assert.Equal("Orders of pulse 2 (0, 0) \"d\"", Line("Orders of pulse 2"));
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(ProgramLevelManager)));
        Run("type 1 rr", "down Return", "up Return", "wait 2");
        // Two moves right from (4, 2) give (6, 2) and cost 2, which leaves 8, while pulse 2 runs
        // its saved d again.
        Assert.Equal("Pulse 1 (6, 2) energy 8", Line("Pulse 1"));
        Assert.Equal("Pulse 2 (4, 1) energy 9", Line("Pulse 2"));
    }

    [Fact]
    public void TheManagerLeavesInASceneThatIsNeitherOriginNorTarget()
    {
        PlaySample("wait 4");
        Assert.Equal("Transition", Engine.activeScene);
        Assert.Null(Line("Program level manager"));
    }

    [Fact]
    public void PulseOrdersMoveOpenTurnBlindBlowUpAndThenIdle()
    {
        ToLevel("rdda", "rrrrx", "ldwa", "wu");
        Run("wait 5");
        Assert.Equal("Pulse 1 (5, 0) energy 7 playing Pulse 1 Explosion", Line("Pulse 1"));
        Assert.Equal("Door (5, 0) playing Door Animation collider off", Line("Door"));
        Assert.Equal("Camera (8, 2) playing Camera Explosion Animation", Line("Camera"));
        Assert.Equal("Guard's view (2, 0) collider off sprite off", Line("Guard's view"));
        Assert.Equal("Pulse 4 (4, 3) energy 9", Line("Pulse 4"));
        Run("wait 2");
        Assert.DoesNotContain("Laser", Game.Screen());
        Assert.Equal("Pulse 4 (4, 3) energy 9", Line("Pulse 4"));
    }

    [Fact]
    public void AnOpenedDoorClosesAfterFourSeconds()
    {
        ToLevel("rdda", "", "", "");
        Run("wait 4");
        Assert.Equal("Door (5, 0) playing Door Animation collider off", Line("Door"));
        Run("wait 4");
        Assert.Equal("Door (5, 0) playing Closing Animation", Line("Door"));
    }

    [Fact]
    public void TheCameraBeamGrowsATileEveryHalfSecondUntilAWallEndsIt()
    {
        ToLevel("", "", "", "");
        Run("wait 0.5");
        Assert.NotNull(Line("Laser (6.5, 2)"));
        Assert.Null(Line("Laser end"));
        Run("wait 0.5");
        // Half a second later the tile at x 5.5, beside the wall column at x = 5, is an end piece,
        // and no plain beam tile is there.
        Assert.NotNull(Line("Laser end (5.5, 2)"));
        Assert.Null(Line("Laser (5.5, 2)"));
    }

    [Fact]
    public void ATurnedCameraFiresUpAndTurnsBackFiveSecondsLater()
    {
        ToLevel("", "rrrra", "", "");
        var log = new StringWriter();
        Console.SetOut(log);
        Run("wait 6");
        Assert.NotNull(Line("Vertical laser (8, 3.5)"));
        // The beam in flight at the turn flies on, then is gone.
        Assert.NotNull(Line("Laser (6.5, 2)"));
        Run("wait 0.5");
        Assert.Null(Line("Laser (6.5, 2)"));
        Run("wait 5.5");
        Assert.Null(Line("Vertical laser"));
        Assert.NotNull(Line("Laser (6.5, 2)"));
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void TheGuardWalksTurnsRoundAndIsBlindedForFourSeconds()
    {
        ToLevel("", "", "ldwa", "");
        Run("wait 3");
        Assert.Equal("Guard's view (3, 2)", Line("Guard's view"));
        Run("wait 1");
        // The view is the guard's child, one tile above it. Turned half round with the guard at
        // (3, 1), it sits at (3, 0).
        Assert.Equal("Guard's view (3, 0) collider off sprite off", Line("Guard's view"));
        Run("wait 1");
        Assert.Equal("Guard (2, 1)", Line("Guard"));
        Run("wait 3");
        Assert.Equal("Guard's view (0, 2)", Line("Guard's view"));
    }

    [Fact]
    public void ATappedArrowMovesThePlayerOneTileAndAWallPutsItBack()
    {
        ToLevel("", "", "", "");
        var log = new StringWriter();
        Console.SetOut(log);
        // The move left from (0, 0) runs into the wall at x = -1 and is put back, so only the move
        // right counts, which ends at (1, 0).
        Run("down LeftArrow", "up LeftArrow", "wait 1", "down RightArrow", "up RightArrow", "wait 2");
        Assert.Equal("Player (1, 0)", Line("Player"));
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void AHeldArrowMovesThePlayerEachSecondUntilReleased()
    {
        ToLevel("", "", "", "");
        Run("down UpArrow", "wait 3", "up UpArrow", "wait 2");
        Assert.Equal("Player (0, 3)", Line("Player"));
    }

    [Fact]
    public void AClosedDoorPutsThePlayerBackAndAnOpenOneLetsItThrough()
    {
        ToLevel("rddwwa", "", "", "");
        Run("down RightArrow", "wait 4", "up RightArrow", "down RightArrow", "up RightArrow", "wait 3");
        Assert.Equal("Player (4, 0)", Line("Player"));
        Run("down RightArrow", "up RightArrow", "wait 1");
        Assert.Equal("Player (5, 0)", Line("Player"));
    }

    [Fact]
    public void TheGuardsViewShowsTheRestartImageAndStopsThePlayer()
    {
        ToLevel("", "", "", "");
        Run("wait 7");
        Assert.Equal("Restart image: press R (0, 0)", Line("Restart image: press R"));
        Run("down UpArrow", "wait 2");
        Assert.Equal("Player (0, 0)", Line("Player"));
    }

    [Fact]
    public void RInTheLevelLoadsTheProgramScreen()
    {
        ToLevel("", "", "", "");
        Run("down R");
        Assert.Equal("Program", Engine.activeScene);
    }

    [Fact]
    public void YOnTheTransitionScreenLoadsTheBridge()
    {
        PlaySample("down Y");
        Assert.Equal("Bridge", Engine.activeScene);
    }

    [Fact]
    public void TheBridgeLoadsTheEndFiveSecondsAfterItStarts()
    {
        PlaySample("down Y");
        // 4.9 s is 49 frames. The five seconds, counted from the frame that loaded the Bridge, run
        // out only at the 50th frame, which the next 0.1 s runs.
        Run("wait 4.9");
        Assert.Equal("Bridge", Engine.activeScene);
        Run("wait 0.1");
        Assert.Equal("End", Engine.activeScene);
    }

    [Fact]
    public void TheEndLogsAndQuitsTwelveSecondsAfterItStarts()
    {
        PlaySample("wait 5");
        var log = new StringWriter();
        Console.SetOut(log);
        Run("wait 11.9");
        Assert.False(Engine.quit);
        Run("wait 0.1");
        Assert.True(Engine.quit);
        Assert.Contains("cya nerd", log.ToString());
    }

    [Fact]
    public void OrdersThatFindNothingToActOnDoNothing()
    {
        ToLevel("zau", "rddx", "", "");
        Run("wait 4");
        // Pulse 1 pays only for the move up. Pulse 2 pays 3 for its three moves to (5, 0), and its
        // x leaves the door unplayed.
        Assert.Equal("Pulse 1 (4, 3) energy 9", Line("Pulse 1"));
        Assert.Equal("Pulse 2 (5, 0) energy 7", Line("Pulse 2"));
        Assert.Equal("Door (5, 0)", Line("Door"));
    }
}
