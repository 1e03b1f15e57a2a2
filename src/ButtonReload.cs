/*
 * Acts as the board refresh button. It is hidden at zero scale while the tutorial runs and shown
 * at full scale otherwise, checked every physics step. Clicks are dropped during the tutorial or
 * while hidden, and act only in the WAIT_TOUCH state, where a tool event is also logged.
 */
using UnityEngine;

public class ButtonReload : MonoBehaviour {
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

        if (transform.localScale == Vector3.zero)
            return;

        if (GameController.instance != null && GameController.instance.status == GameController.GAMESTATUS.WAIT_TOUCH) {
            GameController.instance.Refresh ();
            FirebaseInit.instance.Event_toolClick ("reload");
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
