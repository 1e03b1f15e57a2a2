/*
 * Single scene object that receives native interstitial events as string messages. It ignores each
 * argument and relays the event to the matching Did method of the bridge stored on the static
 * instance. Configure reuses an existing component if one is found, or creates a new GameObject
 * carrying it.
 */
using UnityEngine;


public class FlyMobIosBridgeListener : MonoBehaviour
{
    public FlyMobIosBridge Bridge { get; set; }
    public static FlyMobIosBridgeListener instance;


    private static  void ensureInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType(typeof(FlyMobIosBridgeListener)) as FlyMobIosBridgeListener;
            if (instance == null)
            {
                instance = new GameObject("FlyMobIosBridgeListener").AddComponent<FlyMobIosBridgeListener>();
            }
        }
    }

    private void Awake()
    {
        name = "FlyMobIosBridgeListener";
        // The object is kept across scene loads, so events that arrive after a scene change still
        // have a receiver.
        DontDestroyOnLoad(transform.gameObject);
    }

    public void InterstitialDidLoadAd(string args)
    {
        // Every handler goes through the static instance's Bridge, which the latest
        // FlyMobIosBridge constructor sets.
        instance.Bridge.DidLoadAd();
    }

    public void InterstitialDidFailToLoadAd(string args)
    {
        instance.Bridge.DidFailToLoadAd();
    }

    public void InterstitialDidShow(string args)
    {
        instance.Bridge.DidShow();
    }

    public void InterstitialDidClick(string args)
    {
        instance.Bridge.DidClick();
    }

    public void InterstitialDidClose(string args)
    {
        instance.Bridge.DidClose();
    }

    public void InterstitialDidExpire(string args)
    {
        instance.Bridge.DidExpire();
    }

    public static void Configure()
    {
        ensureInstance();
        instance.name = "FlyMobIosBridgeListener";
    }
}
