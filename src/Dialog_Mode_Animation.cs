/*
 * Fills a dialog's title, message and button labels from the localization singleton according to
 * this GameObject's name, and handles its two buttons. Both buttons play the button-pressed sound
 * first. Close fires the exit animator trigger, but the warning dialog's main button instead sends
 * LostPrevGameAndStartANew to the Buttons_OnClick object. ActivePanel and DeactiveDialog switch
 * the separate PanelGO on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dialog_Mode_Animation : MonoBehaviour {

    public GameObject PanelGO;

    public Text title;
    public Text message;
    public Text button;

    	
	void Start () {
        SetTexts();
    }

    // Update is called once per frame
    void Update () {
	
	}

    private void SetTexts() {
        // The texts depend on the exact GameObject name, and any name other than the two checked
        // gets the locked-dialog texts.
        if (this.gameObject.name == "dialogWarning") {
            title.text = Singleton<CustomLocalizationText>.Instance.dialog_warning;
            message.text = Singleton<CustomLocalizationText>.Instance.dialog_warning_progress;
            button.text = Singleton<CustomLocalizationText>.Instance.continueGame;
        }
        else if (this.gameObject.name == "dialogExpertMode") {
            title.text = Singleton<CustomLocalizationText>.Instance.dialog_new_mode;
            message.text = Singleton<CustomLocalizationText>.Instance.dialog_new_mode_message;
            button.text = Singleton<CustomLocalizationText>.Instance.buttonOK;

        } else {
            title.text = Singleton<CustomLocalizationText>.Instance.dialog_locked;
            message.text = Singleton<CustomLocalizationText>.Instance.dialog_locked_expert_message;
            button.text = Singleton<CustomLocalizationText>.Instance.buttonGotIt;
        }
    }
    public void ActivePanel() {
        PanelGO.SetActive(true);
    }

    /// <summary>
    /// Turns off both PanelGO and this dialog, so the panel is hidden even if it is not a child of
    /// this object.
    /// </summary>
    public void DeactiveDialog() {
        PanelGO.SetActive(false);
        this.gameObject.SetActive(false);
    }
    private void Close() {
        GetComponent<Animator>().SetTrigger("dialog_levels_exit");
    }

    public void Close_Pressed() {
        Singleton<SoundsManager>.Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_button_pressed);
        Close();

    }
    public void Button_Pressed() {
        Singleton<SoundsManager>.Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_button_pressed);
        if (gameObject.name == "dialogWarning") {
            // The argument is the negation of the current mode, so a game in expert mode passes
            // false.
            GameObject.Find("Buttons_OnClick").SendMessage("LostPrevGameAndStartANew", !Singleton<GameManager>.Instance.IsExpertMode());
        } else {
            Close();
        }
        
    }

}
