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
        Assert.True(log.IndexOf("COUNTRY CODE IS") < log.IndexOf("initialization TAPDAQ"));
        Assert.True(Tapdaq.AdManager.IsRewardedVideoReady("second_chance"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NormalGameHasSixEmptyCellsAndThreeDealtPieces()
    {
        Harness.LaunchPlayed();
        GameController gc = Harness.Play();

        Assert.Equal(6, gc.placeHolders.Count);
        Assert.All(gc.placeHolders, p => Assert.Equal(string.Empty, p.Status));
        Assert.Equal(3, ObjectsPool.instance.Get_PiecesToPlace().Count);
        Assert.Equal(GameController.GAMESTATUS.WAIT_TOUCH, gc.status);
        Assert.Equal(3, Engine.Dump().Split('\n').Count(l => l.StartsWith("Piece")));
        Assert.Empty(Engine.Errors);
    }
}
