/*
 * Keeps one ad controller that persists across scenes, built on the Tapdaq SDK. InitializeTapdaq
 * starts the SDK and enables banners. Once the config loads, the banner and every placement are
 * preloaded, and Update shows the banner when it is ready outside the Load scene. Show_FS and
 * Show_RW decide which full-screen ad may play, using a stored no-ads flag, a one-time start
 * allowance and 30-second spacing for game_over. SDK callbacks stop and resume music, request new
 * banners, report views to analytics and hand rewards to the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using I2.Loc;


public class OBMENOAdsManager : MonoBehaviour {

	string userId;
	/// <summary>
	/// zero enabled, one disable
	/// </summary>
	int isNoAds;

	/// <summary>
	/// Set once in DontDestroyGO from the screen aspect ratio.
	/// </summary>
	[SerializeField] bool isIphoneX;

	public bool isIpad;

	public const string ADTYPE_BANNER = "banner";
    public const string ADTYPE_INTERSTITIAL = "interstitial";
    public const string ADTYPE_REWARDED = "rewarded";




	public static OBMENOAdsManager instance = null;


	
	public bool TAPDAQ_DEBUGGER = false;

	

	/// <summary>
	/// Allows a single ad on the "start" placement. Start sets it only when ads are enabled, and it
	/// is cleared once that ad shows or the Game scene is first reached.
	/// </summary>
	public bool canShowStart = false;


	/// <summary>
	/// Minimum seconds, counted from timeLastAD, before another game_over ad may show.
	/// </summary>
	float timeBeetweenAds = 30;

	/// <summary>
	/// -1 means the Game scene has not been seen yet. Update then stores Time.time, and closing a
	/// game_over ad refreshes it.
	/// </summary>
	float timeLastAD = -1;

	/// <summary>
	/// Stops Update from calling ShowBanner every frame; RequestNewBanner clears it so the next
	/// ready banner gets shown.
	/// </summary>
	bool bannerLoaded = false;

	/// <summary>
	/// Update shows no banner until InitializeTapdaq has run.
	/// </summary>
	bool initializationCalled = false;
    // METHODS




    public bool IsNoAds()
    {
        // Any value other than 0 counts as no-ads here.
        if (isNoAds.Equals(0))
        {
            return false;
        }
        else
        {
            return true;
        }
        
    }

	
   

	

   
   


    public bool isAvailableRW(string placement)
    {
        return Tapdaq.AdManager.IsRewardedVideoReady(placement);
    }

   

    /// <summary>
    /// Video is checked before the static interstitial, the same order ShowVideoOrInterstitial uses
    /// to pick what to play.
    /// </summary>
    public bool isInterstitialAvailable(string placement)
    {
   
        if (Tapdaq.AdManager.IsVideoReady(placement))
        {

            Debug.Log("MTSADSMANAGER: video ready: placemet: " + placement);

            return true;
        }
        else

        if(Tapdaq.AdManager.IsInterstitialReady(placement))
        {

                Debug.Log("MTSADSMANAGER: interstitial ready: placemet: " + placement);

                        return true;
        }

         Debug.Log("MTSADSMANAGER: video & interstitial not ready: placemet: " + placement);
        
        return false;
    }




    void Awake()
    {
    
        DontDestroyGO();
    }

    void Start()
    {
         // Reads the value SetNoAds stores under the same key; 1 means ads were removed.
         isNoAds = SecurePlayerPrefs.GetInt("pubb","YOUR_PREFS_ENCRYPTION_KEY");

       if (isNoAds.Equals(1)){
           canShowStart = false;
       }
       else{
           canShowStart = true;
       }

       


    }
    void Update()
    {
        // -1 is assigned literally, so the exact float comparison works as a sentinel.
        if(timeLastAD.Equals(-1)){
            if(SceneManager.GetActiveScene().name == "Game"){
                Debug.Log("OBMENOAdsmanger : start count timer ads");
                timeLastAD = Time.time;
                // Reaching Game starts the game_over cooldown and cancels any unused start ad, so
                // that ad can only appear before the first game.
                canShowStart = false;
            }
        }

        // Shows the banner once per request, because bannerLoaded stays true until a new banner is
        // requested.
        if(!SceneManager.GetActiveScene().name.Equals("Load") && initializationCalled && ! bannerLoaded && !IsNoAds()){
            if(Tapdaq.AdManager.IsBannerReady()){
                bannerLoaded = true;
                Show_Banner();
            }
        }

    }

    /// <summary>
    /// Hides the banner while paused and requests a fresh one on resume; the cleared bannerLoaded
    /// lets Update show it once it is ready.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        if(pauseStatus) {//pause
            Debug.Log("CHECK:MTSADSMANAGER:hide current banner from pause");
                   if(bannerLoaded)
                   Hide_Banner();

          
        } else {//from pause
              Debug.Log("CHECK:MTSADSMANAGER:request new banner from pause");
            RequestNewBanner();
        }

        Tapdaq.AdManager.OnApplicationPause(pauseStatus);
    }


    void RequestNewBanner(){
         // Uses the smart size here, while the first request after the config loads uses the
         // standard size.
         Tapdaq.AdManager.RequestBanner(Tapdaq.TDMBannerSize.TDMBannerSizeSmart);
           bannerLoaded = false;
    }

    void OnEnable()
    {
        // These handlers attach to static SDK events, so each subscription here is undone in
        // OnDisable.
        Tapdaq.TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
        Tapdaq.TDCallbacks.TapdaqConfigFailedToLoad += OnTapdaqConfigFailToLoad;
        Tapdaq.TDCallbacks.AdAvailable += OnAdAvailable;
        Tapdaq.TDCallbacks.AdClosed += OnAdClosed;
        Tapdaq.TDCallbacks.RewardVideoValidated += OnRewardVideoValidated;
        Tapdaq.TDCallbacks.AdDidDisplay += OnAdStarted;
    }

    void OnDisable()
    {
        Tapdaq.TDCallbacks.TapdaqConfigLoaded -= OnTapdaqConfigLoaded;
        Tapdaq.TDCallbacks.TapdaqConfigFailedToLoad -= OnTapdaqConfigFailToLoad;
        Tapdaq.TDCallbacks.AdAvailable -= OnAdAvailable;
        Tapdaq.TDCallbacks.AdClosed -= OnAdClosed;
        Tapdaq.TDCallbacks.RewardVideoValidated -= OnRewardVideoValidated;
        Tapdaq.TDCallbacks.AdDidDisplay -= OnAdStarted;
    }




    bool IphoneX() {
		float aspect = (float)Screen.width / (float)Screen.height;
		// 1125/2436 is about 0.462. A portrait screen within 0.01 of it counts, so landscape
		// ratios above 1 cannot match.
		float iphonex = 1125.0f / 2436.0f;
		if(Mathf.Abs(aspect - iphonex) < 0.01f) {
			return true;
		}

		return false;
	}

    bool IsIpad() {
		float aspect = (float)Screen.width / (float)Screen.height;
		float ipad = 3.0f / 4.0f;
		// Matches 3:4 portrait screens, with ratios between 0.74 and 0.76.
		if(Mathf.Abs(aspect - ipad) < 0.01f) {
			return true;
		}

		return false;
	}



    void DontDestroyGO()
    {
        // The first instance survives scene loads and measures the device once; later copies
        // destroy their own GameObject.
        if (instance == null)
        {
            instance = this;
            isIphoneX = IphoneX();
            isIpad = IsIpad();
            GameObject.DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }




	
	void Show_Banner()
    {
    
        if (isNoAds == 1)
        {
            return;
        }

    
        // Only called from Update, once the banner is ready.
        Tapdaq.AdManager.ShowBanner(Tapdaq.TDBannerPosition.Top);
    }

	

    public void Hide_Banner()
    {

        if (isNoAds == 1)
        {
            return;
        }

       
        Tapdaq.AdManager.HideBanner();
    }

	
	
	
    /// <summary>
    /// Ps: placements are imported from TD Dashboard.
    /// </summary>
    /// <param name="placement"></param>
    public void Show_FS(string placement)
    {
        // No-ads users still get the game_diamonds placement, whose close event moves the game to
        // waiting for a diamond reward.
        if (isNoAds.Equals(1) && !placement.Equals("game_diamonds"))
        {
            return;
        }

        if(!isInterstitialAvailable(placement)){
            return;
        }

    

       // The start placement ignores the cooldown and plays at most once while canShowStart is
       // true; the method returns either way.
       if(placement.Equals("start")){
           if(canShowStart){
                canShowStart = false;
                ShowVideoOrInterstitial(placement);
           }
           return;
       }

       // Example: timeLastAD 35 and Time.time 50 give 15, which is under 30, so a game_over ad is
       // skipped. Other placements skip this check.
       float timeDif = Mathf.Abs(Time.time - timeLastAD);
       //stop if FS to ads at 30 sec !
       if(placement.Equals("game_over") &&  timeDif < timeBeetweenAds){
           return;
       }


        ShowVideoOrInterstitial(placement);

        


    }


    /// <summary>
    /// If neither format is ready, nothing plays; Show_FS has already checked readiness.
    /// </summary>
    private void ShowVideoOrInterstitial(string _placement){
        if (Tapdaq.AdManager.IsVideoReady(_placement)) {
                Debug.Log("MTSADSMANAGER: show an interstitial: type : VIDEO for placement: " + _placement);

        


                Tapdaq.AdManager.ShowVideo(_placement);

            

            return;

        }

        if (Tapdaq.AdManager.IsInterstitialReady(_placement)) {
                Debug.Log("MTSADSMANAGER: show an interstitial: type : VIDEO for placement: " + _placement);

           


                Tapdaq.AdManager.ShowInterstitial(_placement);

           

            return;
        }
    }


    public void Show_RW(string placement)
    {
        if (!Tapdaq.AdManager.IsRewardedVideoReady(placement))
        {
          // When no rewarded video is ready in the Game scene, SecondChance is flagged to count
          // instead and nothing is shown. Elsewhere ShowRewardVideo is still called.
          if (SceneManager.GetActiveScene().name.Equals("Game") && GameController.instance.SecondChancheGO.GetComponent<SecondChance>())
          {
                        GameController.instance.SecondChancheGO.GetComponent<SecondChance>().isToCount = true;
                        return;
          }
        }
        Tapdaq.AdManager.ShowRewardVideo(placement);
    }

    public void SetNoAds()
    {
        // Hides the banner before the flag changes, since Hide_Banner returns early once isNoAds
        // is 1. The value is also stored for the next Start.
        Hide_Banner();
        isNoAds = 1;
        SecurePlayerPrefs.SetInt("pubb", 1, "YOUR_PREFS_ENCRYPTION_KEY");
    }

    // EVENTS

    #region Tapdaq

    public void InitializeTapdaq(bool isGDPRUser)
    {


        if(TAPDAQ_DEBUGGER.Equals(true)){
             Tapdaq.AdManager.LaunchMediationDebugger();
        }
        Debug.Log("MTSADSMANAGER: initialization TAPDAQ: is GDPR user : " + isGDPRUser);
        if(isGDPRUser.Equals(false)){

            Debug.Log("MTSADSMANAGER: init for NOGPDR: AdManager.InitWithConsent(TDStatus.FALSE, TDStatus.UNKNOWN, TDStatus.UNKNOWN)");
            Tapdaq.AdManager.InitWithConsent(Tapdaq.TDStatus.FALSE, Tapdaq.TDStatus.UNKNOWN, Tapdaq.TDStatus.UNKNOWN);

        }else{

            Debug.Log("MTSADSMANAGER: init for GPDR: AdManager.Init()");
            Tapdaq.AdManager.Init();

        }

        // Set right after the init call, without waiting for the config to load.
        initializationCalled = true;
    }

    // Tapdaq
    void OnTapdaqConfigLoaded()
    {
        //  Preloads Ads for availability faster

        // Tag is used to identify these preloads in other callbacks for example: OnAdAvailable
  
     

        if(isNoAds.Equals(0)){
            // The banner is requested only while ads are enabled; Update shows it once it is
            // ready.
            Tapdaq.AdManager.RequestBanner(Tapdaq.TDMBannerSize.TDMBannerSizeStandard);
           
        }

         

      // Preloads both interstitial and video for each full-screen placement, since Show_FS plays
      // whichever is ready, plus the two rewarded placements.
      Tapdaq.AdManager.LoadInterstitial("start");
      Tapdaq.AdManager.LoadVideo("start");


      Tapdaq.AdManager.LoadInterstitial("game_over");
         

   
      Tapdaq.AdManager.LoadVideo("game_over");

     Tapdaq.AdManager.LoadInterstitial("game_diamonds");
        Tapdaq.AdManager.LoadVideo("game_diamonds");

     Tapdaq.AdManager.LoadRewardedVideo("store_diamonds");
     Tapdaq.AdManager.LoadRewardedVideo("second_chance");
    }

    void OnTapdaqConfigFailToLoad(Tapdaq.TDAdError error)
    {
        // Tapdaq failed to load config
    }

    // Called when a video or interstitial becomes available, use this for delayed ad presentations
    void OnAdAvailable(Tapdaq.TDAdEvent e)
    {
        
    }

    // Called when a video or interstitial is closed
    void OnAdClosed(Tapdaq.TDAdEvent e)
    {
        if (e.IsInterstitialEvent() || e.IsVideoEvent())
        {
                Debug.Log("MTSADSMANAGER: Interstitial: static: closed");
                if(e.tag.Equals("game_diamonds")){
                    // Closing a game_diamonds ad moves the game into waiting for its diamond
                    // reward.
                    GameController.instance.status = GameController.GAMESTATUS.WAIT_TO_BE_REWARDED_DIAMONDS;
                    GameController.instance.ShowMessage();


                }else if(e.tag.Equals("game_over")){
                   // The game_over cooldown restarts when the ad closes, not when it starts.
                   timeLastAD = Time.time;
                }

                 // Only a banner that was shown is replaced; the new request clears bannerLoaded
                 // so Update shows the new one.
                 if(!instance.IsNoAds() && bannerLoaded){

                     Debug.Log("CHECK:MTSADSMANAGER:request new banner from AD close");
                   RequestNewBanner();

                     }

            // Resumes the music stopped in OnAdStarted.
            SoundsManager.instance.PlayMusic();

           
        }
        else if (e.IsRewardedVideoEvent())
        {
                Debug.Log("MTSADSMANAGER: rewarded: closed");

            if (!instance.IsNoAds() && bannerLoaded)
            {
                
                   Debug.Log("CHECK:MTSADSMANAGER:request new banner from AD close");
                        RequestNewBanner();
            }

            SoundsManager.instance.PlayMusic();

           

        }

    }

    // Called when a video, interstitial has started displaying
    void OnAdStarted(Tapdaq.TDAdEvent e)
    {

        // Any ad other than a banner stops the music and, for users with ads enabled, hides the
        // banner.
        if(!e.IsBannerEvent() && !instance.IsNoAds() && Tapdaq.AdManager.IsBannerReady()){

             Debug.Log("CHECK:MTSADSMANAGER:hide current banner from AD start");
              // The banner is hidden only if a banner is ready.
              Hide_Banner();
        }

        if(!e.IsBannerEvent()){
             SoundsManager.instance.StopMusic();
        }

        if (e.IsInterstitialEvent())
        {
                Debug.Log("MTSADSMANAGER: Interstitial: static: shown");
                FirebaseInit.instance.ADSEvent_VIEW(ADTYPE_INTERSTITIAL, true);


        }
        else if (e.IsVideoEvent())
        {
                // Video interstitials are also reported under the interstitial type.
                Debug.Log("MTSADSMANAGER: Interstitial: video: shown");
                FirebaseInit.instance.ADSEvent_VIEW(ADTYPE_INTERSTITIAL, true);


        }
        else if (e.IsRewardedVideoEvent())
        {
                Debug.Log("MTSADSMANAGER: Rewarded: shown");
                FirebaseInit.instance.ADSEvent_VIEW(ADTYPE_REWARDED, true);


        }
        else if (e.IsBannerEvent())
        {
                Debug.Log("MTSADSMANAGER: banner: impression");
                FirebaseInit.instance.ADSEvent_VIEW(ADTYPE_BANNER, true);
        }

    }

    // Called when the user watched a video until the end
    void OnRewardVideoValidated(Tapdaq.TDVideoReward videoReward)
    {
        string placement = videoReward.Tag;

        Debug.Log("I got " + videoReward.RewardAmount + " of " + videoReward.RewardName + "   tag=" + videoReward.Tag + " IsRewardValid " + videoReward.RewardValid + " CustomJson: " + videoReward.RewardJson);

        if (videoReward.RewardValid)
        {
                Debug.Log("MTSADSMANAGER: Rewarded: completed: tag: " + placement);

            // Any tag containing "diamonds" grants 500 diamonds; every other tag, such as
            // second_chance, goes to RewardUsers.
            if(placement.Contains("diamonds")){
                CanvasUI.instance.AddDiamonds("HAF!666&",500);
                FirebaseInit.instance.ADEvent_COMPLETE(true);
            }else{
                GameController.instance.RewardUsers();
               FirebaseInit.instance.ADEvent_COMPLETE(false);
            }

        }
        else
        {
                Debug.Log("MTSADSMANAGER: Rewarded: NOT completed");

            // An unfinished video in the Game scene, outside store_diamonds, flags SecondChance to
            // count, as Show_RW does when no video is ready.
            if (SceneManager.GetActiveScene().name.Equals("Game") && (!videoReward.Tag.Equals("store_diamonds")) && GameController.instance.SecondChancheGO.GetComponent<SecondChance>())
            {
                GameController.instance.SecondChancheGO.GetComponent<SecondChance>().isToCount = true;
            }

        }



    }

    #endregion









}
