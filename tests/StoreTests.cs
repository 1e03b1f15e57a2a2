/*
 * Exercises store purchases through the on-screen buttons. A buy click made without Paid fails and
 * changes nothing, while the same click inside Paid grants diamonds or the no-ads option. Results
 * are read from CanvasUI, OBMENOAdsManager, Engine.Dump and a relaunched process that shares the
 * same prefs.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
    [Fact]
    public void PackBoughtAsTheProgramRunsFailsAndKeepsTheDiamonds()
    {
        Harness.LaunchPlayed();
        Harness.Click("ButtonStore");

        string log = Harness.Log(() => Harness.Click("ButtonBuy5000"));
        Harness.Seconds(0.5f);

        // Without paying, the purchase logs a failure and the balance stays at the starting 1000.
        Assert.Contains("OBMENO_Purchaser: purchase failed: ", log);
        Assert.Equal(1000, CanvasUI.instance.TotalDiamonds);
        Assert.Contains("StoreDiamondsText \"1000\"", Engine.Dump());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PaidPackAddsItsDiamonds()
    {
        Harness.LaunchPlayed();
        Harness.Click("ButtonStore");

        Paid(() => Harness.Click("ButtonBuy5000"));
        // A second buy made while the count still animates must add its pack too: 1000 + 5000 +
        // 5000 = 11000. One second later the scale has settled back to Vector3.one.
        Paid(() => Harness.Click("ButtonBuy5000"));   // while the count still pulses
        Harness.Seconds(1);

        Assert.Equal(11000, CanvasUI.instance.TotalDiamonds);
        Assert.Contains("StoreDiamondsText \"11000\"", Engine.Dump());
        Assert.Equal(Vector3.one, GameObject.Find("StoreDiamondsText").transform.localScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PaidNoAdsHidesNoAdsButtonAndStoreItemAndStopsFullScreenAds()
    {
        string prefs = Harness.Prefs();
        string launch = Harness.Log(() => Harness.Launch(prefs));
        // Before no-ads is bought, the launch shows the 'start' full-screen video.
        Assert.Contains("showing VIDEO 'start'", launch);
        Harness.Click("ButtonStore");
        string before = Engine.Dump();
        Assert.Contains("ButtonStoreNoAds ", before);
        Assert.Contains("ButtonNoAds ", before);

        Paid(() => Harness.Click("ButtonStoreNoAds"));
        Harness.Seconds(0.5f);

        Assert.True(OBMENOAdsManager.instance.IsNoAds());
        string screen = Engine.Dump();
        Assert.DoesNotContain("ButtonStoreNoAds ", screen);
        Assert.DoesNotContain("ButtonNoAds ", screen);
        Assert.Empty(Engine.Errors);

        // A new process using the same prefs must keep no-ads: the button is absent and no
        // full-screen ad is shown.
        string next = Harness.RunProcess(prefs, "frames 60\nshow\nquit\n");
        Assert.Contains("ButtonPlay ", next);
        Assert.DoesNotContain("ButtonNoAds ", next);
        Assert.DoesNotContain("Tapdaq stand-in: showing", next);
    }

    /// <summary>
    /// PayForTests is on only while buy runs. The finally turns it off even if the click throws, so
    /// later tests start with purchases failing.
    /// </summary>
    static void Paid(System.Action buy)
    {
        StandInStore.PayForTests = true;
        try
        {
            buy();
        }
        finally
        {
            StandInStore.PayForTests = false;
        }
    }
}
