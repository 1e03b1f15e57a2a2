using static SceneMaker;

/// <summary>
/// The background and theme selector: its UI lives in CanvasUI, shown while this scene is active.
/// </summary>
public static class BackGroundSelectorScene
{
    public static void Build()
    {
        MakeCamera(true);
    }
}
