/*
 * Shows a popup with two messages: no ad available, or not enough diamonds. Hiding it deactivates
 * all its objects. When the shown text is the no-diamonds one, hiding also opens the store,
 * leading straight to buying diamonds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class CanvasMessagesBGColors : MonoBehaviour {

    public static CanvasMessagesBGColors instance;
    public List<GameObject> objects;
    public Text message;
    public LocalizedString textmessageNOAdAvailable;
    public LocalizedString textNoDiamonds;

    void Awake () {
        instance = this;

        foreach (GameObject g in objects) {
            g.SetActive (false);
        }

    }

    public void ShowMessage (bool noAds) {
        if (noAds) {
            message.text = textmessageNOAdAvailable;

        } else {
            message.text = textNoDiamonds;
        }

        objects[0].SetActive (true);
        objects[1].SetActive (true);
    }

    public void HideMessage () {
        foreach (GameObject g in objects) {
            g.SetActive (false);
        }

        if (message.text.Equals (textNoDiamonds)) {
            StoreHandler.instance.ShowStore ();
        }
    }

}
