/*
 * Tests of saving and restoring the normal game. SavedGame writes save JSON in the form the game
 * stores, and NoMovesGame builds a board with no move left, which MenuTests also uses. One test
 * plays moves, relaunches on the same prefs and compares the sorted screen dump with the one
 * before. Malformed saves must give a new game, and a best score reached in one process must show
 * in the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
    /// <summary>
    /// A saved normal game as GameController.SAVEGAME writes it: the cells, then tray pieces of the
    /// given rotations at the three tray slots (sprites red, blue, yellow).
    /// </summary>
    internal static string SavedGame(string[] cells, int[] tray, int score, int secondChances = 0, int multiplier = 1,
        int slices = 0, int priceHammer = 1000, int priceRefresh = 1000)
    {
        // Tray piece i gets indexRow i, sprite i and x = 300 * i - 300 (-300, 0, 300) at y -650,
        // the tray slot positions.
        string pieces = string.Join(",", tray.Select((rot, i) =>
            "{\"placed\":false,\"indexRow\":" + i + ",\"rotation\":" + rot + ",\"indexSprite\":" + i + ",\"position\":[" + (300 * i - 300) + ",-650,0]}"));
        // numOfTunichCompleted is written as multiplier - 1, so multiplier 2 saves one completed
        // meter.
        return "{\"placeHolders\":[" + string.Join(",", cells.Select(c => "\"" + c + "\"")) + "],\"pieces\":[" + pieces + "]"
            + ",\"score\":" + score + ",\"numOfSecondChances\":" + secondChances + ",\"diamondsToGive\":0,\"invincibleSteps\":0"
            + ",\"numOfTunichCompleted\":" + (multiplier - 1) + ",\"multiplier\":" + multiplier
            + ",\"price_hammer\":" + priceHammer + ",\"price_refresh\":" + priceRefresh + ",\"numOfSlices\":" + slices + "}";
    }

    /// <summary>
    /// Six cells that each miss only side 5, and a tray of sides 0, 1, 2: no move is left.
    /// </summary>
    internal static string NoMovesGame(int score, int secondChances = 0)
    {
        // Each cell already holds sides 0, 1 and 2, so none of the three tray pieces fits
        // anywhere.
        return SavedGame(Enumerable.Repeat("01234", 6).ToArray(), new[] { 0, 1, 2 }, score, secondChances);
    }

    static string[] Screen()
    {
        // Sorted so the comparison ignores the order in which objects are listed.
        return Engine.Dump().Split('\n').OrderBy(l => l).ToArray();
    }

    [Fact]
    public void SavedGameComesBackAfterRelaunchWithCellsPiecesScoreMultiplierAndPrices()
    {
        string prefs = Harness.Prefs(SavedGame(new[] { "01234", "E", "E", "E", "E", "E" }, new[] { 5, 0, 3 },
            score: 40, multiplier: 2, slices: 3, priceHammer: 2000, priceRefresh: 4000), diamonds: 5000);
        Harness.Launch(prefs);
        GameController gc = Harness.Play();

        Program.Drag(-300, -650, 0, 450);       // side 5 completes the first cell: one colour, 10 x2
        Harness.Seconds(1);
        Program.Drag(0, -650, 260, 300);        // side 0 into the second cell
        Harness.Seconds(1);
        Harness.Click("ButtonRefresh");         // 4000 diamonds: a new tray, the price doubles
        Harness.Seconds(2);
        // Score 40 + 20 = 60; the meter goes from 3 to 4 slices.
        Assert.Equal(new[] { 60, 2, 4 }, new[] { gc.Score, gc.multiplier, gc.numOfSlices });
        // Refresh took 4000 of the 5000 diamonds, and the price shown doubles to 8000.
        Assert.Contains("RefreshPrice \"8000\" (380, -930)", Engine.Dump());
        string[] cells = gc.placeHolders.Select(p => p.Status).ToArray();
        string[] screen = Screen();

        Harness.Launch(prefs);
        gc = Harness.Play();

        Assert.Equal(cells, gc.placeHolders.Select(p => p.Status).ToArray());
        Assert.Equal(new[] { 60, 2, 4 }, new[] { gc.Score, gc.multiplier, gc.numOfSlices });
        // After relaunch the whole screen must match: cells, tray pieces, texts and prices.
        Assert.Equal(screen, Screen());
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData("{\"placeHolders\":[\"01\",")]
    [InlineData("{\"placeHolders\":[\"01\"],\"score\":300}")]
    public void BrokenSaveStartsANewGame(string save)
    {
        Harness.Launch(Harness.Prefs(save));
        GameController gc = Harness.Play();

        Assert.Equal(6, gc.placeHolders.Count);
        Assert.All(gc.placeHolders, p => Assert.Equal(string.Empty, p.Status));
        Assert.Equal(3, ObjectsPool.instance.Get_PiecesToPlace().Count);
        Assert.Equal(0, gc.Score);
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RelaunchAfterABestScoreStartsAndShowsIt()
    {
        string prefs = Harness.Prefs(NoMovesGame(300, secondChances: 1));

        // The save already used its second chance, so closing the no-moves message leads to game
        // over with a new best score.
        string first = Harness.RunProcess(prefs, "frames 120\nclick ButtonPlay\nframes 90\nclick ButtonCloseMessage\nframes 30\nshow\nquit\n");
        string second = Harness.RunProcess(prefs, "frames 120\nclick ButtonPlay\nframes 90\nshow\nquit\n");

        Assert.Contains("GameOverTitle \"New best score!\"", first);
        Assert.Contains("BestScoreText \"300\"", second);
        // The second process draws a board, so the finished game did not block a new one.
        Assert.Contains("PlaceHolder(Clone) [hexagon]", second);
        Assert.DoesNotContain("Exception", first + second);
    }
}
