/*
 * Holds the zone id and listener shared by the platform bridges and declares the Load, Show and
 * OnDestroy operations that each subclass supplies. Subclasses turn their platform's ad events
 * into calls to the protected notify methods. Each notify method forwards to the matching listener
 * method only when a listener was given; with a null listener the event is dropped.
 */
using UnityEngine;
using com.flymob.sdk.common.ads;

public abstract class FlyMobBaseBridge : IFlybMobBridge
{
    private IFlyMobBridgeListener listener;
    protected int zoneId;

    public abstract void Load();
    public abstract void Show();
    public abstract void OnDestroy();

    public FlyMobBaseBridge(int zoneId, IFlyMobBridgeListener listener)
    {
        this.zoneId = zoneId;
        this.listener = listener;
    }

    protected void notifyLoaded()
    {
        if (listener != null)
        {
            listener.Loaded();
        }
    }
    protected void notifyFailed()
    {
        if (listener != null)
        {
            listener.Failed();
        }
    }
    protected void notifyShown()
    {
        if (listener != null)
        {
            listener.Shown();
        }
    }
    protected void notifyClicked()
    {
        if (listener != null)
        {
            listener.Clicked();
        }
    }
    protected void notifyClosed()
    {
        if (listener != null)
        {
            listener.Closed();
        }
    }
    protected void notifyExpired()
    {
        if (listener != null)
        {
            listener.Expired();
        }
    }
}
