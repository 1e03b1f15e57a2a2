/*
 * Acts as a one-time reward button. While the saved liked flag is still 0, it stays visible with
 * its diamond label; otherwise it hides itself at Start. The first click outside the settings
 * popup sets the flag to 1, queues the reward with CanvasUI, opens an external page and disables
 * the button. The reward is therefore granted once per saved state.
 */
using UnityEngine;

public class ButtonLike : MonoBehaviour {
    public static ButtonLike instance;
    public GameObject diamondsGO;
    int diamodsToAdd = 250;

    void Awake () {
        instance = this;
        diamodsToAdd = 250;
    }

    void Start () {
        // get previous status
        if (PlayerPrefs.GetInt ("likedFBMTS", 0).Equals (0)) {
            diamondsGO.SetActive (true);
        } else {
            diamondsGO.SetActive (false);
            gameObject.SetActive (false);
        }
    }

    public void Click () {
        // if is in settings popup...
        if (CanvasUI.instance.settingsGO.activeSelf)
            return;

        if (PlayerPrefs.GetInt ("likedFBMTS", 0).Equals (0)) {
            // save status
            PlayerPrefs.SetInt ("likedFBMTS", 1);
            // disable text
            diamondsGO.SetActive (false);
            // add diamonds
            Add ();
            // open fb
            Application.OpenURL ("https://www.facebook.com/examplegamestudio");
            // disable this button
            gameObject.SetActive (false);
        }

    }

    void Add () {
        // Only queues the amount; CanvasUI applies it on its next FixedUpdate, and only when this
        // string matches its own pass field.
        CanvasUI.instance.AddDiamonds ("HAF!666&", diamodsToAdd);
    }
}
