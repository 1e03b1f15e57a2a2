/*
 * Tests of the main menu: the hard-mode lock, buying background colours and piece themes, the like
 * and video rewards, and the leaderboard after a game over. Each test writes a prefs file first,
 * often through LaunchWith, and launches the app in this process. Several tests then start the
 * program as a separate process on the same prefs file, with a script of frames, click, show and
 * quit commands. Searching that output shows what was saved to disk, not just held in memory.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LockedHardModeShowsTheMessageAndKeepsNormal()
    {
        // Default prefs have no hard_unlocked key, so hard mode is locked.
        Harness.LaunchPlayed();

        Harness.Click("ButtonMode1");

        string screen = Engine.Dump();
        Assert.Contains("MessageMainTitle \"Hard mode locked\"", screen);
        Assert.Contains("MessageMainText \"Score 1000 points in normal mode to unlock it.\"", screen);
        // The refused choice leaves the mode at 0, both in memory and in the saved tunichGM
        // preference.
        Assert.Equal(0, GameSettingsHandler.GAMEMODE);
        Assert.Equal(0, PlayerPrefs.GetInt("tunichGM", 0));
        Harness.Click("ButtonCloseMessageMain");
        // Closing the message and playing gives the six-cell normal board.
        Assert.Equal(6, Harness.Play().placeHolders.Count);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UnlockedHardModePlaysWithFourCells()
    {
        LaunchWith("hard_unlocked", 1);

        Harness.Click("ButtonMode1");
        Assert.DoesNotContain("MessageMain", Engine.Dump());
        // The chosen mode's button is drawn at (200, 300) in the highlight colour.
        Assert.Contains("ButtonMode1 [button_mode] (200, 300) #F2BF33", Engine.Dump());   // the chosen mode's colour
        GameController gc = Harness.Play();

        Assert.Equal(1, GameSettingsHandler.GAMEMODE);
        Assert.Equal(1, PlayerPrefs.GetInt("tunichGM", 0));
        Assert.Equal(4, gc.placeHolders.Count);
        // Counts cells on the screen dump as well as in the list, so no hidden extra cell is
        // drawn.
        Assert.Equal(4, Engine.Dump().Split('\n').Count(l => l.StartsWith("PlaceHolder")));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BackgroundColourBoughtBecomesTheCameraColourAndStaysOwned()
    {
        // Colour 1 costs all 5000 diamonds, leaving 0.
        string prefs = LaunchWith("tunichDMDS", 5000);
        Harness.Click("ButtonBackgrounds");

        Harness.Click("ButtonColor1");
        Harness.Seconds(0.2f);

        Assert.Equal(0, CanvasUI.instance.TotalDiamonds);
        Assert.Equal(CanvasUI.instance.colorsBG[1], Camera.main.backgroundColor);
        Assert.DoesNotContain("ButtonColor1Locked", Engine.Dump());
        Harness.Click("ButtonBack");
        Harness.Seconds(0.2f);
        // The colour must survive leaving the backgrounds screen.
        Assert.Equal(CanvasUI.instance.colorsBG[1], Camera.main.backgroundColor);
        Assert.Empty(Engine.Errors);

        // A new process on the same prefs must draw the bought colour and keep colour 1 owned and
        // selected, with 0 diamonds.
        string next = Harness.RunProcess(prefs, "frames 60\nclick ButtonBackgrounds\nshow\nquit\n");
        Assert.Contains("Camera #1A4059", next);
        Assert.Contains("ButtonColor1Selected", next);
        Assert.DoesNotContain("ButtonColor1Locked", next);
        Assert.Contains("DiamondsText \"0\"", next);
    }

    [Fact]
    public void ColourWithoutEnoughDiamondsShowsTheMessageWhoseClosingOpensTheStore()
    {
        Harness.LaunchPlayed();
        Harness.Click("ButtonBackgrounds");

        Harness.Click("ButtonColor1");
        Harness.Seconds(0.2f);

        Assert.Contains("MessageBGText \"You need more diamonds.\"", Engine.Dump());
        // The default 1000 diamonds are too few, and nothing is taken.
        Assert.Equal(1000, CanvasUI.instance.TotalDiamonds);
        Assert.Contains("ButtonColor1Locked", Engine.Dump());
        // Closing this message opens the store instead of just returning.
        Harness.Click("ButtonCloseMessageBG");
        Assert.Contains("StoreDialog", Engine.Dump());
        Assert.DoesNotContain("MessageBGText", Engine.Dump());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PieceThemeBoughtBecomesTheThemeOfTheNextGamesPieces()
    {
        // Piece theme 1 costs exactly the 2500 diamonds.
        LaunchWith("tunichDMDS", 2500);
        Harness.Click("ButtonBackgrounds");
        Harness.Click("ButtonScreenPieces");

        Harness.Click("ButtonPieces1");
        Harness.Seconds(0.2f);
        Assert.Equal(0, CanvasUI.instance.TotalDiamonds);
        Harness.Click("ButtonBack");
        Harness.Seconds(0.2f);
        Harness.Play();

        // The three lines starting with "Piece" are the dealt tray; cell lines start with
        // "PlaceHolder" and do not match.
        string[] pieces = Engine.Dump().Split('\n').Where(l => l.StartsWith("Piece")).ToArray();
        Assert.Equal(3, pieces.Length);
        Assert.All(pieces, l => Assert.Contains("[theme1_", l));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LikeButtonPays250OnceAndOpensItsPage()
    {
        string prefs = Harness.Prefs();
        Harness.Launch(prefs);

        // The link opening is only visible as an OpenURL line in the console log, which Log
        // captures.
        string log = Harness.Log(() => Harness.Click("ButtonLike"));
        Harness.Seconds(0.2f);

        Assert.Contains("OpenURL: https://www.facebook.com/", log);
        Assert.Equal(1250, CanvasUI.instance.TotalDiamonds);
        // Engine.Click returns false once the button is no longer active, so the reward can be
        // taken only once.
        Assert.False(Engine.Click("ButtonLike"));
        Assert.Empty(Engine.Errors);

        // The reward and the hidden button must persist in a new process.
        string next = Harness.RunProcess(prefs, "frames 60\nshow\nquit\n");
        Assert.Contains("DiamondsText \"1250\"", next);
        Assert.DoesNotContain("ButtonLike", next);
    }

    [Fact]
    public void VideoForDiamondsPays500()
    {
        Harness.LaunchPlayed();
        Harness.Click("ButtonBackgrounds");

        Harness.Click("ButtonBGVideo");
        Harness.Seconds(0.2f);

        // 1000 default diamonds plus 500.
        Assert.Equal(1500, CanvasUI.instance.TotalDiamonds);
        Assert.Contains("DiamondsText \"1500\"", Engine.Dump());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LeaderboardShowsTheScoreReportedAtGameOver()
    {
        // A saved game with no move left and score 120; the leaderboard of a fresh process holds only this game.
        string prefs = Harness.Prefs(SaveTests.NoMovesGame(120));

        // The script plays the save, closes the no-moves message, and waits 420 frames (7 seconds)
        // for the second-chance count to run out. It then goes home and opens the leaderboard.
        string output = Harness.RunProcess(prefs, "frames 60\nclick ButtonPlay\nframes 60\nclick ButtonCloseMessage\nframes 420\n"
            + "click ButtonGameOverHome\nframes 30\nclick ButtonLeaderboard\nquit\n");

        // The printed leaderboard line carries the reported score of 120.
        Assert.Contains("Social stand-in: leaderboards screen: YOUR_CLASSIC_LEADERBOARD_ID=120", output);
        Assert.DoesNotContain("no button", output);
        Assert.DoesNotContain("Error", output);
    }

    /// <summary>
    /// Harness.Prefs points PlayerPrefs at the new file, so the SetInt lands in the same file. It
    /// must come before Launch, which boots from that file. The path is returned for a later
    /// RunProcess.
    /// </summary>
    static string LaunchWith(string key, int value)
    {
        string prefs = Harness.Prefs();
        PlayerPrefs.SetInt(key, value);
        Harness.Launch(prefs);
        return prefs;
    }
}
