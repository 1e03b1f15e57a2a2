/*
 * Shows an in-game message popup whose text follows GameController's status. ShowMessage picks a
 * localized text and which objects to activate from the current status, then always sets the
 * status to MESSAGE_SHOWN. HideMessage deactivates everything, then compares the shown text with
 * each stored text to choose what follows: resume play, go to the game-over check, grant diamonds,
 * run the game-over or second-chance flow, or open the store. The text thus records which message
 * was shown, so the stored texts must differ from one another.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class CanvasMessageHandler : MonoBehaviour {

    public static CanvasMessageHandler instance;
    /// <summary>
    /// Needs at least three entries: 0 and 1 appear for every message, and 2 only for the
    /// rewarded-diamonds message.
    /// </summary>
    public List<GameObject> objects;
    public Text message;

    public LocalizedString textHammer;
    public LocalizedString textNoMoves;
    public LocalizedString textTryAgain;
    public string textDiamondsRW;
    public LocalizedString textNoDiamonds;

    void Awake () {
        instance = this;

        foreach (GameObject g in objects) {
            g.SetActive (false);
        }

    }

    public void ShowMessage () {
        if (GameController.instance.status == GameController.GAMESTATUS.HAMMER_ANIM) {
            objects[0].SetActive (true);
            objects[1].SetActive (true);
            objects[2].SetActive (false);
            message.text = textHammer;
        } else if (GameController.instance.status == GameController.GAMESTATUS.NO_MOVES) {
            objects[0].SetActive (true);
            objects[1].SetActive (true);
            objects[2].SetActive (false);
            message.text = textNoMoves;
        } else if (GameController.instance.status == GameController.GAMESTATUS.WAIT_RW_DIAMONDS) {
            objects[0].SetActive (true);
            objects[1].SetActive (true);
            objects[2].SetActive (false);
            message.text = textTryAgain;
        } else if (GameController.instance.status == GameController.GAMESTATUS.NO_DIAMONDS) {
            objects[0].SetActive (true);
            objects[1].SetActive (true);
            objects[2].SetActive (false);
            message.text = textNoDiamonds;
        } else if (GameController.instance.status == GameController.GAMESTATUS.WAIT_TO_BE_REWARDED_DIAMONDS) {
            objects[0].SetActive (true);
            objects[1].SetActive (true);
            objects[2].SetActive (true);
            message.text = textDiamondsRW;
        }

        // Set even when no branch above matched, in which case the previous text stays on screen.
        GameController.instance.status = GameController.GAMESTATUS.MESSAGE_SHOWN;
    }

    public void HideMessage () {
        foreach (GameObject g in objects) {
            g.SetActive (false);
        }

        // If the text matches none of the stored ones, the status stays MESSAGE_SHOWN.
        if (message.text.Equals (textHammer)) {
            GameController.instance.status = GameController.GAMESTATUS.WAIT_TOUCH;
        } else if (message.text.Equals (textTryAgain)) {
            GameController.instance.status = GameController.GAMESTATUS.WAIT_CHECK_GAMEOVER;
        } else if (message.text.Equals (textDiamondsRW)) {
            // The reward is paid when the popup is closed, not when it opens.
            GameController.instance.RewardDiamonds (false);
            GameController.instance.status = GameController.GAMESTATUS.WAIT_CHECK_GAMEOVER;
        } else if (message.text.Equals (textNoMoves)) {
            // The status is not set here, so it stays MESSAGE_SHOWN unless
            // ShowGameOverOrSecondChance changes it.
            GameController.instance.ShowGameOverOrSecondChance ();
        } else if (message.text.Equals (textNoDiamonds)) {
            StoreHandler.instance.ShowStore ();
        }
    }

}
