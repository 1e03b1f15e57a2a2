using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    [Fact]
    public void FirstLaunchTutorialPlayedThroughEndsAndIsNotShownAgain()
    {
        string prefs = Harness.NewPrefs();
        Harness.Launch(prefs);
        GameController gc = Harness.Play();
        Harness.Seconds(1);
        Assert.True(CanvasUI.instance.isTutorial);
        Assert.Contains("TutorialText \"Drag the slices from the tray onto the hexagons.\"", Engine.Dump());

        PlayThrough();

        Assert.False(CanvasUI.instance.isTutorial);
        Assert.False(PlayerPrefsX.GetBool("firstLaunch", true));
        Assert.Equal(10, gc.Score);   // the blast scores the ten slices of cells 4 and 5 after TUNICH_CLICK zeroes the score
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.Equal(3, ObjectsPool.instance.Get_PiecesToPlace().Count);
        string screen = Engine.Dump();
        Assert.DoesNotContain("Tutorial", screen);
        Assert.Contains("ButtonPause", screen);
        Assert.Empty(Engine.Errors);

        string next = Harness.RunProcess(prefs, "frames 60\nclick ButtonPlay\nframes 90\nshow\nquit\n");
        Assert.DoesNotContain("TutorialText", next);
        Assert.Equal(3, next.Split('\n').Count(l => l.StartsWith("Piece") && l.Contains("-650)")));
    }

    [Fact]
    public void PauseIsNotOfferedDuringTheTutorial()
    {
        // Pause's home or new game would restart the Game scene at a later tutorial step on an empty board, where it sticks.
        Harness.Launch();
        GameController gc = Harness.Play();
        Harness.Seconds(1);

        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.DoesNotContain("ButtonPause", Engine.Dump());
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// From the first deal to the meter tap.
    /// </summary>
    static void PlayThrough()
    {
        Place(-300, 0, 450);
        Place(0, 260, 300);
        Place(300, 260, 0);
        Harness.Seconds(3);
        Harness.Click("ButtonTutorial");
        Harness.Seconds(3);
        Assert.All(GameController.instance.placeHolders, c => Assert.Equal(5, c.Status.Length));   // each cell misses one slice
        Place(-300, -260, 0);   // cell 4 already holds side 5: the slice goes back to the tray
        Assert.Equal("02345", GameController.instance.placeHolders[4].Status);
        Place(-300, 0, 450);
        Place(0, 260, 300);
        Place(300, 0, -150);
        Harness.Seconds(3);
        Place(-300, 260, 0);
        Harness.Seconds(3);
        Harness.Click("ButtonTutorial");
        Harness.Seconds(3);
        Assert.True(GameController.instance.tunichEnabled);
        Program.Tap(0, -380);
        Harness.Seconds(2);
    }

    static void Place(float trayX, float x, float y)
    {
        Program.Drag(trayX, -650, x, y);
        Harness.Seconds(0.5f);
    }
}
