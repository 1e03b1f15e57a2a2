/*
 * Wraps a FlyMob interstitial that serves as both the interstitial and the rewarded ad, with
 * Heyzap and AdMob as fallbacks through AdsManager. The FlyMob object exists only when
 * AdsManager.isFlyMob is set at Start. Show requests use it when isLoaded, and otherwise fall back
 * to the other networks. isRewarded marks a rewarded show so that Closed can notify AdsManager.
 * The listener callbacks keep isLoaded current and reload after failures or expiry.
 */
using UnityEngine;

public class FlyMobCustom:MonoBehaviour,IFlyMobInterstitialListener
{

    private FlyMobInterstitial flyMobInterstitial;
    public bool isLoaded;
    public int tryConnect;
    private bool isRewarded;
    public int zoneId = 0;
    void Start () {
        isRewarded = false;
        tryConnect = 0;
        isLoaded=false;
        if(Singleton<AdsManager>.Instance.isFlyMob){
            flyMobInterstitial = new FlyMobInterstitial(zoneId);
           flyMobInterstitial.AddListener(this);
        }


    }
   
    
    public void LoadInterstitial(){
        isLoaded=false;
        isRewarded=false;
        if(Singleton<AdsManager>.Instance.isFlyMob){
            flyMobInterstitial.Load();
            // An AdMob interstitial is requested alongside, so a fallback can be loading while
            // FlyMob loads.
            Singleton<AdsManager>.Instance.SendMessage("LoadInterstitialAdmob");
        }


    }
    
public void ShowInterstitial(){
        isRewarded = false;
        if(Singleton<AdsManager>.Instance.isFlyMob){
            Debug.Log("IS LOADED = ?"+isLoaded);
            // Fallback order is FlyMob if loaded, then Heyzap if available, then AdMob through
            // AdsManager.
            if(isLoaded){
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ads:show:interstitial:flymob");
                flyMobInterstitial.Show();
                
            }else{
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ads:show:interstitial");
                if( Heyzap.HZInterstitialAd.IsAvailable() )
				{
					Heyzap.HZInterstitialAd.Show();
				}else{
                    Singleton<AdsManager>.Instance.SendMessage("ShowAdmobInterstitial");
                }
            }
            
        }else{
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ads:show:interstitial");
           
             
				Heyzap.HZInterstitialAd.Show();
		   
        }
        // After any show request, the ad is marked unloaded and the retry count restarts, giving
        // the next load a fresh set of attempts.
        isLoaded=false;
        tryConnect = 0;
    }

    public void ShowRewarded(){
if(Singleton<AdsManager>.Instance.isFlyMob){
            Debug.Log("IS LOADED = ?"+isLoaded);
            if(isLoaded){
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ads:show:rewarded:flymob");
                // Set before Show so the later Closed callback knows to report a reward.
                isRewarded = true;
                flyMobInterstitial.Show();
            }else{
                isRewarded = false;
                Singleton<AdsManager>.Instance.SendMessage("SHOW_HEYZAP_VIDEO_REWARDED");
            }
        }else{
            isRewarded = false;
            Singleton<AdsManager>.Instance.SendMessage("SHOW_HEYZAP_VIDEO_REWARDED");
        }
        isLoaded=false;
        tryConnect = 0;
    }




    public void Loaded(FlyMobInterstitial interstitial) {
		Debug.Log("Loaded FLYMOB");
        if(Singleton<AdsManager>.Instance.isFlyMob){
            isLoaded=true;
        }
         
    }


    public void Failed(FlyMobInterstitial interstitial) {
		Debug.Log("Failed");
        if(Singleton<AdsManager>.Instance.isFlyMob){
            isLoaded=false;
            // tryConnect counts failures since the last show; failures 1 to 9 each trigger a
            // reload, and the tenth stops, so up to ten loads in all.
            tryConnect++;
            if(tryConnect<10){
                LoadInterstitial();
            }
        }
        
    }


    public void Shown(FlyMobInterstitial interstitial) {
		Debug.Log("Shown");
    }


    public void Clicked(FlyMobInterstitial interstitial) {
		Debug.Log("Clicked");
    }


    public void Closed(FlyMobInterstitial interstitial) {
		Debug.Log("Closed");
        if(isRewarded){
            // The flag is cleared before notifying, so a repeated Closed does not report the
            // reward twice.
            isRewarded = false;
            Singleton<AdsManager>.Instance.SendMessage("FlyMobRewardedClosed");
        }
        
    }


    public void Expired(FlyMobInterstitial interstitial) {
		Debug.Log("Expired");
        if(Singleton<AdsManager>.Instance.isFlyMob){
            // An expired ad is reloaded without adding to tryConnect.
            isLoaded=false;
            LoadInterstitial();
        }
    }

    public void DestroyFlyMobInterst(){
        if(Singleton<AdsManager>.Instance.isFlyMob){
            flyMobInterstitial.OnDestroy();
        }
    }

    /// <summary>
    /// True when a FlyMob ad is loaded; otherwise it depends on Heyzap's rewarded video
    /// availability.
    /// </summary>
    public bool CheckIfIsRewardedLoaded(){
        
        if(isLoaded){
            return true;
        }else {
            return Singleton<AdsManager>.Instance.IsHEYZAP_VIDEO_AVAILABLE();
        }
        
    }
}
