using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One script drives every dialog; behaviour depends on the loaded scene and on the GameObject's
/// name ("dialog1", "dialog2", "dialogPause"), so renaming a dialog in the scene silently changes
/// what it does.
/// </summary>
public class dialog : MonoBehaviour
{
	private GameObject[] buttons;

	public Text[] texts;

	public GameObject panel;

	public bool isToReactivePieces;

	private bool usedDiamonds;

	public GameObject g;

    // Use this for initialization
    void Start()
    {   
		usedDiamonds = false;
		isToReactivePieces = true;
		// Collected once at Start, so buttons tagged "BTD" that are created or activated later are
		// not toggled by DeactiveButtons/ActiveButtons.
		buttons = GameObject.FindGameObjectsWithTag ("BTD");


		if (Singleton<SceneLoader>.Instance.GetSceneLoaded () == "scene_main") {
			//PUT LOCALIZED TEXTS
			texts [0].text = Singleton<CustomLocalizationText>.Instance.theStore;
			texts [1].text = Singleton<CustomLocalizationText>.Instance.restore;
			// The restore label is filled but hidden here.
			texts [1].enabled = false;
			texts [2].text = Singleton<CustomLocalizationText>.Instance.ads;
				
		} else if (Singleton<SceneLoader>.Instance.GetSceneLoaded () == "scene_game") {
			
			if (this.gameObject.name == "dialog1") {
                //this only happens when use the reload after you ended the game

                int diamondsUntilBasico = 0;
                
                // Falls back to a scene lookup when g is not set; GameObject.Find only finds
                // active objects, so if BT_1000 is inactive and g is unset, g stays null and the
                // g.activeSelf checks below throw.
                if(g == null && GameObject.Find("BT_1000")){
                    g = GameObject.Find("BT_1000");
                }

                if(gameObject.GetComponentInParent<Dialgos_Activation_Handler>().isFromReload){
                    //if you click reload, then you dont need to have moves availablebecause Y
                    //so then is possible to do this and perfom the reload function after the user buys with diamonds
                    diamondsUntilBasico = Singleton<GameManager>.Instance.GetValueStone() - Singleton<GameManager>.Instance.GetTotalDiamonds();

                    texts[0].text = Singleton<CustomLocalizationText>.Instance.theStore;
                    texts[2].text = "";
					
                }else{

                    // Same shortfall, but measured against the cost of continuing (Pr_button).
                    diamondsUntilBasico = Singleton<GameManager>.Instance.Pr_button - Singleton<GameManager>.Instance.GetTotalDiamonds();

                    texts[0].text = Singleton<CustomLocalizationText>.Instance.dialog_noMoves;
                    texts[2].text = Singleton<CustomLocalizationText>.Instance.dialog_buy_diamonds;
                }

                texts[1].text = Singleton<CustomLocalizationText>.Instance.dialog_need_diamonds + " " + diamondsUntilBasico.ToString();
				texts [3].text = Singleton<CustomLocalizationText>.Instance.dialog_gratis;

                //CHECK HERE IF PLAYER HAVE ENOUGHT FOR BASICO (Basico is 1000 diamonds)
                if (diamondsUntilBasico > 1000)
                {
                    if (this.g.activeSelf)
                    {
                        this.g.SetActive(false);
                    }
                }
			
			} else if (this.gameObject.name == "dialog2") {
				// Only dialog1 uses the BT_1000 reference; the other dialogs clear it.
				g = null;
				int numUsingDiamonds = Singleton<GameManager>.Instance.Pr_button;
				
				texts [0].text = Singleton<CustomLocalizationText>.Instance.dialog_noMoves;
				texts [1].text = Singleton<CustomLocalizationText>.Instance.dialog_use_diamonds;
				texts [2].text = numUsingDiamonds.ToString();
				texts [3].text = Singleton<CustomLocalizationText>.Instance.dialog_have_diamonds + " " + Singleton<GameManager>.Instance.GetTotalDiamonds().ToString();
				
			} else if (this.gameObject.name == "dialogPause") {
				g = null;
				texts [0].text = Singleton<CustomLocalizationText>.Instance.paused;
				texts [1].text = Singleton<CustomLocalizationText>.Instance.newGame;
				texts [2].text = Singleton<CustomLocalizationText>.Instance.continueGame;
			}

		}

    }

    /// <summary>
    /// Shrinks the pay-button container to height 56 and this dialog to height 300, keeping its
    /// current width.
    /// </summary>
    void SetPositionForAndroid(){
        Vector2 vv = GameObject.Find ("container_pay_buttons").GetComponent<RectTransform> ().sizeDelta;
        vv.y = 56;
        GameObject.Find ("container_pay_buttons").GetComponent<RectTransform> ().sizeDelta = vv;

        this.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (this.gameObject.GetComponent<RectTransform> ().rect.width, 300);
    }

