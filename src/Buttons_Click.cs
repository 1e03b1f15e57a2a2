using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System.Security.Cryptography;
using UnityEngine.Purchasing;
using GameAnalyticsSDK;

/// <summary>
/// Button handlers for the menu, game, pause, info, tutorial and game-over screens. It also keeps
/// the reload state that Reload_isPressed and ReloadPressed read.
/// </summary>
public class Buttons_Click : MonoBehaviour {

	GameObject canvasGO;
	bool fromDialog;
	bool reloadPressed;

	void Start(){
		fromDialog = false;
		reloadPressed = false;
		// Looked up once here. Every FadeOUT call below needs an object named "Canvas" in the
		// scene.
		canvasGO = GameObject.Find ("Canvas");
	}

	// ====================Footer Buttons Menu

	public void PressedAchievement(){ 		// press Achievments button

		PlaySoundButton();
	
		GameServicesInit.Instance.ShowAchievement();
	}

	public void PressedLeaderBoard(){

		PlaySoundButton();

		GameServicesInit.Instance.ShowLeaderBoard();
	}

	public void PressedLogin(){

		PlaySoundButton();

		GameServicesInit.Instance.ShowLeaderBoard();
	}

	public void TutorialPressed(){

		PlaySoundButton();

		GameManager.Instance.SendMessage("StartTutorialFromSettings");

		PlayGamePressed();
	}

	public void PlayGamePressed(){		// press to play now button. When is in seetings scene

		// No click sound is played while the info scene is loaded.
		if(!(SceneLoader.Instance.GetSceneLoaded()=="scene_info")){
			PlaySoundButton();
		}

		// Fade first, then load the scene after 0.5 s so the fade has time to finish.
		canvasGO.GetComponent<CanvasHandler>().FadeOUT();
		SceneLoader.Instance.InvokeSceneWithDelay("Load_Scene_Game",0.5f);
	}

	public void InfoPressed(){			// press to info button-  When is in seetings scene
		PlaySoundButton();

		canvasGO.GetComponent<CanvasHandler>().FadeOUT();
		SceneLoader.Instance.InvokeSceneWithDelay("Load_Scene_Info",0.5f);
	}


	public void pressed_Mode_Play(bool isExpert){		// press to expert or normal button and starts the play

		// Expert stays locked until the normal best score reaches 1000. Main_currentgame_handler
		// uses the same threshold for the lock icon.
		if(isExpert && GameManager.Instance.Get_bestScore_NORMAL() < 1000){ //to be expert need to get a normal mode. bestScore will be greather then 1000
			// show dialog saying u must reach 1000 score in normal mode to be expery

			GameObject.Find("Dialogs_Modes").GetComponent<Dialog_Modes>().SendMessage("ShowDialog",2);
		}else{

			// Nothing is lost if the mode is the same or the current game has 0 points. Otherwise
			// dialog 0 asks before the saved game is dropped.
			if(GameManager.Instance.IsExpertMode() == isExpert || GameManager.Instance.CurrentPoints == 0){

					GameManager.Instance.SetMode(isExpert);
					PlayGamePressed();
			}else{ // the new game bein start is from another mode so its need to erase last session from stuck. is better say on the screen he will lose the prev hand

				GameObject.Find("Dialogs_Modes").GetComponent<Dialog_Modes>().SendMessage("ShowDialog",0);
			}
		}
	}

	private void LostPrevGameAndStartANew(bool isExpert){

		// Reset before SetMode so the new game starts empty in the chosen mode.
		GameManager.Instance.SendMessage("ResetGame"); // reset current game and begin a new in the mode selected
		GameManager.Instance.SetMode(isExpert);

		PlayGamePressed();
	}

	//PLAY GAME buttons

	public void backToMainPressed(){ //back button

		PlaySoundButton();

		GameManager.Instance.SendMessage("StopTimer",true);


		if(SceneLoader.Instance.GetSceneLoaded() == "scene_game"){
			AdsManager.Instance.SendMessage("HIDE_Banner");

			// if isn't tutorial SHOW_ interstitial tutorial

			if(!GameManager.Instance.isTutorial){
				AdsManager.Instance.SendMessage("SHOW_Interstitial");
			}

			// Blocks piece moves during the 0.5 s before the main scene loads.
			GameObject.Find("Pieces").GetComponent<Pieces>().cantMove = true;
			//CANCEL THE TUTORIAL

			if(!GameManager.Instance.IsTutorialDidOnceTime()) {

				if(GameManager.Instance.isTutorial){

					GameManager.Instance.isTutorial = true;

					TutorialHandler.Instance.TutorialScreen = -1;

					GameManager.Instance.RestoreOrCreateNewBoard();
				}
			}else{

				if(GameManager.Instance.isTutorial){
					GameManager.Instance.isTutorial = false;

					TutorialHandler.Instance.TutorialScreen = -1;

					GameManager.Instance.SendMessage("ResetGame");
				}

			}
		}

		SceneLoader.Instance.InvokeSceneWithDelay("Load_Scene_Main",0.5f);
	}
		
