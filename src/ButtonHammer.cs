/*
 * Acts as the hammer tool button. It hides itself by scaling to zero while the tutorial runs and
 * returns to full scale otherwise, rechecking on every physics step. A click is ignored during the
 * tutorial or while hidden. Otherwise it reaches GameController only when the game is waiting for
 * a touch, and then also logs a tool event.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHammer : MonoBehaviour {
    // Start is called before the first frame update
    void Start () {
        CheckToHide ();
    }

    void FixedUpdate () {
        CheckToHide ();
    }

    public void Clicked () {
        // check if is playing tutorial
        if (CanvasUI.instance.isTutorial)
            return;

        // Zero scale doubles as the hidden flag, so a click is also dropped in the steps before
        // CheckToHide restores the scale.
        if (transform.localScale == Vector3.zero)
            return;

        if (GameController.instance != null && GameController.instance.status == GameController.GAMESTATUS.WAIT_TOUCH) {
            GameController.instance.ClickHammer ();
            FirebaseInit.instance.Event_toolClick ("hammer");
        }

    }

    private void CheckToHide () {
        // check if is playing tutorial
        if (CanvasUI.instance.isTutorial) {
            if (transform.localScale == Vector3.one)
                transform.localScale = Vector3.zero;
        } else {
            if (transform.localScale == Vector3.zero)
                transform.localScale = Vector3.one;
        }
    }
}
