/*
 * Runs a persistent UI controller that survives scene loads and is shared through a static
 * instance. Start loads saved progress: the chosen theme and game mode, owned themes and
 * backgrounds as digit strings, the diamond total, both best scores and the tutorial flag. The ads
 * version instead unlocks every theme and background and skips the tutorial. FixedUpdate drives
 * the HUD each physics step from the active scene and GameController's status, applies queued
 * diamond changes and animates the total when it changes. Other members serve buttons and dialogs:
 * theme purchases, best scores, tutorial boards, pause, settings, rewarded ads and the hard-mode
 * unlock.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// Serializable so each theme's name and sprite list can be edited in the inspector inside
/// spiecesSprites; ButtonPieces reads these sprites by position.
/// </summary>
[System.Serializable]
public class ThemePiecesSprites {
    public string name;
    public List<Sprite> sprites;
}

public class CanvasUI : MonoBehaviour {
    public static CanvasUI instance = null;

    /// <summary>
    /// Static, so once the first CanvasUI sets it, every later copy destroys itself in Awake.
    /// </summary>
    public static bool created = false;

    public GameObject ScoreContainer;
    public GameObject multiplier, diamondsGO, tutorialGO;
    public Text scoreTXt, totalDiamondsTXT, bestScoreTXT;
    public Sprite[] musicIcons;
    public Sprite[] fxIcons;
    public Image ic_music;
    public Image ic_sounds;
    public Image ic_settings_music;
    public Image ic_settings_sounds;
    public GameObject pauseGO;
    public GameObject settingsGO;
    public GameObject backGroundUIGO;
    public GameObject dialogUNLOCK;
    /// <summary>
    /// Indexed by theme index; each entry's sprites fill the ON images of the matching ButtonPieces
    /// tile.
    /// </summary>
    public List<ThemePiecesSprites> spiecesSprites;
    /// <summary>
    /// Tab labels of the background and pieces screen; the one at backgroundScreen is drawn white
    /// and the others use colorOff.
    /// </summary>
    public List<Text> textsBGandPiecesScreen;
    public Color colorOff;
    public int backgroundScreen;

    [Header ("bestScores")]
    int bs_0;
    int bs_1;
    int diamToAdd;
    int totalDiamonds;
    /// <summary>
    /// Starting diamonds, used only when neither the current nor the older saved total holds a
    /// value.
    /// </summary>
    int initialDiamonds = 1000;

    int priceBG = 5000;
    /// <summary>
    /// Prices are fixed here; ButtonPieces compares TotalDiamonds against PricePiecesTheme before
    /// buying.
    /// </summary>
    int pricePiecesTheme = 2500;

    [Header ("tutorial")]
    public bool isTutorial;
    public int tutorialSteps;
    public List<string> tutorialBoard;
    public GameObject buttonTutorial;

    [Header ("Back Ground")]
    public string statusBG;
    public int currentBGIndex;
    public List<Color> colorsBG;

    [Header ("Pieces THeme")]
    public string statusPiecesThemeCollected;
    public int currentPiecesTheme;

    /// <summary>
    /// A queued diamond change is applied only when the caller passed this same string.
    /// </summary>
    string pass = "HAF!666&";
    /// <summary>
    /// Holds the string from the last AddDiamonds call until FixedUpdate consumes it or a later
    /// call replaces it.
    /// </summary>
    string passToCheck = string.Empty;

    public int PricePiecesTheme { get { return pricePiecesTheme; } }
    public int PriceBG { get { return priceBG; } }
    public int Bs_0 { get { return bs_0; } }
    public int Bs_1 { get { return bs_1; } }
    public int TotalDiamonds { get { return totalDiamonds; } }

    private void Awake () {
        // The first instance sets created, survives scene loads and becomes instance; any later
        // one destroys itself, so instance keeps pointing at the first.
        if (!created) {
            DontDestroyOnLoad (gameObject);
            created = true;
            instance = this;
        } else {
            Destroy (gameObject);
        }
    }

    // Use this for initialization
    void Start () {
        //set pieces theme
        GameSettingsHandler.PIECES_THEME = PlayerPrefs.GetInt ("tunichPiecesTheme", 0);
        // Both the static setting and this copy start from the saved theme, defaulting to 0.
        currentPiecesTheme = GameSettingsHandler.PIECES_THEME;
        // get pieces theme collected
        statusPiecesThemeCollected = PlayerPrefs.GetString ("_piecesThemeStatus", "0");

        // Game mode 0 or 1 selects which best score UpdateBestscore writes.
        GameSettingsHandler.GAMEMODE = PlayerPrefs.GetInt ("tunichGM", 0);

        statusBG = PlayerPrefs.GetString ("_bgStatus", "0");

        // check ads version
        if (GameSettingsHandler.ADSVERSION) {
            // Every digit from 0 to 8 counts as owned, unlocking nine backgrounds and nine themes.
            statusBG = "012345678";
            statusPiecesThemeCollected = "012345678";
        }

        // Below this, a missing diamond total reads as -1, which makes OldSavedValues bring over
        // the older secure total or fall back to initialDiamonds.
        currentBGIndex = PlayerPrefs.GetInt ("_bgColorIDX", 0);
        // first, killt the tween
        totalDiamondsTXT.gameObject.transform.DOKill ();
        // check previous saved value
        totalDiamonds = PlayerPrefs.GetInt ("tunichDMDS", -1);
        //checkOld saved values
        if (totalDiamonds == -1)
            OldSavedValues ();

        // actualize the canvas
        totalDiamondsTXT.text = totalDiamonds.ToString ();

        // get previous saved best scores
        bs_0 = SecurePlayerPrefs.GetInt ("migliorePunteggio", "08tLwQZCM%x#@wzy");
        // Each mode's best score is read with its own key and key string, and UpdateBestscore
        // writes it back the same way.
        bs_1 = SecurePlayerPrefs.GetInt ("migliorePunteggioEsperto", "uIid2bd!Yfwo$oki");
        // check if needs to start with tutorial
        isTutorial = PlayerPrefsX.GetBool ("firstLaunch", true);

        // The ads version never starts in the tutorial, whatever the saved flag says.
        if (GameSettingsHandler.ADSVERSION)
            isTutorial = false;

    }

    /// <summary>
    /// Appends the index's digit only once, so a repeat leaves the string unchanged; with "02" and
    /// index 5, the saved string becomes "025".
    /// </summary>
    void AddPiecesThemeToCollection (int index) {
        string i = index.ToString ();
        if (statusPiecesThemeCollected.Contains (i))
            return;

        statusPiecesThemeCollected += i;
        PlayerPrefs.SetString ("_piecesThemeStatus", statusPiecesThemeCollected);
    }

    /// <summary>
    /// Called for both a purchase and a plain selection; for a theme already owned, the collection
    /// step does nothing.
    /// </summary>
    public void ChangePiecesTheme (int index) {
        // set new pieces
        GameSettingsHandler.PIECES_THEME = index;
        currentPiecesTheme = index;
        // save this option
        PlayerPrefs.SetInt ("tunichPiecesTheme", index);
        // adding to collection
        AddPiecesThemeToCollection (index);
    }

    public Color GetCurrentColorBG () {
        // currentBGIndex must be a valid index into colorsBG, otherwise this throws.
        return colorsBG[currentBGIndex];
    }

    public Color GetColorBG (int index) {
        return colorsBG[index];
    }

    /// <summary>
    /// Takes the older secure total when it is nonzero, otherwise initialDiamonds, and saves it
    /// under the current key so later launches skip this step.
    /// </summary>
    void OldSavedValues () {
        int total = initialDiamonds;
        if (SecurePlayerPrefs.GetInt ("diamantiTotali", "DIAMONDS_KEY_PLACEHOLDER") != 0)
            total = SecurePlayerPrefs.GetInt ("diamantiTotali", "DIAMONDS_KEY_PLACEHOLDER");

        PlayerPrefs.SetInt ("tunichDMDS", total);
        totalDiamonds = total;
    }

    void FixedUpdate () {
        // Highlights the active tab only while the background screen is open.
        if (backGroundUIGO.activeSelf) {
            for (int i = 0; i < textsBGandPiecesScreen.Count; i++) {
                if (i.Equals (backgroundScreen)) {
                    textsBGandPiecesScreen[i].color = Color.white;
                } else {
                    textsBGandPiecesScreen[i].color = colorOff;
                }
            }
        }

        // The mute flags are used directly as array indices, so each icon array needs an entry for
        // every value those flags take.
        ic_sounds.sprite = fxIcons[GameSettingsHandler.isMuteSound];
        ic_music.sprite = musicIcons[GameSettingsHandler.isMuteMusic];
        ic_settings_sounds.sprite = fxIcons[GameSettingsHandler.isMuteSound];
        ic_settings_music.sprite = musicIcons[GameSettingsHandler.isMuteMusic];

        // Outside the Game scene: the background screen opens only in BackGroundSelector,
        // resetting to tab 0 whenever it opens or closes; score and tutorial are hidden, and
        // diamonds are shown in Main.
        if (SceneManager.GetActiveScene ().name != "Game") {
            if (SceneManager.GetActiveScene ().name.Equals ("BackGroundSelector")) {
                if (!backGroundUIGO.activeSelf) {
                    backgroundScreen = 0;
                    backGroundUIGO.SetActive (true);
                }
            } else {
                if (backGroundUIGO.activeSelf) {
                    backgroundScreen = 0;
                    backGroundUIGO.SetActive (false);
                }
            }

            if (ScoreContainer.activeSelf)
                DisableScore ();

            if (SceneManager.GetActiveScene ().name == "Main")
                diamondsGO.SetActive (true);
            if (tutorialGO.activeSelf)
                tutorialGO.SetActive (false);
        } else {
            // get best score from GameController
            if (GameController.instance != null) {
                // The label is reassigned only when the best score's text has changed.
                if (bestScoreTXT.text != GameController.instance.BestScore.ToString ())
                    bestScoreTXT.text = GameController.instance.BestScore.ToString ();
            }
            // if is tutorial
            if (isTutorial) {
                // The tutorial hides the diamonds and the score and shows its own overlay.
                diamondsGO.SetActive (false);
                DisableScore ();
                if (!tutorialGO.activeSelf)
                    tutorialGO.SetActive (true);
            } else {
                if (tutorialGO.activeSelf)
                    tutorialGO.SetActive (false);
                // check when to show button diamonds
                if (GameController.instance != null) {
                    // Diamonds and score are hidden while the second-chance prompt or game over is
                    // up, and shown in every other status.
                    if (GameController.instance.status == GameController.GAMESTATUS.SECOND_CHANCHE_ASK ||
                        GameController.instance.status == GameController.GAMESTATUS.GAME_OVER) {
                        diamondsGO.SetActive (false);
                        DisableScore ();
                    } else {
                        diamondsGO.SetActive (true);
                        ActiveScore ();
                    }
                }
            }
        }

        // A queued change with a wrong string is never applied and stays pending until the next
        // AddDiamonds call overwrites it.
        if (passToCheck != string.Empty && passToCheck == pass && diamToAdd != 0) {
            AddDiamonds ();
        }

        // Any difference between label and total means the total changed. The old label value
        // picks the sound: going from 100 to 350 plays diamonds_added, and from 350 to 100 plays
        // diamonds_removed.
        if (totalDiamondsTXT.text != totalDiamonds.ToString ()) {
            int previus = System.Int32.Parse (totalDiamondsTXT.text);
            // The label updates first. Then DOKill stops any running pulse, and a yoyo of 4 loops
            // scales to 1.3 and back twice over 0.8 seconds, ending at the starting scale.
            totalDiamondsTXT.text = totalDiamonds.ToString ();
            // first, killt the tween
            totalDiamondsTXT.gameObject.transform.DOKill ();
            // tween
            totalDiamondsTXT.gameObject.transform.DOScale (1.3f, 0.2f).SetLoops (4, LoopType.Yoyo);

            if (previus < totalDiamonds)
                SoundsManager.instance.Play ("diamonds_added");
            else
                SoundsManager.instance.Play ("diamonds_removed");

        }
    }

    /// <summary>
    /// Early return keeps repeated calls from FixedUpdate from toggling objects that are already
    /// hidden.
    /// </summary>
    public void DisableScore () {
        if (!ScoreContainer.activeSelf)
            return;

        ScoreContainer.SetActive (false);
        multiplier.SetActive (false);
    }

    /// <summary>
    /// Returns early when already shown, so the multiplier is turned off and on again only when the
    /// score first appears.
    /// </summary>
    public void ActiveScore () {
        if (ScoreContainer.activeSelf)
            return;
        multiplier.SetActive (false);
        ScoreContainer.SetActive (true);
        ActiveMultiplier ();
    }

    void ActiveMultiplier () {
        multiplier.SetActive (true);
    }

    /// <summary>
    /// Only queues the change; the total and its saved value update on the next FixedUpdate. A
    /// second call before then replaces the first, so only one change lands per physics step.
    /// </summary>
    public void AddDiamonds (string _pass, int _diamonds) {
        passToCheck = _pass;
        diamToAdd = _diamonds;
    }

    /// <summary>
    /// The queue is cleared before adding so the same amount is never applied twice, and the new
    /// total is saved at once.
    /// </summary>
    void AddDiamonds () {
        passToCheck = string.Empty;
        int diamantiDaAgg = diamToAdd;
        diamToAdd = 0;
        totalDiamonds += diamantiDaAgg;
        PlayerPrefs.SetInt ("tunichDMDS", totalDiamonds);
    }

    /// <summary>
    /// Stores the value as the current mode's best score without comparing it to the old one;
    /// GAMEMODE values other than 0 and 1 are ignored.
    /// </summary>
    public void UpdateBestscore (int value) {
        if (GameSettingsHandler.GAMEMODE == 0) {
            bs_0 = value;
            SecurePlayerPrefs.SetInt ("migliorePunteggio", value, "08tLwQZCM%x#@wzy");
        } else if (GameSettingsHandler.GAMEMODE == 1) {
            bs_1 = value;
            SecurePlayerPrefs.SetInt ("migliorePunteggioEsperto", value, "uIid2bd!Yfwo$oki");
        }
    }

    public void TutorialCompleted () {
        isTutorial = false;
        PlayerPrefsX.SetBool ("firstLaunch", false);
    }

    /// <summary>
    /// Returns three fixed Vector2 values for tutorial steps 1, 5 and 7, and an empty list for any
    /// other step.
    /// </summary>
    public List<Vector2> GetPiecesTutorial () {
        List<Vector2> toRet = new List<Vector2> ();
        if (tutorialSteps == 1) {
            // 3.2, 0.1, 5.0
            toRet.Add (new Vector2 (3, 2));
            toRet.Add (new Vector2 (0, 1));
            toRet.Add (new Vector2 (5, 0));
        } else if (tutorialSteps == 5) {
            // 5.1, 4.0, 2.2
            toRet.Add (new Vector2 (5, 1));
            toRet.Add (new Vector2 (4, 0));
            toRet.Add (new Vector2 (2, 2));
        } else if (tutorialSteps == 7) {
            // 3.0, 3.0, 3.0
            toRet.Add (new Vector2 (3, 0));
            toRet.Add (new Vector2 (3, 0));
            toRet.Add (new Vector2 (3, 0));
        }
        return toRet;
    }

    public void HideButtonTutorial () {
        buttonTutorial.SetActive (false);
    }

    public void ShowButtonTutorial () {
        buttonTutorial.SetActive (true);
    }

    public void ClickButton () {
        HideButtonTutorial ();
        // Only steps 3 and 9 build a tutorial board; at other steps the button is just hidden.
        if (instance.tutorialSteps == 3)
            GameController.instance.CreateTutorialBoard ();
        else if (instance.tutorialSteps == 9)
            GameController.instance.CreateTutorialBoard ();
    }

    public void ShowPause () {
        // Pause takes effect only while the game waits for a touch; Click_continue sets WAIT_TOUCH
        // back.
        if (GameController.instance == null || GameController.instance.status != GameController.GAMESTATUS.WAIT_TOUCH)
            return;
        GameController.instance.status = GameController.GAMESTATUS.PAUSED;
        pauseGO.SetActive (true);
    }

    public void Click_sound () {
        GameSettingsHandler.ChangeSoundStatus ();
    }
    public void Click_music () {
        GameSettingsHandler.ChangeMusicStatus ();
        // Music starts or stops to match the toggled flag, where 0 means not muted.
        if (GameSettingsHandler.isMuteMusic == 0)
            SoundsManager.instance.PlaySceneMusic ();
        else
            SoundsManager.instance.StopMusic ();
    }
    public void Click_home () {
        // LoadScene completes on a later frame, so hiding pause and requesting the full-screen ad
        // tagged game_over still run here.
        SceneManager.LoadScene ("Main");
        pauseGO.SetActive (false);
        OBMENOAdsManager.instance.Show_FS ("game_over");
    }
    public void Click_new () {
        GameController.instance.NewGame ();
        pauseGO.SetActive (false);
    }
    public void Click_continue () {
        GameController.instance.status = GameController.GAMESTATUS.WAIT_TOUCH;
        pauseGO.SetActive (false);
    }

    public void ShowSettings () {
        settingsGO.SetActive (true);
    }
    public void CloseSettings () {
        settingsGO.SetActive (false);
    }

    public void ClickBack () {
        SceneManager.LoadScene ("Main");
    }

    public void ClickRW () {
        // Shows a rewarded ad when one is available, otherwise the popup's no-ad message.
        if (OBMENOAdsManager.instance != null && OBMENOAdsManager.instance.isAvailableRW ("store_diamonds")) {
            OBMENOAdsManager.instance.Show_RW ("store_diamonds");
        } else {
            // show popup
            if (CanvasMessagesBGColors.instance != null)
                CanvasMessagesBGColors.instance.ShowMessage (true);
        }
    }

    public void ClickScreen (int screen) {
        backgroundScreen = screen;
    }

    public bool isToUnlockHard (int score) {
        // True only outside the tutorial, in mode 0, with a score at or above unlockHARD, and
        // before hard mode has been saved as unlocked; a score equal to unlockHARD qualifies.
        if (!isTutorial && GameSettingsHandler.GAMEMODE.Equals (0)) {
            if (score >= GameSettingsHandler.unlockHARD) {
                if (PlayerPrefs.GetInt ("hard_unlocked", 0).Equals (0))
                    return true;
            }
        }

        return false;
    }

    public void UNLOCK_HARD () {
        // check for game mode
        if (SceneManager.GetActiveScene ().name.Equals ("Game")) {
            GameController.instance.status = GameController.GAMESTATUS.UNLOCK;
        }
        PlayerPrefs.SetInt ("hard_unlocked", 1);
        dialogUNLOCK.SetActive (true);
    }

    public void CloseUnlockDialog (bool playhard = false) {
        // Declining starts a new game when in the Game scene; choosing hard switches to mode 1,
        // loads the Game scene and saves the mode.
        if (!playhard) {
            dialogUNLOCK.SetActive (false);
            // check for game mode
            if (SceneManager.GetActiveScene ().name.Equals ("Game")) {
                GameController.instance.NewGame ();
            }
        } else {
            dialogUNLOCK.SetActive (false);
            GameSettingsHandler.GAMEMODE = 1;
            SceneManager.LoadScene ("Game");
            PlayerPrefs.SetInt ("tunichGM", 1);
        }
    }

}
