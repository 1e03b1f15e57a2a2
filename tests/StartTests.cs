/*
 * Drives the app end to end through the shared Harness. Each test launches it, often straight into
 * a played game, and acts by clicking named buttons, dragging or advancing simulated seconds. It
 * then checks the active scene, GameController state, the ObjectsPool, saved PlayerPrefs and the
 * text from Engine.Dump(). Logs captured with Harness.Log are used to check ordering and ad calls.
 * In-process tests end by asserting that Engine.Errors is empty, while relaunch checks pass a
 * prefs store and a command script to Harness.RunProcess and read that process's printed output.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartReachesMainWithAdsInitializedFromGeoCountry()
    {
        string log = Harness.Log(() => Harness.Launch());

        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Contains("COUNTRY CODE IS = ", log);
        // Comparing IndexOf positions makes the order matter: the country line must be logged
        // before ad initialization starts. A missing country line would give -1 and could pass
        // this check, which is why its presence is asserted just before.
        Assert.True(log.IndexOf("COUNTRY CODE IS") < log.IndexOf("initialization TAPDAQ"));
        // The second_chance rewarded video has to be ready right after launch, with no load
        // requested by the test.
        Assert.True(Tapdaq.AdManager.IsRewardedVideoReady("second_chance"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NormalGameHasSixEmptyCellsAndThreeDealtPieces()
    {
        // LaunchPlayed followed by Play starts a fresh normal game, whose board has six cells.
        Harness.LaunchPlayed();
        GameController gc = Harness.Play();

        Assert.Equal(6, gc.placeHolders.Count);
        Assert.All(gc.placeHolders, p => Assert.Equal(string.Empty, p.Status));
        Assert.Equal(3, ObjectsPool.instance.Get_PiecesToPlace().Count);
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        // The three dealt pieces are counted twice, in the pool and as dump lines starting with
        // Piece, so what the pool holds and what is shown must agree.
        Assert.Equal(3, Engine.Dump().Split('\n').Count(l => l.StartsWith("Piece")));
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData("en-US", "The board is empty: there is nothing to clear with the hammer")]
    [InlineData("it-IT", "Il tabellone è vuoto: non c'è niente da svuotare con il martello")]
    public void MessageShowsInTheDeviceLanguage(string culture, string hammerMessage)
    {
        // The culture argument sets the device language, so the same message must appear in that
        // language.
        Harness.LaunchPlayed(culture: culture);
        GameController gc = Harness.Play();

        Harness.Click("ButtonHammer");          // the board is empty: nothing to hammer
        // The dump lists each text element as its name followed by its quoted text, so the whole
        // message is matched exactly.
        Assert.Contains("MessageText \"" + hammerMessage + "\"", Engine.Dump());
        Harness.Click("ButtonCloseMessage");

        // Closing removes the message element from the dump entirely and hands control back to the
        // player.
        Assert.DoesNotContain("MessageText", Engine.Dump());
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PauseMenuContinuesAndStartsANewGame()
    {
        Harness.LaunchPlayed();
        GameController gc = Harness.Play();
        Program.Drag(-300, -650, 0, 450);       // an empty cell takes any side
        Harness.Seconds(1);

        Harness.Click("ButtonPause");
        Assert.Equal(GameController.GAMESTATUS.PAUSED, gc.status);
        Assert.Contains("PauseTitle \"Pause\"", Engine.Dump());
        Harness.Click("ButtonContinue");
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.DoesNotContain("PauseTitle", Engine.Dump());
        // After continuing, the first cell still has the one-character status left by the drag
        // made before pausing.
        Assert.Equal(1, gc.placeHolders[0].Status.Length);

        Harness.Click("ButtonPause");
        // Starting a new game from the pause menu is given 1.5 simulated seconds to clear the
        // board and deal again. Afterwards every cell is empty and the pool holds only the three
        // new pieces.
        Harness.Click("ButtonNewGame");
        Harness.Seconds(1.5f);
        Assert.DoesNotContain("PauseTitle", Engine.Dump());
        Assert.All(gc.placeHolders, p => Assert.Equal(string.Empty, p.Status));
        Assert.Equal(3, ObjectsPool.instance.GetAllPieces().Count);
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GoingHomeFromPauseAndBackResumesTheGame()
    {
        Harness.LaunchPlayed();
        GameController gc = Harness.Play();
        Program.Drag(-300, -650, 0, 450);
        Harness.Seconds(1);
        // Cell statuses and the sorted dump lines are saved as a snapshot. Sorting makes the later
        // comparison ignore the order in which elements are listed.
        string cells = string.Join(",", gc.placeHolders.Select(p => p.Status));
        string[] screen = Engine.Dump().Split('\n').OrderBy(l => l).ToArray();

        Harness.Click("ButtonPause");
        Harness.Click("ButtonHome");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("PauseTitle", Engine.Dump());
        // gc is fetched again after coming back from Main instead of reusing the earlier
        // reference.
        gc = Harness.Play();

        Assert.Equal(cells, string.Join(",", gc.placeHolders.Select(p => p.Status)));
        // Three pieces were dealt and the drag used one, so 3 - 1 = 2 remain to place.
        Assert.Equal(2, ObjectsPool.instance.Get_PiecesToPlace().Count);
        Assert.Equal(screen, Engine.Dump().Split('\n').OrderBy(l => l).ToArray());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SoundAndMusicSwitchesAreKeptAcrossARelaunch()
    {
        // Both processes share one prefs store, so the second run sees what the first one saved.
        string prefs = Harness.NewPrefs();

        // The first run waits 120 frames, opens settings and turns both switches off. The second
        // run only opens settings, and both runs must show the off icons.
        string first = Harness.RunProcess(prefs, "frames 120\nclick ButtonSettings\nclick ButtonSettingsSound\nclick ButtonSettingsMusic\nshow\nquit\n");
        string second = Harness.RunProcess(prefs, "frames 120\nclick ButtonSettings\nshow\nquit\n");

        foreach (string output in new[] { first, second })
        {
            // The sprite name in brackets after the element name shows the switch state.
            Assert.Contains("ButtonSettingsSound [sound_off]", output);
            Assert.Contains("ButtonSettingsMusic [music_off]", output);
        }
        // A separate process reports only through its output, so exceptions are checked by text
        // instead of through Engine.Errors.
        Assert.DoesNotContain("Exception", first + second);
    }

    [Fact]
    public void FreeDiamondsButtonAppearsAfterTenSecondsAndPays250ThroughTheFullScreenAd()
    {
        Harness.LaunchPlayed();
        GameController gc = Harness.Play();

        Harness.Seconds(8);                     // waiting for a touch since the deal ended, ~1 s into the game
        Assert.DoesNotContain("ButtonFreeDiamonds", Engine.Dump());
        // 8 + 2 = 10 seconds of waiting brings up the button at its fixed position.
        Harness.Seconds(2);
        Assert.Contains("ButtonFreeDiamonds [video_diamonds] (0, -860)", Engine.Dump());

        // The click goes through the full-screen video placement game_diamonds before the thanks
        // message appears.
        string log = Harness.Log(() => Harness.Click("ButtonFreeDiamonds"));
        Assert.Contains("showing VIDEO 'game_diamonds'", log);
        Assert.Contains("MessageText \"Thanks for watching! Here are your free diamonds.\"", Engine.Dump());
        Harness.Click("ButtonCloseMessage");
        Harness.Seconds(0.5f);

        // The reward is checked after the message closes and half a second passes: 1000 starting
        // diamonds + 250 = 1250. The new total is shown on screen and saved under tunichDMDS.
        Assert.Equal(1250, CanvasUI.instance.TotalDiamonds);
        Assert.Contains("DiamondsText \"1250\"", Engine.Dump());
        Assert.Equal(1250, PlayerPrefs.GetInt("tunichDMDS"));
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// A normal game at 1000 points with no move left: closing the no-moves message ends it.
    /// </summary>
    static GameController UnlockDialogAtThousandPoints()
    {
        // The launch uses prefs built from a 1000-point save, and that score unlocks hard mode.
        // The unlock is saved as hard_unlocked = 1 before either dialog button is clicked.
        Harness.Launch(Harness.Prefs(SaveTests.NoMovesGame(1000)));
        GameController gc = Harness.Play();
        Assert.Contains("MessageText \"No more moves!\"", Engine.Dump());
        Harness.Click("ButtonCloseMessage");
        Assert.Contains("UnlockTitle \"Hard mode unlocked!\"", Engine.Dump());
        Assert.Equal(GameController.GAMESTATUS.UNLOCK, gc.status);
        Assert.Equal(1, PlayerPrefs.GetInt("hard_unlocked"));
        return gc;
    }

    [Fact]
    public void HardUnlockAtThousandPointsClosedStartsANewNormalGame()
    {
        GameController gc = UnlockDialogAtThousandPoints();

        // Closing the unlock dialog leads straight to a new normal game instead of a game-over
        // screen, with six empty cells and the score back at 0.
        Harness.Click("ButtonUnlockClose");
        Harness.Seconds(1.5f);

        Assert.DoesNotContain("UnlockTitle", Engine.Dump());
        Assert.DoesNotContain("GameOverTitle", Engine.Dump());
        Assert.Equal(6, gc.placeHolders.Count);
        Assert.All(gc.placeHolders, p => Assert.Equal(string.Empty, p.Status));
        Assert.Equal(0, gc.Score);
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HardUnlockAtThousandPointsPlayHardLoadsGameInHardMode()
    {
        UnlockDialogAtThousandPoints();

        // Playing hard reloads the Game scene, so the controller is read from
        // GameController.instance. The hard board has four cells against the six of normal mode,
        // and the mode is saved as tunichGM = 1.
        Harness.Click("ButtonUnlockPlayHard");
        Harness.Seconds(1.5f);

        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("UnlockTitle", Engine.Dump());
        Assert.Equal(4, GameController.instance.placeHolders.Count);
        Assert.Equal(1, PlayerPrefs.GetInt("tunichGM"));
        Assert.Empty(Engine.Errors);
    }
}
