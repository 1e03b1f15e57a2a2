/*
 * Runs every ad network the game uses. Start chooses between an AdMob native banner and a Heyzap
 * banner from the screen shape, reads the stored hide flag, then starts Heyzap and fetches a
 * rewarded video. Update polls the loaded scene each frame: in the game scene it preloads one
 * FlyMob interstitial and shows the banner once the tutorial is over, and on game over it shows
 * that interstitial once. Other scripts reach the private methods by SendMessage. Rewarded videos
 * go to FlyMob or Heyzap by system language, and a finished video from either calls
 * addDiamondsAfterVideo on dialog1.
 */
using UnityEngine;
using System.Collections.Generic;//used for push - getting values
using Heyzap;
using GameAnalyticsSDK;

using GoogleMobileAds.Api;
using GoogleMobileAds;

public class AdsManager : Singleton<AdsManager> {

	public int typeOfBanner;// 100  => native banner - 200 => banner heyzap
	private HZBannerShowOptions showOptions;
	/// <summary>
	/// Stored flag: 0 lets banners and interstitials show, 1 (written by SetToHide) suppresses
	/// them. Rewarded videos ignore it.
	/// </summary>
	private int isToHide;
	private bool testAds;

	private NativeExpressAdView nativeExpressAdView;
	public float screenWidhtInDP;
	public bool canUseNative;

	//flymob
	public bool isFlyMob=true;

	/// <summary>
	/// One-shot flag shared across scenes: set after the game scene preloads an interstitial,
	/// cleared after game over shows it, on the main scene, or when a FlyMob rewarded video closes.
	/// </summary>
	public bool isCalledLoadInterstitial=false;
	/// <summary>
	/// Set while the tutorial runs, so Update shows the banner on the first frame the tutorial has
	/// ended.
	/// </summary>
	private bool isToCheck=false;


	//admob
	private string adUnitId = "ADMOB_INTERSTITIAL_UNIT_ID";
	private InterstitialAd interstitial;
	private AdRequest request;

	public static int tryBanner = 0;

	/// <summary>
	/// A banner that finishes loading after the player has left the game scene is destroyed at
	/// once, so it never appears over other scenes.
	/// </summary>
	private HZBannerAd.AdDisplayListener listener = delegate(string adState, string adTag) {

		if(adState == "loaded" && SceneLoader.Instance.loadedScene != "scene_game"){
			HZBannerAd.Destroy();
		}

		if(adState == "error"){
			Debug.Log("JUX_NOT LOADED BANNER");
		}

		if(adState == "click"){

		}
	};


	// Use this for initialization
	void Start () {

		isToCheck = false;
		isCalledLoadInterstitial = false;

		// 0.5625 is 9:16, so a 1080x1920 portrait screen (0.5625) or a narrower one gets the
		// native banner, and a wider screen gets Heyzap.
		if(Camera.main.aspect <= 0.5625){
			canUseNative = true;
		}else{
			canUseNative = false;
		}

		// Converts pixels to dp on the 160 dpi baseline, e.g. 1080 px at 480 dpi gives 1080 / 3 =
		// 360 dp. The value is then capped at 360 and used as the native ad width.
		screenWidhtInDP =Screen.width/(Screen.dpi/160);

		if(screenWidhtInDP> 360){
			screenWidhtInDP =360;
		}else{
			
		}

		Debug.Log("SCREEN WIDHT IN DP = " + screenWidhtInDP);

		if(!canUseNative){
			typeOfBanner = 200;
		}else{
			typeOfBanner = 100;
		}


		isFlyMob = true;

		tryBanner = 0;

		gameObject.AddComponent<FlyMobCustom>();

		testAds = false;

		// Read before Initialization so that every later banner and interstitial call honours an
		// earlier SetToHide.
		isToHide = SecurePlayerPrefs.GetInt("pubb", "PREFS_SECRET_KEY_PLACEHOLDER");

		// should i hide ADS or not is stored in this two lines

		Initialization();
	}

