/*
 * Holds the game's display strings for one language, chosen from the device's system language when
 * the component starts. Start calls SetLanguage, which maps Application.systemLanguage to a short
 * code stored in _language. It then runs SetLabels, which copies each string out of
 * LocalizationTexts.locTXT for that code. Store prices are not localized texts: SetLabels blanks
 * them, and Update polls IAPManager2 every frame until it reports initialization, then copies the
 * four price strings. Other components read the public fields and GetLanguage.
 */
using UnityEngine;

public class CustomLocalizationText :  Singleton<CustomLocalizationText>
{
    #region Variables
    /// <summary>
    /// HideInInspector keeps these public fields out of the Unity Inspector. The ones SetLabels
    /// assigns stay null until Start has run.
    /// </summary>
    [HideInInspector]
    public string have, diamonds, unlock, yes, no, ads, restore, gameOver, bestScore,
        tutorialMessage0, tutorialMessage1, tutorialMessage2, tutorialMessage3, tutorialMessage4, tutorialMessage5, tutorialMessage6, tutorialMessage7,
        start, continueGame, buttonOK, buttonGotIt, shareMassage1, shareMessage2, leaveGameTxt, dialog_noMoves, dialog_use_diamonds,
        dialog_have_diamonds, dialog_need_diamonds, dialog_buy_diamonds,dialog_gratis, tapToShare, theStore, shareBeatMe, paused, play,
        cost_1500_diamonds, cost_3000_diamonds, cost_5000_diamonds,cost_NOADS, newGame, loading, infoVersion,
        infoDesigner, infoDev, infoThanks, dialog_warning, dialog_warning_progress, dialog_new_mode, dialog_new_mode_message,dialog_locked,dialog_locked_expert_message,
        mode_normal, mode_expert, mode_description_normal, mode_description_expert,gift_description,noads;

    /// <summary>
    /// Defaults to EN. Start replaces it with the code for the system language.
    /// </summary>
    private string _language ="EN";



    #endregion

    #region METHODS

    // Use this for initialization
    void Start()
    {
        SetLanguage();
    }

    public void InitializeSingleton()
    {
        
    }

    /// <summary>
    /// Each listed language maps to one code, and the chain stops at the first match. Both Chinese
    /// and ChineseSimplified give ZHS, ChineseTraditional gives ZHT, and any language not listed
    /// falls back to EN.
    /// </summary>
    public void SetLanguage()
    {
        if (Application.systemLanguage == SystemLanguage.Italian)
            SetLanguage("IT");
		else if (Application.systemLanguage == SystemLanguage.German)
			SetLanguage("DE");
		else if (Application.systemLanguage == SystemLanguage.Spanish)
			SetLanguage("ES");
		else if (Application.systemLanguage == SystemLanguage.French)
			SetLanguage("FR");
		else if (Application.systemLanguage == SystemLanguage.Portuguese)
			SetLanguage("PT");
		else if (Application.systemLanguage == SystemLanguage.Russian)
			SetLanguage("RU");
		else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
			SetLanguage("ZHS");
		else if (Application.systemLanguage == SystemLanguage.Chinese)
			SetLanguage("ZHS");
		else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
			SetLanguage("ZHT");
        else if (Application.systemLanguage == SystemLanguage.Turkish)
            SetLanguage("TR");
        else if (Application.systemLanguage == SystemLanguage.Japanese)
            SetLanguage("JP");
        else if (Application.systemLanguage == SystemLanguage.Dutch)
            SetLanguage("NL");
        else if (Application.systemLanguage == SystemLanguage.Polish)
            SetLanguage("PL");
        else if (Application.systemLanguage == SystemLanguage.Korean)
            SetLanguage("KO");

        else
        {
			SetLanguage("EN");

		}

        // Labels are rebuilt after every language choice. Calling this again refreshes every
        // string and also blanks the prices, so Update fetches them again.
        SetLabels();

    }