	public void storePressed(){ //buys


		PlaySoundButton();

		GameObject.Find("containerButtons").GetComponent<ContainerButtons>().ShowBuy();
	}

	public void pausePressed(){ // pause in game
		// abre o dialog e realmente pausa a partida

		if(!GameObject.Find("Pieces").GetComponent<Pieces>().isMoving){
			PlaySoundButton();

			GameManager.Instance.SendMessage("StopTimer",true);
			GameObject.Find("Dialogs").GetComponent<Dialgos_Activation_Handler>().showPause();
		}
	}

	//paused buttons

	public void gamePlay_Main_Pressed() // pausemenu Back buttons
	{
		PlaySoundButton();

		GameManager.Instance.SendMessage("StopTimer",true);

		// Keeps the closing dialog from turning the pieces back on before the scene changes.
		GameObject.Find("dialogPause").GetComponent<dialog>().isToReactivePieces = false;
		GameObject.Find("dialogPause").GetComponent<dialog>().Click_close();

		// Once inactive, Pieces can no longer be found with GameObject.Find.
		GameObject.Find("Pieces").SetActive(false);

		// The 0.25 s lets the dialog close before the 0.5 s fade, so the scene changes about 0.75
		// s after the press.
		Invoke("FadeCanvasDelay_toMain",0.25f);

	}


	public void pause_Continue_Pressed(){
		PlaySoundButton();

		GameObject.Find("dialogPause").GetComponent<dialog>().Click_close();
	}

	public void FadeCanvasDelay_toMain(){
		canvasGO.GetComponent<CanvasHandler>().FadeOUT();
		SceneLoader.Instance.InvokeSceneWithDelay("Load_Scene_Main",0.5f);
	}

	public void FadeCanvasDelay_toGame(){
		canvasGO.GetComponent<CanvasHandler>().FadeOUT();
		SceneLoader.Instance.InvokeSceneWithDelay("Load_Scene_Game",0.5f);
	}

	public void pauseMenu_NewGame_Pressed(){
		PlaySoundButton();

		AdsManager.Instance.SendMessage("HIDE_Banner");
		AdsManager.Instance.SendMessage("SHOW_Interstitial");

		GameManager.Instance.SendMessage("StopTimer", false);

		GameObject.Find("dialogPause").GetComponent<dialog>().isToReactivePieces = false;
		GameObject.Find("dialogPause").GetComponent<dialog>().Click_close();

		// Pieces are hidden before ResetGame, and the game scene is then reloaded.
		GameObject.Find("Pieces").SetActive(false);
		GameManager.Instance.SendMessage("ResetGame");


		Invoke("FadeCanvasDelay_toGame",0.25f);
	}

	//----------------Info SCENE---------------

	public void Info_Store_Pressed(){
		PlaySoundButton();
		Application.OpenURL (LinksManager.Instance.Link_STORE);

	}
		
	public void Info_Facebook_Pressed(){
		PlaySoundButton();

		Application.OpenURL (LinksManager.Instance.Link_FB);

	}

	public void Info_StartUP_Pressed(){
		PlaySoundButton();
		Application.OpenURL (LinksManager.Instance.Link_Startup);
	}

	public void Info_CalviTo_Pressed(){
		PlaySoundButton();

		Application.OpenURL (LinksManager.Instance.Link_CalviTo);
	}

	// TUTORIAL stuman BUTTONS

	public void PressedTut_continueButton(){ //press the continue button when have a text tutorial

		PlaySoundButton();

		// Only tutorial screens 2, 5 and 7 need extra work here. Only screen 5 moves the screen
		// index forward in this method.
		if(TutorialHandler.Instance.TutorialScreen== 2){	// second screen of tutorial select

			GameObject.Find("Stone").GetComponent<Stone>().FreeAllHexagons();
			GameObject.Find("Stone").GetComponent<Stone>().CreateBoardForTutorial();

		}else if(TutorialHandler.Instance.TutorialScreen == 5){ // after the big wind


			TutorialHandler.Instance.TutorialScreen ++;

		}else if(TutorialHandler.Instance.TutorialScreen == 7){ // to leave the init screen of tutorial

			if(GameObject.Find("Container_button_tutorial").GetComponent<TutorialButtonTextHandler>().TutorialEndGO.activeSelf){
				GameObject.Find("Container_button_tutorial").GetComponent<TutorialButtonTextHandler>().TutorialEndGO.GetComponent<Animator>().SetTrigger("trigger_out");
			}

			GameManager.Instance.SendMessage("StopTimer", false); //freeze timer


		}

		GameObject.Find("Container_button_tutorial").GetComponent<Animator>().SetTrigger("button_continue_disappear");

	}




