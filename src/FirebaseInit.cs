/*
 * Logs the game's analytics events through Firebase, with one method per event and at most two
 * parameters each. A single instance survives scene loads, and any later copy destroys itself.
 */
using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// The game's analytics: each method logs its event through Firebase analytics. Kept across scenes.
/// </summary>
public class FirebaseInit : MonoBehaviour
{
    public static FirebaseInit instance;

    void Awake()
    {
        // The first instance is kept across scenes. A later one destroys its own GameObject and
        // leaves instance unchanged.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Event_toolUsed(string tool)
    {
        FirebaseAnalytics.LogEvent("tool_used", "tool", tool);
    }

    public void Event_toolNotAvailable(string reason)
    {
        FirebaseAnalytics.LogEvent("tool_not_available", "reason", reason);
    }

    public void Event_toolClick(string tool)
    {
        FirebaseAnalytics.LogEvent("tool_click", "tool", tool);
    }

    public void Event_GAMEEND(int score)
    {
        FirebaseAnalytics.LogEvent("game_end", "score", score);
    }

    public void Event_Skins()
    {
        FirebaseAnalytics.LogEvent("skin_bought");
    }

    public void Event_PieceTheme()
    {
        FirebaseAnalytics.LogEvent("piece_theme_bought");
    }

    public void ADSEvent_VIEW(string adType, bool shown)
    {
        // shown is sent as the string "True" or "False", as bool.ToString gives it.
        FirebaseAnalytics.LogEvent("ad_view", new Parameter("type", adType), new Parameter("shown", shown.ToString()));
    }

    public void ADEvent_COMPLETE(bool diamonds)
    {
        // reward is "diamonds" when the flag is true and "second_chance" otherwise.
        FirebaseAnalytics.LogEvent("ad_complete", "reward", diamonds ? "diamonds" : "second_chance");
    }
}