	/// <summary>
	/// OnEnable runs again every time the dialog is shown, so the shortfall and button state are
	/// recomputed from current diamonds, unlike Start which runs once.
	/// </summary>
	void OnEnable(){
		// Resets any earlier use so a reopened dialog does not spend diamonds unless the use
		// button is pressed again.
		usedDiamonds = false;
		Singleton<SoundsManager>.Instance.PLAY_sound (Singleton<SoundsManager>.Instance.sfx_dialog);

		if (Singleton<SceneLoader>.Instance.GetSceneLoaded () == "scene_game") {
			//first deactivade the moves manager and the header
			GameObject.Find ("Pieces").GetComponent<Pieces> ().cantMove = true;
			GameObject.Find ("Header").GetComponent<Header> ().BT_reload.SetActive (false);
			GameObject.Find ("Header").GetComponent<Header> ().BT_back.SetActive (false);


            Vector3 v = (Vector3) GameObject.Find ("Header").GetComponent<Header>().BT_reload.GetComponent<RectTransform>().anchoredPosition;
			// Moves the reload button off to x = -100 while the dialog is open.
			v.x = -100f;
			GameObject.Find("Header").GetComponent<Header>().BT_reload.GetComponent<RectTransform>().anchoredPosition = v;

            //Check if the dialog activated is from pressing diamonds or buLetting them play,
            if (this.gameObject.name == "dialog1")
            {
                //this only happens when use the reload after you ended the game
                if (this.g == null && GameObject.Find("BT_1000"))
                {
                    this.g = GameObject.Find("BT_1000");
                }

                // Without an available rewarded video the button is hidden; the branches below
                // show it again only when one is ready.
                if (!Heyzap.HZIncentivizedAd.IsAvailable() && this.g.activeSelf)
                {
                    this.g.SetActive(false);
                }

                if (this.gameObject.GetComponentInParent<Dialgos_Activation_Handler>().isFromReload)
                {

                    int diamondsUntilBasico = Singleton<GameManager>.Instance.GetValueStone() - Singleton<GameManager>.Instance.GetTotalDiamonds();

                    //CHECK HERE IF PLAYER HAVE ENOUGH TO BUY BASICO (Basico is 1000 diamonds)
                    if (diamondsUntilBasico > 1000)
                    {
                        //SET BASICO BUTTON OFF
                        if (this.g.activeSelf)
                        {
                            this.g.SetActive(false);
                        }
                    }
                    else
                    {
                        // The button may have been hidden on an earlier showing, so it is
                        // reactivated explicitly when a video is ready.
                        if (!this.g.activeSelf && Heyzap.HZIncentivizedAd.IsAvailable())
                        {
                            this.g.SetActive(true);
                        }
                    }

                    texts[0].text = Singleton<CustomLocalizationText>.Instance.theStore;
                    texts[2].text = "";

                    texts[1].text = Singleton<CustomLocalizationText>.Instance.dialog_need_diamonds + " " + diamondsUntilBasico.ToString();

                }
                else
                {
                    int diamondsUntilBasico = Singleton<GameManager>.Instance.Pr_button - Singleton<GameManager>.Instance.GetTotalDiamonds();

                    if (!this.g.activeSelf && Heyzap.HZIncentivizedAd.IsAvailable() && diamondsUntilBasico <= 1000)
                    {
                        this.g.SetActive(true);
                    }

                    // The same shortfall check as in Start.
                    if (diamondsUntilBasico > 1000 && this.g.activeSelf)
                    {
                        this.g.SetActive(false);
                    }

                    texts[0].text = Singleton<CustomLocalizationText>.Instance.dialog_noMoves;
                    texts[2].text = Singleton<CustomLocalizationText>.Instance.dialog_buy_diamonds;
                    texts[1].text = Singleton<CustomLocalizationText>.Instance.dialog_need_diamonds + " " + diamondsUntilBasico.ToString();
                }
                texts[3].text = Singleton<CustomLocalizationText>.Instance.dialog_gratis;
            }

		}
		// The backdrop panel follows the dialog: shown here, hidden in OnDisable.
		this.panel.SetActive (true);
	}

	void OnDisable(){
		this.panel.SetActive (false);
	}

	public void ChangeCanvasOrder(){
		this.GetComponentInParent<CanvasHandler>().ChangeOrderInLayer ();
	}

	public void DeactiveButtons(){
		foreach(GameObject button in this.buttons){
            button.GetComponent<Button>().enabled = false;
		}
	}

	public void ActiveButtons(){
		foreach(GameObject button in this.buttons){
            button.GetComponent<Button>().enabled = true;
		}
	}