	// when reload button should generate new pieces for hands machine
	public void Pressed_BT_reload(){		//called from button pressed. need to check if has sufficientes diamonds


		// Reload is ignored while pieces are moving.
		if(GameObject.Find("Pieces").GetComponent<Pieces>().isMoving == false){


			// This only starts the animation. The stone value is charged later, in
			// Reload_isPressed.
			if(GameManager.Instance.GetValueStone() <= GameManager.Instance.GetTotalDiamonds() ){ // has sufficient diamons so let play,he will not need to buy

				PlaySoundButton();

				GameServicesInit.Instance.SendMessage("Unlock_Achievement_Reload");

				// start the animation of reload
				GameObject.Find("Pieces").GetComponent<Animator>().enabled = true;

				SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_piece_discarded);

			}else{ // hes loose. so animation shouldnt be played until he get diamonds or choose another movement


				// The buy dialog only opens once the localized price text is present.
				if(CustomLocalizationText.Instance.cost_1500_diamonds!=string.Empty){
					PlaySoundButton();
					
					GameObject.Find("Dialogs").GetComponent<Dialgos_Activation_Handler>().ActiveFromReload();
				}


			}
		}
	}

	/// <summary>
	/// Runs after the reload animation. reloadPressed is true only while pieces are regenerated, so
	/// code run inside those SendMessage calls sees ReloadPressed as true. The dialog path charges
	/// no diamonds.
	/// </summary>
	private void Reload_isPressed(){

		// comes from hands() - > stone (burns diamonds)

		if(fromDialog){
			reloadPressed = true;
			GameObject.Find("Pieces").SendMessage("SetOUTPosition");
			GameObject.Find ("Pieces").SendMessage ("GeneratePiecesSerie",false);
			reloadPressed = false;

		}else{ // comes from normal reload process

			reloadPressed = true;
			if(GameObject.Find("Stone").GetComponent<Button>().enabled == true){
				GameObject.Find("Stone").GetComponent<Animator>().enabled = false;
			}

			GameObject.Find("Pieces").SendMessage("SetOUTPosition");
			GameObject.Find ("Pieces").SendMessage ("GeneratePiecesSerie",false);

			reloadPressed = false;

			// The current cost is removed before AddPriceToStoneValue raises it, so this order
			// decides what the player pays.
			GameManager.Instance.SendMessage("RemoveDiamonds",GameManager.Instance.GetValueStone()); //remove diamonds
			bool soundAlow = true;

			// With a cost of 0, RemoveDiamonds removes nothing and no sound or pulse plays.
			if(GameManager.Instance.GetValueStone() == 0){ // the reload is free.had 3 diamonds but more restart

				soundAlow = false;

			}

			GameManager.Instance.SendMessage("AddPriceToStoneValue");

			GameObject.Find("Texts_game").SendMessage("SetLabels");


			if(soundAlow){
				SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_diamonds_removed);
				GameObject.Find("Texts_game").GetComponent<Texts_game>().totalDiamonds.gameObject.GetComponent<Animator>().SetTrigger("trigger_pulse");
			}





		}

		// The animator is turned off so it does not replay. fromDialog is cleared so the next
		// reload is charged.
		GameObject.Find("Pieces").GetComponent<Animator>().enabled = false;

		fromDialog = false;

	}

	// reload button when call from dialog bought
	private void BuyReloadAtGameEnd(){

		// Marks the next Reload_isPressed as already paid.
		fromDialog = true;
		GameObject.Find("Pieces").GetComponent<Animator>().enabled = true;
		SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_piece_discarded);
	}

	public bool ReloadPressed{
		get{ return reloadPressed;}

	}


	// ----------------- audio

	public void PlaySoundButton(){
		SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_button_pressed);
	}




	// ------------- game over scene

	public void Pressed_shareImage(){
		PlaySoundButton();

		GameServicesInit.Instance.SendMessage("Unlock_Achievement_Share");

		GameObject.Find("ScreenShot").GetComponent<ScreenshotNow>().Share(); // script on camera is used to get image

	}

	public void Pressed_FB_like_main(){
		PlaySoundButton();
	
		GameManager.Instance.SendMessage("FaceBookDiamondsUsed");

		GameAnalytics.NewDesignEvent("main:likePage:pressed");
	}

	public void Pressed_BUY_noAds(){
		BuyNoAds();
	}

	private void BuyNoAds(){

		// Index 3 is the no-ads product passed to ClickBuy.
		IAPManager2.Instance.ClickBuy(3);
		
	}


}
