/*
 * Tests of the Game scene board: dragging pieces into cells, clearing full cells and scoring, new
 * deals, the hammer and refresh tools paid in diamonds, and the meter that raises the multiplier.
 * Most tests call Resume, which writes a saved normal game as JSON into a new prefs file, launches
 * through Harness and checks that the cells came back before acting. Moves go through Program.Drag
 * and Program.Tap on the shared cells, slots and meter coordinates. Each move is followed by
 * simulated seconds so animations end before state is read. Every test ends by checking that
 * Engine.Errors is empty.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests
{
    // The six cells of the normal board and the three tray slots (src/Scenes/GameScene.cs).
    static readonly Vector2[] cells = { new Vector2(0, 450), new Vector2(260, 300), new Vector2(260, 0), new Vector2(0, -150), new Vector2(-260, 0), new Vector2(-260, 300) };
    /// <summary>
    /// Tray slot i sits at x = 300 * i - 300, the index InSlot matches against indexINRowGenerator.
    /// </summary>
    static readonly Vector2[] slots = { new Vector2(-300, -650), new Vector2(0, -650), new Vector2(300, -650) };
    /// <summary>
    /// Screen point of the meter; tapping it once the meter is full clears every cell.
    /// </summary>
    static readonly Vector2 meter = new Vector2(0, -380);

    /// <summary>
    /// A launch that resumes the saved normal game: cell i holds the slices board[i] (rotation digits)
    /// in the colours colours[i] (one sprite index a slice, default all colour 0); tray holds
    /// "rotation:colour" pieces in slots 0, 1, 2.
    /// </summary>
    internal static GameController Resume(string[] board, string[] tray, string[] colours = null, int score = 0,
        int slices = 0, int completed = 0, int multiplier = 1, int secondChances = 0, int diamondsToGive = 0, int diamonds = 1000)
    {
        // Each board character becomes one placed slice, so board and colours strings of one cell
        // must have the same length.
        List<string> pieces = new List<string>();
        for (int i = 0; i < board.Length; i++)
            for (int k = 0; k < board[i].Length; k++)
            {
                int r = board[i][k] - '0';
                // Slice r sits 12 units from the cell centre at angle 90 - 60r degrees. For
                // example r = 0 in cell 0 gives (0, 462), straight above the centre, and r = 3
                // gives 12 units straight below it.
                float a = (90 - 60 * r) * Mathf.Deg2Rad;
                int colour = colours == null ? 0 : colours[i][k] - '0';
                pieces.Add(Piece(true, 0, r, colour, cells[i].x + 12 * Mathf.Cos(a), cells[i].y + 12 * Mathf.Sin(a)));
            }
        for (int i = 0; i < tray.Length; i++)
            pieces.Add(Piece(false, i, tray[i][0] - '0', tray[i][2] - '0', slots[i].x, slots[i].y));
        // An empty cell is written as "E", the form the game's own saves use, and it loads back as
        // an empty Status. The fixed fields make both tool prices 1000 and invincibleSteps 0.
        string json = "{\"placeHolders\":[" + string.Join(",", board.Select(c => "\"" + (c == "" ? "E" : c) + "\"")) + "],"
            + "\"pieces\":[" + string.Join(",", pieces) + "],\"score\":" + score + ",\"numOfSecondChances\":" + secondChances
            + ",\"diamondsToGive\":" + diamondsToGive + ",\"invincibleSteps\":0,\"numOfTunichCompleted\":" + completed
            + ",\"multiplier\":" + multiplier + ",\"price_hammer\":1000,\"price_refresh\":1000,\"numOfSlices\":" + slices + "}";

        Harness.Launch(Harness.Prefs(json, diamonds));
        GameController gc = Harness.Play();
        // Fails early if the save did not load, for example a malformed entry that made the game
        // start a new board.
        Assert.Equal(board, gc.placeHolders.Select(p => p.Status));
        return gc;
    }

    static string Piece(bool placed, int row, int rotation, int sprite, float x, float y)
    {
        // InvariantCulture keeps a '.' decimal point in the coordinates under any test culture.
        // The doubled braces are literal JSON braces in the format string.
        return string.Format(CultureInfo.InvariantCulture, "{{\"placed\":{0},\"indexRow\":{1},\"rotation\":{2},\"indexSprite\":{3},\"position\":[{4},{5},-5]}}",
            placed ? "true" : "false", row, rotation, sprite, x, y);
    }

    static Piece InSlot(int slot)
    {
        // Single also checks that exactly one tray piece claims the slot; it throws if the slot is
        // empty or shared.
        return ObjectsPool.instance.Get_PiecesToPlace().Single(p => p.indexINRowGenerator == slot);
    }

    static void Place(int slot, int cell)
    {
        // Drags from the slot's centre to the cell's centre. The 1.5 seconds (90 frames) let the
        // drop, any clear and a new deal finish.
        Program.Drag(slots[slot].x, slots[slot].y, cells[cell].x, cells[cell].y);
        Harness.Seconds(1.5f);
    }

    static bool Fits(GameController gc, Piece piece)
    {
        // A piece fits if some cell's Status lacks its rotation digit. This relies on rotations
        // being single digits.
        return gc.placeHolders.Any(c => !c.Status.Contains(piece.rotation.ToString()));
    }

    [Fact]
    public void DraggedPieceLandsInTheCellAndTheCellHoldsItsRotation()
    {
        Harness.LaunchPlayed();
        GameController gc = Harness.Play();
        Piece piece = InSlot(0);
        PlaceHolder cell = gc.placeHolders[0];

        Place(0, 0);

        // The landing point comes from the cell's own slice layout, so the test does not depend on
        // the offset used in Resume.
        Vector3 slice = cell.GetSlicePosition(piece.rotation);
        Assert.Equal(new Vector2(slice.x, slice.y), (Vector2)piece.transform.position);
        Assert.True(piece.placed);
        Assert.Equal(piece.rotation.ToString(), cell.Status);
        // The tray started with three pieces; the placed one has left it.
        Assert.Equal(2, ObjectsPool.instance.Get_PiecesToPlace().Count);
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        // The screen dump lists the piece with its sprite name and its coordinates rounded to
        // whole numbers.
        Assert.Contains(string.Format("Piece(Clone) [{0}] ({1}, {2})", piece.sr.sprite.name, (int)System.Math.Round(slice.x), (int)System.Math.Round(slice.y)), Engine.Dump());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PieceThatDoesNotFitGoesBackToItsTraySlot()
    {
        // Every cell already holds slice 0, so the rotation-0 piece in slot 0 is refused by cell
        // 0.
        GameController gc = Resume(new[] { "0", "0", "0", "0", "0", "0" }, new[] { "0:0", "1:0" });

        Place(0, 0);

        Piece piece = InSlot(0);
        Assert.Equal(slots[0], (Vector2)piece.transform.position);
        Assert.False(piece.placed);
        Assert.Equal("0", gc.placeHolders[0].Status);
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        // The touch handler must also be back in WAIT, or the next drag would be ignored.
        Assert.Equal(TouchHandler.StatusTouch.WAIT, TouchHandler.instance.currentStatus);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NoPieceIsPickedUpWhileThePauseShows()
    {
        Harness.LaunchPlayed();
        GameController gc = Harness.Play();
        // With the pause panel open, the drag that follows must not move the piece.
        Harness.Click("ButtonPause");

        Place(0, 0);

        Assert.Equal(slots[0], (Vector2)InSlot(0).transform.position);
        Assert.Equal(string.Empty, gc.placeHolders[0].Status);
        Assert.Equal(GameController.GAMESTATUS.PAUSED, gc.status);
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData("00000", 0, 30, 3)]  // one colour: 10 x multiplier and a meter slice
    [InlineData("01201", 1, 15, 2)]  // mixed: 5 x multiplier, no slice
    public void FullCellClearsAndScores(string colours, int lastColour, int points, int slices)
    {
        // Cell 0 holds sides 0 to 4, and slot 0's side 5 completes it.
        GameController gc = Resume(new[] { "01234", "", "", "", "", "" }, new[] { "5:" + lastColour, "0:0" },
            new[] { colours, "", "", "", "", "" }, score: 100, slices: 2, completed: 2, multiplier: 3);

        Place(0, 0);

        Assert.Equal(string.Empty, gc.placeHolders[0].Status);
        Assert.Equal(100 + points, gc.Score);
        Assert.Equal(slices, gc.numOfSlices);
        // The cleared cell's six slices are gone, leaving only the slot 1 piece.
        Assert.Single(ObjectsPool.instance.GetAllPieces());
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.Contains("ScoreText \"" + (100 + points) + "\"", Engine.Dump());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EmptiedTrayIsDealtAgain()
    {
        // The single tray piece fits cell 0, so placing it empties the tray.
        GameController gc = Resume(new[] { "0", "", "", "", "", "" }, new[] { "1:0" });

        Place(0, 0);

        List<Piece> tray = ObjectsPool.instance.Get_PiecesToPlace();
        // The new deal fills all three slots; the order is sorted because pool order is not part
        // of the check.
        Assert.Equal(new[] { 0, 1, 2 }, tray.Select(p => p.indexINRowGenerator).OrderBy(i => i));
        Assert.All(tray, p => Assert.Equal(slots[p.indexINRowGenerator], (Vector2)p.transform.position));
        Assert.Equal("01", gc.placeHolders[0].Status);
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HammerIsPaidThenDoublesAndEmptiesThePickedCell()
    {
        // Hammer price 1000, and 3000 diamonds is enough for two uses, since the price doubles.
        GameController gc = Resume(new[] { "012", "3", "", "", "", "" }, new[] { "4:0" }, diamonds: 3000);

        Harness.Click("ButtonHammer");
        Program.Tap(cells[2].x, cells[2].y);   // an empty cell: nothing to clear, the hammer still waits
        Assert.Equal(GameController.GAMESTATUS.HAMMER_WAIT_CLICK, gc.status);
        Program.Tap(cells[0].x, cells[0].y);
        // Cell 0 is cleared for 1000 diamonds, leaving 2000, and the price becomes 2000.
        Harness.Seconds(1);

        Assert.Equal(2000, CanvasUI.instance.TotalDiamonds);
        Assert.Equal(new[] { "", "3" }, gc.placeHolders.Take(2).Select(p => p.Status));
        // The remaining pieces are the slice in cell 1 and the tray piece; cell 0's three slices
        // are gone.
        Assert.Equal(2, ObjectsPool.instance.GetAllPieces().Count);
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.Contains("HammerPrice \"2000\"", Engine.Dump());

        Harness.Click("ButtonHammer");
        Program.Tap(cells[1].x, cells[1].y);
        Harness.Seconds(1);

        // The second use costs the doubled 2000 and spends the rest; the next price shown is 4000.
        Assert.Equal(0, CanvasUI.instance.TotalDiamonds);
        Assert.Equal(string.Empty, gc.placeHolders[1].Status);
        Assert.Contains("HammerPrice \"4000\"", Engine.Dump());
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData("ButtonHammer", "0", 999, "Not enough diamonds")]
    [InlineData("ButtonRefresh", "0", 999, "Not enough diamonds")]
    [InlineData("ButtonHammer", "", 5000, "The board is empty: there is nothing to clear with the hammer")]
    public void ToolThatCannotBeUsedShowsItsMessage(string tool, string cell, int diamonds, string message)
    {
        GameController gc = Resume(new[] { cell, "", "", "", "", "" }, new[] { "1:0" }, diamonds: diamonds);

        Harness.Click(tool);

        Assert.Contains("MessageText \"" + message + "\"", Engine.Dump());
        // A refused tool must not take any diamonds.
        Assert.Equal(diamonds, CanvasUI.instance.TotalDiamonds);
        Assert.Equal(GameController.GAMESTATUS.MESSAGE_SHOWN, gc.status);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RefreshIsPaidAndDealsOnlyPiecesThatFitForTheFollowingDeals()
    {
        // Every cell lacks only 4 and 5, so pieces with rotations 0 and 1 fit nowhere. Refresh
        // costs 1000 of the 1500 diamonds.
        GameController gc = Resume(new[] { "0123", "0123", "0123", "0123", "0123", "0123" }, new[] { "0:0", "1:0", "4:0" }, diamonds: 1500);

        Harness.Click("ButtonRefresh");
        Harness.Seconds(1.5f);

        Assert.Equal(500, CanvasUI.instance.TotalDiamonds);
        Assert.Contains("RefreshPrice \"2000\"", Engine.Dump());
        List<Piece> tray = ObjectsPool.instance.Get_PiecesToPlace();
        Assert.Equal(3, tray.Count);
        // The refreshed tray may only hold rotations 4 or 5, the only sides missing from "0123".
        Assert.All(tray, p => Assert.True(p.rotation >= 4, "dealt rotation " + p.rotation + " fits no cell"));

        for (int slot = 0; slot < 3; slot++)
        {
            Piece piece = InSlot(slot);
            // Each piece goes into the first cell still reading "0123". The placement changes that
            // cell, so the three pieces land in three different cells, and six cells ensure
            // FindIndex never returns -1.
            Place(slot, gc.placeHolders.FindIndex(c => c.Status == "0123"));
        }

        tray = ObjectsPool.instance.Get_PiecesToPlace();
        Assert.Equal(3, tray.Count);
        // The deal after the three placements must also give only pieces that fit somewhere.
        Assert.All(tray, p => Assert.True(Fits(gc, p), "dealt rotation " + p.rotation + " fits no cell"));
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FullMeterRaisesTheMultiplierPlayGoesOnAndItsTapBlastsEveryCell()
    {
        // The meter holds 5 slices, and the one-colour clear of cell 0 fills it.
        GameController gc = Resume(new[] { "01234", "012", "3", "", "", "" }, new[] { "5:0", "0:0" },
            new[] { "00000", "012", "1", "", "", "" }, slices: 5, diamonds: 3000);

        Place(0, 0);

        Assert.True(gc.tunichEnabled);
        Assert.Equal(2, gc.multiplier);
        // 20 = 10 × 2: the clear that fills the meter already scores at the raised multiplier.
        Assert.Equal(20, gc.Score);
        Assert.Contains("MultiplierText \"x2\"", Engine.Dump());
        Assert.Contains("TunichHand [hand]", Engine.Dump());
        Assert.NotEqual(Vector3.one, gc.tunichGO.transform.localScale);   // the full meter pulses

        // Slot 1's rotation 0 goes into empty cell 3, which empties the tray and brings a new
        // deal. This shows that a full meter does not block play.
        Place(1, 3);   // play goes on: the slice is placed and the emptied tray is dealt again
        Assert.Equal("0", gc.placeHolders[3].Status);
        Assert.Equal(3, ObjectsPool.instance.Get_PiecesToPlace().Count);
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Harness.Click("ButtonPause");
        Assert.Equal(GameController.GAMESTATUS.PAUSED, gc.status);
        Harness.Click("ButtonContinue");
        Harness.Click("ButtonRefresh");
        Harness.Seconds(1.5f);
        // Refresh costs 1000 of the 3000 diamonds; then the hammer costs 1000 more and clears cell
        // 3.
        Assert.Equal(2000, CanvasUI.instance.TotalDiamonds);
        Harness.Click("ButtonHammer");
        Program.Tap(cells[3].x, cells[3].y);
        Harness.Seconds(1);
        Assert.Equal(new[] { "", "012", "3", "", "", "" }, gc.placeHolders.Select(p => p.Status));
        Assert.Equal(1000, CanvasUI.instance.TotalDiamonds);

        Program.Tap(meter.x, meter.y);
        Harness.Seconds(1.5f);

        Assert.All(gc.placeHolders, c => Assert.Equal(string.Empty, c.Status));
        // The blast clears the 4 remaining slices ("012" and "3"), each worth 1 × multiplier 2, so
        // the score goes from 20 to 28.
        Assert.Equal(20 + 4 * 2, gc.Score);
        Assert.Equal(0, gc.numOfSlices);
        Assert.False(gc.tunichEnabled);
        Assert.Equal(Vector3.one, gc.tunichGO.transform.localScale);
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        // Only the three tray pieces remain once every cell is cleared.
        Assert.Equal(3, ObjectsPool.instance.GetAllPieces().Count);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MultiplierChangedAgainMidPulseLeavesTheBadgeAtItsSize()
    {
        GameController gc = Resume(new[] { "01234", "", "", "", "", "" }, new[] { "5:0", "0:0" }, slices: 5);

        // Drags without Place's 1.5 seconds, so the pulse is still running when the multiplier
        // changes.
        Program.Drag(slots[0].x, slots[0].y, cells[0].x, cells[0].y);
        Harness.Seconds(0.3f);   // the meter fills: x2, and the badge pulses
        Assert.Equal(2, gc.multiplier);
        Harness.Click("ButtonPause");
        // A new game resets the multiplier to 1 while the badge is mid-pulse; the badge must still
        // end at scale one.
        Harness.Click("ButtonNewGame");   // x1 before the pulse has ended
        Harness.Seconds(1.5f);

        Assert.Equal(1, gc.multiplier);
        Assert.Equal(Vector3.one, CanvasUI.instance.multiplier.transform.localScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ResumedFullMeterPlaysOnAndItsTapBlastsEveryCell()
    {
        // With 6 slices and multiplier 2 in the save, the meter is already full when the game
        // loads.
        GameController gc = Resume(new[] { "01234", "012", "", "", "", "" }, new[] { "5:0", "3:0" },
            new[] { "00000", "012", "", "", "", "" }, score: 50, slices: 6, completed: 1, multiplier: 2);

        Assert.True(gc.tunichEnabled);
        Assert.Contains("TunichHand [hand]", Engine.Dump());
        Place(0, 0);   // a one-colour clear before the tap plays on
        // 70 = 50 + 10 × 2. The meter stays at 6, since it is already full.
        Assert.Equal(70, gc.Score);
        Assert.Equal(6, gc.numOfSlices);
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);

        Program.Tap(meter.x, meter.y);
        Harness.Seconds(1.5f);

        Assert.All(gc.placeHolders, c => Assert.Equal(string.Empty, c.Status));
        // Only cell 1's "012" is left after cell 0 clears: 3 slices × 2 = 6 more points.
        Assert.Equal(70 + 3 * 2, gc.Score);
        Assert.False(gc.tunichEnabled);
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.Empty(Engine.Errors);
    }
}
