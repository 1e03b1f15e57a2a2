/*
 * Test screen with a Load and a Show button for one interstitial, which Start creates for the
 * zoneId set in the inspector. Load turns on all four global FlyMob flags, logs them and then
 * loads the ad. Show is enabled only while the loaded flag is set; the Loaded callback sets that
 * flag, and Show or Expired clear it. Each listener callback also stores its own name for the
 * label.
 */
using UnityEngine;
using com.flymob.sdk.common.ads;

public class FlyMobMenu : MonoBehaviour, IFlyMobInterstitialListener
{
    private FlyMobInterstitial flyMobInterstitial;
    private bool loaded;

    private string lastMessage;
    public int zoneId = 605778;

    void Start()
    {
        flyMobInterstitial = new FlyMobInterstitial(zoneId);
        flyMobInterstitial.AddListener(this);
    }

    void OnGUI()
    {
        var xPadding = 20;
        var buttonHeight = 30;
        var buttonMargin = 50;
        // Centres the two buttons: with a screen height of 800, Load sits at 400 - 30 - 25 = 345,
        // Show at 425 and the label at 505.
        var yCurrent = Screen.height / 2 - buttonHeight - buttonMargin / 2;

        GUI.color = Color.white;

        if (GUI.Button(new Rect(xPadding, yCurrent, Screen.width - xPadding * 2, buttonHeight), "Load"))
        {
            FlyMob.SetDebugMode(true);
            FlyMob.SetCoppa(true);
            FlyMob.SetDnt(true);
            FlyMob.SetTesting(true);

            Debug.Log(FlyMob.IsDebugMode());
            Debug.Log(FlyMob.IsCoppa());
            Debug.Log(FlyMob.IsDnt());
            Debug.Log(FlyMob.IsTesting());

            flyMobInterstitial.Load();
        }

        yCurrent = yCurrent + buttonMargin + buttonHeight;

        GUI.enabled = loaded;

        if (GUI.Button(new Rect(xPadding, yCurrent, Screen.width - xPadding * 2, buttonHeight), "Show"))
        {
            flyMobInterstitial.Show();
            loaded = false;
        }

        yCurrent = yCurrent + buttonMargin + buttonHeight;

        // Re-enabled so the label and any later controls are not greyed out when no ad is loaded.
        GUI.enabled = true;
        GUI.color = Color.black;

        if (lastMessage != null)
        {
            GUI.Label(new Rect(xPadding, yCurrent, Screen.width - xPadding * 2, 20), lastMessage);
        }
    }

    public void Loaded(FlyMobInterstitial interstitial)
    {
        Debug.Log("Loaded");
        lastMessage = "Loaded";
        loaded = true;
    }

    public void Failed(FlyMobInterstitial interstitial)
    {
        Debug.Log("Failed");
        // A failure leaves loaded untouched, so an ad loaded earlier keeps Show enabled.
        lastMessage = "Failed";
    }

    public void Shown(FlyMobInterstitial interstitial)
    {
        Debug.Log("Shown");
        lastMessage = "Shown";
    }

    public void Clicked(FlyMobInterstitial interstitial)
    {
        Debug.Log("Clicked");
        lastMessage = "Clicked";
    }

    public void Closed(FlyMobInterstitial interstitial)
    {
        Debug.Log("Closed");
        lastMessage = "Closed";
    }

    public void Expired(FlyMobInterstitial interstitial)
    {
        Debug.Log("Expired");
        lastMessage = "Expired";
        loaded = false;
    }
}
