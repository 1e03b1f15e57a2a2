/*
 * Shows a main-menu popup in two forms. The default form shows a title and a message built from
 * two localized parts around the score needed to unlock hard mode, and activates objects 0 to 2.
 * The coming-soon form shows only the localized soon text and activates objects 0 and 3. Hiding
 * deactivates every object and does nothing else.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class CanvasMessageMain : MonoBehaviour {

    public static CanvasMessageMain instance;
    public List<GameObject> objects;
    public Text title;
    public Text message;

    public LocalizedString textTitle;
    public LocalizedString textmessage0;
    public LocalizedString textmessage1;
    public LocalizedString textSoon;

    void Awake () {
        instance = this;

        foreach (GameObject g in objects) {
            g.SetActive (false);
        }

    }

    public void ShowMessage (bool comingsoon = false) {
        if (!comingsoon) {
            // With unlockHARD at 500, the text reads the first part, a space, 500, a space, then
            // the second part.
            message.text = textmessage0 + " " + GameSettingsHandler.unlockHARD.ToString () + " " + textmessage1;
            title.text = textTitle;
            objects[0].SetActive (true);
            objects[1].SetActive (true);
            objects[2].SetActive (true);
        } else {
            message.text = textSoon.ToString ();
            objects[0].SetActive (true);
            objects[3].SetActive (true);
        }

    }

    public void HideMessage () {
        foreach (GameObject g in objects) {
            g.SetActive (false);
        }

    }
}