	void Update(){

		if(SceneLoader.Instance.loadedScene == "scene_game" ){



			// This show check comes before the tutorial check, so a cleared tutorial shows the
			// banner in the same frame and the flag is not set again.
			if(isToCheck && !GameManager.Instance.isTutorial){

				isToCheck = false;
				SHOW_Banner();
			}


			if(GameManager.Instance.isTutorial){

				isToCheck = true;
			}

			// Preloads only once per visit to the game scene, because the flag stays set until
			// game over or the main scene clears it.
			if(!isCalledLoadInterstitial){
				LoadInterstitial();
				isCalledLoadInterstitial = true;
			}
			
		}else if(SceneLoader.Instance.loadedScene == "scene_gameOver"){
			
			if(isCalledLoadInterstitial){		// the reason theres this verification - this stop calling many times the method after rewarded video ; main means its on main scene

				SHOW_Interstitial();
				isCalledLoadInterstitial = false;
			}

		}else if(SceneLoader.Instance.loadedScene == "scene_main"){
			//reload
			if(isCalledLoadInterstitial){
				isCalledLoadInterstitial= false;

			}

		}
			
	}
	//----------ADmob


	void RequestInterstitial(){

		// Each call builds a new InterstitialAd and replaces the field.
		this.interstitial = new InterstitialAd(adUnitId);

		request = new AdRequest.Builder().Build();
		this.interstitial.LoadAd(request);
	}

	private void LoadInterstitialAdmob(){

		// Requests again only when no ad exists or the current one has not loaded, so a ready ad
		// is kept.
		if(this.interstitial == null){

			RequestInterstitial();

		}else{

			if(!this.interstitial.IsLoaded())
				RequestInterstitial();
		}

	}

	private void ShowAdmobInterstitial(){
		

		if(this.interstitial.IsLoaded()){

			GameAnalytics.NewDesignEvent("ads:show:interstitial:admob");

			this.interstitial.Show();

		}else{
			GameAnalytics.NewDesignEvent("ads:show:interstitial:admob:noloaded");
		}

	}



	// MadeFETCH - when load the initialization

	private void MadeFetch ()
	{
	// The listener is registered again on every fetch. Only a complete result grants diamonds, and
	// an incomplete one does nothing.
	HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {

		if( adState.Equals("incentivized_result_complete") ) {

			GameObject.Find("dialog1").GetComponent<dialog>().SendMessage("addDiamondsAfterVideo");
		}
		
		if( adState.Equals("incentivized_result_incomplete") ) {
			
		}
	};
	HZIncentivizedAd.SetDisplayListener( listener );

	HZIncentivizedAd.Fetch();
	}


	private void MadeBanner (bool native)
	{

	

		// If the native ad fails to load, HandleOnAdFailedToLoad calls back here with false, which
		// falls back to Heyzap.
		if(native){ //"native"

			typeOfBanner =100;
			RequestNativeExpressAdView();

		}else{


			if(canUseNative){
				nativeExpressAdView.Destroy();
			}

			// Setting 200 tells HIDE_Banner to destroy the Heyzap banner from now on.
			typeOfBanner =200;
			HZBannerAd.SetDisplayListener( listener );
			HZBannerAd.SetDisplayListener( listener );

			showOptions = new HZBannerShowOptions();
			showOptions.Position = "bottom";

			HZBannerAd.ShowWithOptions(ShowOptions);

		}

		
		
	}
	private void RequestNativeExpressAdView() 
	{
		
		string adUnitId = "ADMOB_NATIVE_UNIT_ID";

		// The ad size is screenWidhtInDP (at most 360) wide by 80 dp high, docked at the bottom.
		this.nativeExpressAdView = new NativeExpressAdView(adUnitId, new AdSize((int)screenWidhtInDP, 80), AdPosition.Bottom);
		
		this.nativeExpressAdView.LoadAd(new AdRequest.Builder().Build());

		// Raised when an ad is loaded into the banner view.
		
		this.nativeExpressAdView.OnAdLoaded += this.HandleOnAdLoaded;
		
		// Raised when an ad fails to load into the banner view.
		
		this.nativeExpressAdView.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
	}




	public void HandleOnAdLoaded(object sender, System.EventArgs args)
	{
		Debug.Log("JUX Ad loaded");

		// A load that finishes outside the game scene is thrown away, just as the Heyzap listener
		// does.
		if(!(SceneLoader.Instance.loadedScene== "scene_game")){

			// stop banner show in other places
			nativeExpressAdView.Destroy();
		}
	}
	
	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{

		// The fallback leaves typeOfBanner at 200, so later InitializeBannerOnGameScene calls go
		// straight to Heyzap.
		MadeBanner(false);

		Debug.Log("JUX Ad failed to load: " + args.Message);


	}

	// ------------------- BANNER-----------------




