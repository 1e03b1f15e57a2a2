/*
 * Sets up the main-scene labels. Start hides the restore button, authenticates game services,
 * finds the diamond counter and fills the texts from GameManager, localization and the PushInit
 * gift amount. Escape quits the app unless the cross-promotion panel is open. AddGift credits the
 * gift diamonds, notifies PushInit, and half a second later refreshes and pulses the diamond
 * counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class Texts_Main : MonoBehaviour {

	public GameObject bestScore_NORMAL;
	public GameObject bestScore_EXPERT;
	private GameObject diamonds;
	public GameObject titleContainer;

	public Text normal;
	public Text expert;
	public Text description_normal;
	public Text description_expert;
	public Text gift_prize;
	public Text gift_continue;
	public GameObject restoreBT;
	public GameObject noADSBTMain;
	// Use this for initialization
	void Start () {
	
		restoreBT.SetActive(false);

		GameServicesInit.Instance.Authenticate();


		diamonds = GameObject.Find("TXT_totalDiamonds");

		SetLabels();

	}


	void Update ()
	{
		// used for android - on iphone the exit is the home button

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// While the cross-promotion panel is active, Escape is ignored and the app keeps
			// running.
			if(xPromoMNT.instance.isActivePanel()){
				return;
			}
			
			Application.Quit();
		}
	}


	private void SetLabels(){

		// 1 is the value AdsManager.SetToHide stores, so the no-ads button is hidden once ads are
		// turned off.
		if(SecurePlayerPrefs.GetInt("pubb", "PREFS_SECRET_KEY_PLACEHOLDER") == 1){
			noADSBTMain.SetActive(false);
		}

		GameManager.Instance.SetLabelText(bestScore_NORMAL, 1);
		GameManager.Instance.SetLabelText(bestScore_EXPERT, 3);
		GameManager.Instance.SetLabelText(this.diamonds, 0);


		normal.text = CustomLocalizationText.Instance.mode_normal;
		description_normal.text = CustomLocalizationText.Instance.mode_description_normal;
		expert.text = CustomLocalizationText.Instance.mode_expert;
		description_expert.text = CustomLocalizationText.Instance.mode_description_expert;
		gift_prize.text = "+" + PushInit.Instance.DiamondsGift.ToString();
		gift_continue.text = CustomLocalizationText.Instance.continueGame;


	}

	private void SetDiamonds(){

		GameManager.Instance.SetLabelText(this.diamonds, 0);


		// The Animator may be disabled, and it must be enabled for the pulse trigger to play.
		if(!diamonds.GetComponent<Animator>().enabled){
			diamonds.GetComponent<Animator>().enabled = true;
		}

		diamonds.GetComponent<Animator>().SetTrigger("trigger_pulse");
	}

	private void AddGift(){

		GameManager.Instance.SendMessage("AddGift",PushInit.Instance.DiamondsGift);
		PushInit.Instance.SendMessage("SetNotGift"); // other push

		// The counter refresh waits 0.5 seconds after the diamonds are added.
		Invoke("Set_Gift_Gave",0.5f);


	}

	private void Set_Gift_Gave(){

		SetDiamonds();
	}

	public GameObject Diamonds{
		get{return diamonds;}

	}



}