    public void SetLabels()
    {
           // Each GetText call looks up the same entry in the selected language. Field names do
           // not always match entry names; for example, continueGame comes from
           // lbl_secondchance_button_continue and diamonds from lbl_dialog_diamonds.
           tutorialMessage0 =  LocalizationTexts.locTXT.lbl_tut_message_0.GetText(_language);
           tutorialMessage1 =  LocalizationTexts.locTXT.lbl_tut_message_1.GetText(_language);
           tutorialMessage2 =  LocalizationTexts.locTXT.lbl_tut_message_2.GetText(_language);
           tutorialMessage3 =  LocalizationTexts.locTXT.lbl_tut_message_3.GetText(_language);
           tutorialMessage4 =  LocalizationTexts.locTXT.lbl_tut_message_4.GetText(_language);
           tutorialMessage5 =  LocalizationTexts.locTXT.lbl_tut_message_5.GetText(_language);
           tutorialMessage6 =  LocalizationTexts.locTXT.lbl_tut_message_6.GetText(_language);
           tutorialMessage7 =  LocalizationTexts.locTXT.lbl_tut_message_7.GetText(_language);
           // The start button text comes from the tutorial entry, and the OK and got-it button
           // texts are read last.
           start =  LocalizationTexts.locTXT.lbl_tut_button_start.GetText(_language);
           continueGame =  LocalizationTexts.locTXT.lbl_secondchance_button_continue.GetText(_language);
           dialog_noMoves =  LocalizationTexts.locTXT.lbl_no_moves.GetText(_language);
           dialog_use_diamonds = LocalizationTexts.locTXT.lbl_use_diamonds.GetText(_language);
           dialog_have_diamonds = LocalizationTexts.locTXT.lbl_have_diamonds.GetText(_language);
           dialog_need_diamonds = LocalizationTexts.locTXT.lbl_need_diamonds.GetText(_language);
           dialog_buy_diamonds = LocalizationTexts.locTXT.lbl_buy_diamonds.GetText(_language);
           dialog_gratis = LocalizationTexts.locTXT.lbl_gratis_diamonds.GetText(_language);
           dialog_warning = LocalizationTexts.locTXT.lbl_warning.GetText(_language);
           dialog_warning_progress = LocalizationTexts.locTXT.lbl_warning_progress.GetText(_language);
           dialog_new_mode = LocalizationTexts.locTXT.lbl_new_mode.GetText(_language);
           dialog_new_mode_message = LocalizationTexts.locTXT.lbl_new_mode_message.GetText(_language);
           dialog_locked = LocalizationTexts.locTXT.lbl_locked.GetText(_language);
           dialog_locked_expert_message = LocalizationTexts.locTXT.lbl_locked_expert_message.GetText(_language);
           // Game-over, store, option and sharing texts follow. Each is read once per SetLabels
           // call and held as a plain string afterwards.
           gameOver =  LocalizationTexts.locTXT.lbl_lose_gameover.GetText(_language);
           bestScore =  LocalizationTexts.locTXT.lbl_lose_bestscore.GetText(_language);
           theStore =  LocalizationTexts.locTXT.lbl_store.GetText(_language);
           ads =  LocalizationTexts.locTXT.lbl_options_ads.GetText(_language);
           noads = LocalizationTexts.locTXT.lbl_noAds.GetText(_language);
           restore =  LocalizationTexts.locTXT.lbl_options_restore.GetText(_language);
           diamonds = LocalizationTexts.locTXT.lbl_dialog_diamonds.GetText(_language);
           tapToShare =  LocalizationTexts.locTXT.lbl_tap_share.GetText(_language);
           shareBeatMe =  LocalizationTexts.locTXT.lbl_share_beatme.GetText(_language);
           shareMassage1 =  LocalizationTexts.locTXT.lbl_share_message_1.GetText(_language);
           shareMessage2 =  LocalizationTexts.locTXT.lbl_share_message_2.GetText(_language);
           infoVersion = LocalizationTexts.locTXT.lbl_about_version.GetText(_language);
           infoDesigner =  LocalizationTexts.locTXT.lbl_about_designer.GetText(_language);
           infoDev =  LocalizationTexts.locTXT.lbl_about_dev.GetText(_language);
           infoThanks =  LocalizationTexts.locTXT.lbl_about_thanks.GetText(_language);
           paused = LocalizationTexts.locTXT.lbl_paused.GetText(_language);
           play = LocalizationTexts.locTXT.lbl_play.GetText(_language);
           newGame =  LocalizationTexts.locTXT.lbl_newgame.GetText(_language);
           loading =  LocalizationTexts.locTXT.lbl_loading.GetText(_language);
           // Mode names and their descriptions come in pairs, normal first, then expert.
           mode_normal =  LocalizationTexts.locTXT.lbl_main_mode_normal.GetText(_language);
           mode_description_normal =  LocalizationTexts.locTXT.lbl_main_mode_normal_description.GetText(_language);
           mode_expert =  LocalizationTexts.locTXT.lbl_main_mode_expert.GetText(_language);
           mode_description_expert =  LocalizationTexts.locTXT.lbl_main_mode_expert_description.GetText(_language);
           gift_description = LocalizationTexts.locTXT.lbl_gift_description.GetText(_language);
           buttonOK =  LocalizationTexts.locTXT.lbl_ok.GetText(_language);
           buttonGotIt =  LocalizationTexts.locTXT.lbl_gotit.GetText(_language);

        //COSTOS DE DIAMANTES
        cost_1500_diamonds = string.Empty;
        // An empty string marks prices as not loaded. Update treats an empty cost_1500_diamonds as
        // the signal to read them from IAPManager2.
        cost_3000_diamonds = string.Empty;
        cost_5000_diamonds = string.Empty;
        cost_NOADS = string.Empty;
    }
    /// <summary>
    /// Runs every frame. Nothing happens until IAPManager2 reports isInitialize, and after that
    /// only while the first price is still empty, so the copy normally happens once per SetLabels
    /// call.
    /// </summary>
    private void Update()
    {
        if (Singleton<IAPManager2>.Instance.isInitialize)
        {
            if (cost_1500_diamonds == string.Empty) GenerateCosts();
        }
    }

    private void GenerateCosts()
    {

        // The index order is fixed: 0 is the 1500 pack, 1 the 3000 pack, 2 the 5000 pack and 3 the
        // no-ads item. Items_prices must hold at least four entries once IAPManager2 reports it is
        // initialized.
        cost_1500_diamonds = Singleton<IAPManager2>.Instance.Items_prices[0];
        cost_3000_diamonds = Singleton<IAPManager2>.Instance.Items_prices[1];
        cost_5000_diamonds = Singleton<IAPManager2>.Instance.Items_prices[2];
        cost_NOADS = Singleton<IAPManager2>.Instance.Items_prices[3];
    }


    /// <summary>
    /// Returns the code chosen at start, for example DE on a German device.
    /// </summary>
    public string GetLanguage()
    {
        return _language;
    }


    /// <summary>
    /// Only stores the code; the public overload refreshes the labels afterwards.
    /// </summary>
    private void SetLanguage(string language)
    {
        _language = language;
    }
    #endregion
}