	/// <summary>
	/// Meant to be called when the closing animation ends; the diamond spend happens here, after
	/// trigger_out, not at the click.
	/// </summary>
	public void DeactiveElement(){

		this.GetComponentInParent<CanvasHandler>().ChangeOrderInLayer ();

		if (Singleton<SceneLoader>.Instance.GetSceneLoaded () == "scene_game") {

			// When false, the board and header stay locked after closing.
			if(this.isToReactivePieces){
				//if the element is to deactivate buy them dont reactivate, we receive is_number = 1 from buylik
				GameObject.Find("Pieces").GetComponent<Pieces>().cantMove = false;		
				GameObject.Find ("Header").GetComponent<Header> ().BT_pause.SetActive (true);
				GameObject.Find("Header").GetComponent<Header>().BT_back.SetActive(true);
				GameObject.Find ("Header").GetComponent<Header> ().BT_reload.SetActive (true);
			}

			// Runs once per use: the flag is cleared before the removal so a repeat call does not
			// charge twice.
			if (usedDiamonds) {
				this.usedDiamonds = false;
				this.MadeNoMovesPanelNotVisibleAnimore ();
				Singleton<MessagesPrinter>.Instance.PrintAMessage ("DIAMONDS TO REMOVE = " + Singleton<GameManager>.Instance.Pr_button.ToString(), "log");
				// Removes exactly Pr_button diamonds; useDiamonds already checked the balance.
				Singleton<GameManager>.Instance.SendMessage ("RemoveDiamonds", Singleton<GameManager>.Instance.Pr_button);

				GameObject.Find ("Texts_game").SendMessage ("SetLabels");

				Singleton<SoundsManager> .Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_diamonds_removed);
				GameObject.Find ("Texts_game").GetComponent<Texts_game> ().totalDiamonds.gameObject.GetComponent<Animator> ().SetTrigger ("trigger_pulse");

                //BUY RELOAD
                //this only happens when use the reload after you ended the game
                GameObject.Find("Buttons_OnClick").SendMessage("BuyReloadAtGameEnd");

			}
		}

