/*
 * Drives an interstitial through native functions linked into the app binary, the __Internal
 * DllImport target. The constructor creates the ad for the zone, and Load and Show call straight
 * through to native code. Results come back through the single FlyMobIosBridgeListener object,
 * which calls the Did methods here, and each of those forwards to a base-class notify method.
 */
using System.Runtime.InteropServices;
using UnityEngine;


public class FlyMobIosBridge : FlyMobBaseBridge
{
    public  FlyMobIosBridgeListener BridgeListener { get; set; }


	[DllImport("__Internal", EntryPoint = "FlyMobSDKCreateInterstitial")]
	private static extern void FlyMobSDKCreateInterstitial(int zoneID);

	[DllImport("__Internal", EntryPoint = "FlyMobSDKLoadInterstitial")]
	private static extern void FlyMobSDKLoadInterstitial();

	[DllImport("__Internal", EntryPoint = "FlyMobSDKShowInterstitial")]
	private static extern void FlyMobSDKShowInterstitial();


    public FlyMobIosBridge(int zoneId, IFlyMobBridgeListener listener) : base(zoneId, listener)
    {
        // The listener object must exist and point at this bridge before the native ad is created,
        // so that events have a target; because it holds one Bridge, the bridge built most
        // recently receives all events.
        FlyMobIosBridgeListener.Configure();
        FlyMobIosBridgeListener.instance.Bridge = this;

		FlyMobSDKCreateInterstitial(zoneId);
    }

    public static void FlyMobSDK()
    {
    }

    public void DidLoadAd()
    {
        notifyLoaded();
    }

    public void DidFailToLoadAd()
    {
        notifyFailed();
    }

    public void DidShow()
    {
        notifyShown();
    }

    public void DidClick()
    {
        notifyClicked();
    }

    public void DidClose()
    {
        notifyClosed();
    }

    public void DidExpire()
    {
        notifyExpired();
    }

    public override void Load()
    {
		FlyMobSDKLoadInterstitial();
    }

    public override void Show()
    {
		FlyMobSDKShowInterstitial();
    }

    public override void OnDestroy()
    {
        Debug.Log("FlyMobIosBridge:OnDestroy(). Not implemented yet!");
    }
}
