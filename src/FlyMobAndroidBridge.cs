/*
 * Drives an interstitial held by a Java-side bridge object through Unity's JNI wrappers. The
 * constructor creates that object with the current activity and the zone id, then registers six
 * runnables. When Java runs one, it calls the matching Action method, which forwards through the
 * base-class notify method to the listener. Load and Show are plain Java calls, while OnDestroy,
 * also reached through Dispose, installs empty runnables before destroying and releasing the Java
 * object.
 */
using System;
using UnityEngine;

public class FlyMobAndroidBridge : FlyMobBaseBridge, IDisposable
{
    /// <summary>
    /// The field is static, so the activity is looked up once and shared by every bridge instance.
    /// </summary>
    private static AndroidJavaObject _activity = null;

    private AndroidJavaObject activity
    {
        get
        {
            if (_activity == null)
            {
                AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _activity;
        }
    }

    private AndroidJavaObject flyMobInterstitial;

    public FlyMobAndroidBridge(int zoneId, IFlyMobBridgeListener listener) : base(zoneId, listener)
    {
        flyMobInterstitial = new AndroidJavaObject("com.flymob.sdk.common.ads.unity.FlyMobInterstitialUnityBridge", activity, zoneId);

        AssignEvent("setLoadedListener", () => RunAction(LoadedAction));
        AssignEvent("setFailedListener", () => RunAction(FailedAction));
        AssignEvent("setShownListener", () => RunAction(ShownAction));
        AssignEvent("setClickedListener", () => RunAction(ClickedAction));
        AssignEvent("setClosedListener", () => RunAction(ClosedAction));
        AssignEvent("setExpiredListener", () => RunAction(ExpiredAction));
    }

    public void Dispose()
    {
        OnDestroy();
    }

    protected void LoadedAction()
    {
        notifyLoaded();
    }

    protected void FailedAction()
    {
        notifyFailed();
    }

    protected void ShownAction()
    {
        notifyShown();
    }

    protected void ClickedAction()
    {
        notifyClicked();
    }

    protected void ClosedAction()
    {
        notifyClosed();
    }

    protected void ExpiredAction()
    {
        notifyExpired();
    }

    protected void AssignEvent(string setter, Action listener)
    {
        var runnable = new AndroidJavaRunnable(() =>
        {
            if (listener != null)
            {
                listener();
            }
        });

        // Passes the wrapped action to the named Java setter; a null listener yields a runnable
        // that does nothing when run.
        flyMobInterstitial.Call(setter, runnable);
    }

    protected void RunAction(Action action)
    {
        if (action != null)
        {
            action();
        }
    }

    public override void Load()
    {
        flyMobInterstitial.Call("load");
    }

    public override void Show()
    {
        flyMobInterstitial.Call("show");
    }

    public override void OnDestroy()
    {
        // After the first call the field is null, so any later call, including one through
        // Dispose, does nothing.
        if (flyMobInterstitial != null)
        {
            // Callbacks are replaced with no-op runnables first, so no event reaches the listener
            // during or after destruction.
            AssignEvent("setLoadedListener", null);
            AssignEvent("setFailedListener", null);
            AssignEvent("setShownListener", null);
            AssignEvent("setClickedListener", null);
            AssignEvent("setClosedListener", null);
            AssignEvent("setExpiredListener", null);

            flyMobInterstitial.Call("onDestroy");
            flyMobInterstitial.Dispose();
            flyMobInterstitial = null;
        }
    }
}