		// Disabling triggers OnDisable, which hides the panel.
		this.gameObject.SetActive (false);

	}

	/// <summary>
	/// Branch order matters: the main scene and the pause dialog never end the game; only a
	/// no-moves dialog not opened from reload calls FinishTheGame.
	/// </summary>
	public void Click_close(){

		if (Singleton<SceneLoader>.Instance.loadedScene == "scene_main") {
            this.GetComponent<Animator>().SetTrigger("trigger_out");
		}else if(this.gameObject.name == "dialogPause"){
				
			// Passes false to StopTimer on leaving pause.
			Singleton<GameManager>.Instance.SendMessage("StopTimer", false);
            this.GetComponent<Animator>().SetTrigger("trigger_out");
				
		}else if(this.gameObject.GetComponentInParent<Dialgos_Activation_Handler>().isFromReload){
				//to not do the commands below. this only happens when cliking reload and having no gold
                this.gameObject.GetComponentInParent<Dialgos_Activation_Handler>().isFromReload = false;
                this.GetComponent<Animator>().SetTrigger("trigger_out");

        }else{
            Singleton<GameManager>.Instance.SendMessage ("FinishTheGame");
            this.GetComponent<Animator> ().SetTrigger ("trigger_out");
        }
    }

	public void Click_video(){
		Singleton<AdsManager>.Instance.SendMessage ("SHOW_RewardedVideo");
	}

	public void Click_use_diamomds(){
		useDiamonds ();
	}

	public void Click_buy(int item){
		Singleton<IAPManager2>.Instance.SendMessage ("ClickBuy", item);
	}

	public void Click_restore(){
		Singleton<IAPManager2>.Instance.SendMessage ("ClickRestore");
	}


	private void HideAdsForever(){
		Singleton<AdsManager> .Instance .SendMessage("SetToHide");
		Click_close ();

	}

	/// <summary>
	/// Pack ids "0", "1", "2" add 1500, 3000 and 5000 diamonds; any other id adds 0, but the
	/// sounds, labels and closing below still run.
	/// </summary>
	private void AddDiamondsAfterPurchase(string id){
		int diamondsToAdd = 0;
		if(id == "0"){
			diamondsToAdd = 1500;
		}else if(id == "1"){
			diamondsToAdd = 3000;

		}else if(id == "2"){
			diamondsToAdd = 5000;

		}else{
			diamondsToAdd = 0;
		}
		Singleton<MessagesPrinter>.Instance.PrintAMessage ("ADD_Diamonds after purchase", "log");
		Singleton<GameManager>.Instance.SendMessage ("AddDiamonds", diamondsToAdd);

		if (Singleton<SceneLoader>.Instance.GetSceneLoaded () == "scene_game") {

			//if it isnt from reload
			if(!this.gameObject.GetComponentInParent<Dialgos_Activation_Handler>().isFromReload){
				//this only occours when there is no moves left and the player buys diamonds and then the pause panel appears, so it must not be deactivated
				this.GetComponentInParent<CanvasHandler>().ChangeOrderInLayer ();

				GameObject.Find ("Texts_game").SendMessage ("SetLabels");

				Singleton<SoundsManager> .Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_diamonds_added);
				GameObject.Find ("Texts_game").GetComponent<Texts_game> ().totalDiamonds.gameObject.GetComponent<Animator> ().SetTrigger ("trigger_pulse");

				// Reload stays hidden until at least one game has been finished.
				if(Singleton<GameManager>.Instance.Total_games_finished > 0){
					//if the user ended is the first game, he needs to end a game before being able to use reload
					GameObject.Find ("Header").GetComponent<Header> ().BT_reload.SetActive (true);
				}

				if(this.isToReactivePieces){
					//if the element is to deactivate buy them dont reactivate, we receive is_number = 1 from buylik
					GameObject.Find("Pieces").GetComponent<Pieces>().cantMove = false;				
				}

                this.GetComponentInParent<Dialgos_Activation_Handler>().gameObject.SendMessage("DisableBuyPanelAndShowUse");
            }else{
					//this happens when after the puchase with diamonds, it doesnt return to game anymore, because it was from reload
					//and the player dosent have enought gold for buy it
					GameObject.Find ("Texts_game").SendMessage ("SetLabels");

					Singleton<SoundsManager> .Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_diamonds_added);
					GameObject.Find ("Texts_game").GetComponent<Texts_game> ().totalDiamonds.gameObject.GetComponent<Animator> ().SetTrigger ("trigger_pulse");

					this.Click_close();
			}
				
		} else {

			GameObject.Find ("TextsMain").SendMessage ("SetLabels");
			Singleton<SoundsManager> .Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_diamonds_added);
			GameObject.Find ("TextsMain").GetComponent<Texts_Main> ().Diamonds.GetComponent<Animator> ().SetTrigger ("trigger_pulse");

			this.Click_close ();
		}
	}


	private void RegisterPurchaseOnGA(string [] things){
	}

	/// <summary>
	/// A rewarded video always grants 1000 diamonds.
	/// </summary>
	private void addDiamondsAfterVideo(){

		Singleton<MessagesPrinter>.Instance.PrintAMessage ("ADD_Diamonds", "log");
		Singleton<GameManager>.Instance.SendMessage ("AddDiamonds", 1000);

		//put the diamonds pulse

		GameObject.Find ("Texts_game").SendMessage ("SetLabels");

		Singleton<SoundsManager> .Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_diamonds_added);
		GameObject.Find ("Texts_game").GetComponent<Texts_game> ().totalDiamonds.gameObject.GetComponent<Animator> ().SetTrigger ("trigger_pulse");


		//mesmo código que Click_close() e DeactiveElement(), terminei assim porque tem variáveis a alterar 
		if (!this.gameObject.GetComponentInParent<Dialgos_Activation_Handler>().isFromReload) {

			this.GetComponentInParent<CanvasHandler>().ChangeOrderInLayer ();

			if (Singleton<SceneLoader>.Instance.GetSceneLoaded () == "scene_game") {

				if(Singleton<GameManager>.Instance.Total_games_finished > 0){
					//if the user ended is the first game, he needs to end a game before being able to use reload
					GameObject.Find ("Header").GetComponent<Header> ().BT_reload.SetActive (true);
				}

				if(this.isToReactivePieces){
					//if the element is to deactivate buy them dont reactivate, we receive is_number = 1 from buylik
					GameObject.Find("Pieces").GetComponent<Pieces>().cantMove = false;				
				}


			}

            this.GetComponentInParent<Dialgos_Activation_Handler>().gameObject.SendMessage("DisableBuyPanelAndShowUse");

        } else {
			
			this.Click_close();

		}
			
	}

	private void useDiamonds(){
		
		// Spending only proceeds when the balance covers Pr_button; otherwise the click does
		// nothing.
		if (Singleton<GameManager>.Instance.Pr_button <= Singleton<GameManager>.Instance.GetTotalDiamonds ()) {
			this.usedDiamonds = true;
			this.GetComponent<Animator> ().SetTrigger ("trigger_out");
		}
	}

	private void MadeNoMovesPanelNotVisibleAnimore(){
		Singleton<GameManager>.Instance.SendMessage ("EditCounterDialogNoMoves", false);
	}
}