	private void HIDE_Banner() {


		if(isToHide == 0){

			if(typeOfBanner == 200){ 
				
				HZBannerAd.Destroy();
				
				
			}else if(typeOfBanner == 100 && nativeExpressAdView != null){

				nativeExpressAdView.Destroy();
			}
		}
		
	}
	private void SHOW_Banner() {

		// No banner during the tutorial; Update's isToCheck retries once the tutorial ends.
		if(isToHide == 0 && !GameManager.Instance.isTutorial){

			InitializeBannerOnGameScene();
		}
	}

	// generic Method inter

	private void call_HZ_INTERSTITIAL(){


		if(isToHide == 0){

			GetComponent<FlyMobCustom>().ShowInterstitial();


		}

	}


	// INTERSTITIAL  show uses the cross promotion ad or flymob
	private void SHOW_Interstitial(){

		if(isToHide == 0){

			// Cross promotion wins when it is enabled and has a sprite. It is then disabled, so
			// the next call goes to FlyMob.
			if(xPromoMNT.instance._enabled && xPromoMNT.instance.sprite != null){
				xPromoCanvasHandler.instance.SendMessage("ShowAD");
				xPromoMNT.instance._enabled = false;
			}else{

				call_HZ_INTERSTITIAL();
			}


		}
	}


	//-----
	private void LoadInterstitial(){

		GetComponent<FlyMobCustom>().LoadInterstitial();


	}


	private void SHOW_RewardedVideo(){
	    if (isToShowFlyMobAsRewarded()) {
	        GetComponent<FlyMobCustom>().ShowRewarded();
	    }
	    else {
	        if (HZIncentivizedAd.IsAvailable()) {
	            SHOW_HEYZAP_VIDEO_REWARDED();
	        }
	    }
	}
	
	private void SHOW_HEYZAP_VIDEO_REWARDED(){

		GameAnalytics.NewDesignEvent("ads:show:rewarded");

		HZIncentivizedAd.Show();
		
		
		// Fetching right after Show gets the next rewarded video ready and registers its listener
		// again.
		MadeFetch(); // sets for other video rewarded

	}
	//Banner



	// Initialization
	private void Initialization(){

		MessagesPrinter.Instance.PrintAMessage("Initialize HZP","log");

		// Heyzap must be started before the fetch or the test suite below.
		HeyzapAds.Start("HEYZAP_PUBLISHER_ID", 0);
		
		if(testAds)
			HeyzapAds.ShowMediationTestSuite();
		else
			MadeFetch();
		
	}




	// its called when scene game and for banners created after its use

	private void InitializeBannerOnGameScene(){


		if(typeOfBanner ==100){
			MadeBanner(true); // banner native

		}else{
			MadeBanner(false); //banner from heyzap
		}

	}

	public void InitializeSingleton() {


	}


	public HZBannerShowOptions ShowOptions{
		get{return showOptions;}

	}

	private void SetToHide(){

		// Persisted, so Start and Texts_Main.SetLabels see it on later launches.
		isToHide = 1;

		SecurePlayerPrefs.SetInt("pubb", isToHide, "PREFS_SECRET_KEY_PLACEHOLDER");
	}

	public int IsToHide{
		get{return isToHide;}

	}

	//check if videorewarded is avalible

	public bool IsVideoLoaded(){



		if(isToShowFlyMobAsRewarded()){

			// Checks the same network that SHOW_RewardedVideo would use, so availability matches
			// what will play.
			return GetComponent<FlyMobCustom>().CheckIfIsRewardedLoaded();


		}else{
			return IsHEYZAP_VIDEO_AVAILABLE();

		}
	}

	public bool IsHEYZAP_VIDEO_AVAILABLE(){ //called before try call video so could call a normal interstice
		
		
		return (HZIncentivizedAd.IsAvailable());
		
		
	}

	private void OnApplicationQuit(){

		HIDE_Banner();

		GetComponent<FlyMobCustom>().DestroyFlyMobInterst();
	}

	private bool isToShowFlyMobAsRewarded(){

	    // English, Japanese and German go to Heyzap; every other language goes to FlyMob.
	    if (Application.systemLanguage == SystemLanguage.English || Application.systemLanguage == SystemLanguage.Japanese || Application.systemLanguage == SystemLanguage.German) {
	        return false;
	    }

	    return true;
	}

	//------- FlyMob

	private void FlyMobRewardedClosed(){

		GameObject.Find("dialog1").GetComponent<dialog>().SendMessage("addDiamondsAfterVideo");

		// Clearing this also means a game-over scene skips its interstitial, and the game scene
		// preloads one again.
		isCalledLoadInterstitial = false;
	}

}
