/*
 * Bridge whose operations only write log lines. It never calls a notify method, so its listener
 * receives no ad events, and Load and Show do nothing beyond logging.
 */
using UnityEngine;
using com.flymob.sdk.common.ads;

public class FlyMobEditorBridge : FlyMobBaseBridge
{
    public FlyMobEditorBridge(int zoneId, IFlyMobBridgeListener listener) : base(zoneId, listener)
    {
        Debug.Log(string.Format("FlyMobEditorBridge:Constructor(). You inited ad with zoneId {0}", zoneId));
    }

    public override void Load()
    {
        Debug.Log("FlyMobEditorBridge:Load(). Ad should start loading on the device!");
    }

    public override void Show()
    {
        Debug.Log("FlyMobEditorBridge:Show(). Ad with be shown on the device!");
    }

    public override void OnDestroy()
    {
        Debug.Log("FlyMobEditorBridge:OnDestroy().");
    }
}
