/*
 * Tests the end of a game with no move left. PlayLastMove resumes a board where five cells hold 0
 * to 4 and the top cell holds 0 to 3, with rotations 4 and 0 in the tray. Placing the 4 completes
 * the top cell to 0 to 4 without a clear, since side 5 is missing. That leaves a 0, which every
 * cell already holds. The tests cover the no-moves message, the second-chance offer and video, the
 * count running out into a game over that pays the score in diamonds, and a second no-moves in the
 * same game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SecondChanceTests
{
    /// <summary>
    /// Resumes a game whose last fitting piece (slot 0 into the top cell) leaves only a piece that fits
    /// nowhere, and places it: the board has no move left.
    /// </summary>
    static GameController PlayLastMove(int score, int secondChances = 0, int diamondsToGive = 0)
    {
        GameController gc = BoardTests.Resume(new[] { "0123", "01234", "01234", "01234", "01234", "01234" }, new[] { "4:0", "0:1" },
            score: score, secondChances: secondChances, diamondsToGive: diamondsToGive);
        // Slot 0 to the top cell; the 1.5 seconds let the no-moves check run.
        Program.Drag(-300, -650, 0, 450);
        Harness.Seconds(1.5f);
        return gc;
    }

    [Fact]
    public void BoardWithNoMoveShowsTheNoMovesMessage()
    {
        GameController gc = PlayLastMove(300);

        // The top cell stays filled, since side 5 is missing and no clear happens.
        Assert.Equal("01234", gc.placeHolders[0].Status);
        Assert.Contains("MessageText \"No more moves!\"", Engine.Dump());
        Assert.Equal(GameController.GAMESTATUS.MESSAGE_SHOWN, gc.status);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ClosingNoMovesOffersSecondChanceAndACompletedVideoResumesPlay()
    {
        GameController gc = PlayLastMove(300);

        Harness.Click("ButtonCloseMessage");

        // The offer shows a count starting at 5.
        Assert.Contains("SecondChanceCount \"5\"", Engine.Dump());
        Assert.Contains("SecondChanceGameOverText \"New best score!\"", Engine.Dump());
        Assert.Equal(GameController.GAMESTATUS.SECOND_CHANCHE_ASK, gc.status);

        Harness.Click("ButtonSecondChanceVideo");
        // Six seconds let the video finish and play resume.
        Harness.Seconds(6);

        string screen = Engine.Dump();
        Assert.DoesNotContain("SecondChance", screen);
        Assert.DoesNotContain("GameOver", screen);
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.Equal(300, gc.Score);
        Assert.Equal(3, ObjectsPool.instance.Get_PiecesToPlace().Count);
        // The new tray must hold only pieces that fit some cell, so play can go on.
        Assert.All(ObjectsPool.instance.Get_PiecesToPlace(), p => Assert.Contains(gc.placeHolders, c => !c.Status.Contains(p.rotation.ToString())));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CountRunningOutShowsGameOverPaysTheScoreAndKeepsTheBestScore()
    {
        GameController gc = PlayLastMove(300);

        Harness.Click("ButtonCloseMessage");
        // Waiting out the count without choosing the video leads to game over.
        Harness.Seconds(6);

        string screen = Engine.Dump();
        Assert.DoesNotContain("SecondChanceCount", screen);
        Assert.Contains("GameOverTitle", screen);
        Assert.Equal(GameController.GAMESTATUS.GAME_OVER, gc.status);
        // 1000 starting diamonds plus the score of 300, both in memory and in the saved
        // preference.
        Assert.Equal(1300, CanvasUI.instance.TotalDiamonds);
        Assert.Equal(1300, PlayerPrefs.GetInt("tunichDMDS"));
        Assert.Equal(300, SecurePlayerPrefs.GetInt("migliorePunteggio", "08tLwQZCM%x#@wzy"));
        // The saved game is emptied, so the next launch does not resume a finished game.
        Assert.Equal("", PlayerPrefs.GetString("tunich_gameSaved_mode0"));

        Harness.Click("ButtonGameOverNewGame");
        Harness.Seconds(1.5f);
        Assert.Contains("BestScoreText \"300\"", Engine.Dump());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SecondNoMovesInTheSameGameGoesStraightToGameOverPayingTheRest()
    {
        GameController gc = PlayLastMove(300, secondChances: 1, diamondsToGive: 100);

        Harness.Click("ButtonCloseMessage");

        string screen = Engine.Dump();
        Assert.DoesNotContain("SecondChance", screen);
        Assert.Contains("GameOverTitle", screen);
        Assert.Equal(GameController.GAMESTATUS.GAME_OVER, gc.status);
        // 1200 = 1000 + 200: the payout is the score 300 less the 100 saved as diamondsToGive.
        Assert.Equal(1200, CanvasUI.instance.TotalDiamonds);
        Assert.Empty(Engine.Errors);
    }
}
