/*
 * Shows a button only after a delay. Reset hides it at zero scale and arms a 10-second timer.
 * Update counts that timer down only outside the tutorial and while the game waits for a touch.
 * When the timer reaches zero, the button bounces up to full scale once. A click while it is
 * visible in WAIT_TOUCH starts GameController's free-diamonds flow.
 */
using UnityEngine;
using DG.Tweening;

public class ButtonVideoInGame : MonoBehaviour {
    public static ButtonVideoInGame instance;
    float timer;
    bool showed;

    void Awake () {
        instance = this;
        Reset ();
    }

    void Start () {

    }

    // Update is called once per frame
    void Update () {
        if (CanvasUI.instance.isTutorial)
            return;

        if (GameController.instance != null && GameController.instance.status == GameController.GAMESTATUS.WAIT_TOUCH) {
            if (!showed) {
                timer -= Time.deltaTime;
                if (timer <= 0) {
                    showed = true;
                    // Stops any running scale tween so the grow animation starts cleanly from the
                    // current scale.
                    transform.DOKill ();
                    transform.DOScale (1, 0.5f).SetEase (Ease.OutBounce);
                }
            }
        }
    }

    public void Reset () {
        // Killing tweens before zeroing the scale keeps an unfinished grow animation from undoing
        // the hide.
        transform.DOKill ();
        transform.localScale = Vector3.zero;
        timer = 10;
        showed = false;
    }

    public void Clicked () {
        if (CanvasUI.instance.isTutorial)
            return;

        if (transform.localScale == Vector3.zero)
            return;

        if (GameController.instance != null && GameController.instance.status == GameController.GAMESTATUS.WAIT_TOUCH) {
            GameController.instance.ClickDiamondsFreeInGame ();
        }
    }
}
