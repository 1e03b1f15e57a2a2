/*
 * Drives one tile of the pieces-theme shop, one tile per theme index. On enable it fills its ON
 * images with that theme's sprites from CanvasUI and clears the OFF images. Every physics step it
 * syncs its three state objects: selected when the index is the current theme, owned when the
 * index's digit appears in the collected string, and locked otherwise. Clicking a locked tile
 * spends the theme price if enough diamonds are held, or shows the no-diamonds message. Clicking
 * an owned tile just makes it current.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonPieces : MonoBehaviour {

    public int index;
    string indexText;
    public GameObject onGO;
    public GameObject offGO;
    public GameObject selection;
    public List<Image> srON;
    public List<Image> srOFF;

    void OnEnable () {
        // Cached as text because ownership is kept as a string of digit characters.
        indexText = index.ToString ();
        CheckStatus ();
        // set Pieces
        for (int i = 0; i < srON.Count; i++) {
            // srON[i] takes the i-th sprite of theme index, so that theme's sprite list needs at
            // least srON.Count entries.
            srON[i].sprite = CanvasUI.instance.spiecesSprites[index].sprites[i];
        }
        for (int i = 0; i < srOFF.Count; i++) {
            srOFF[i].color = Color.clear;
        }
    }

    void FixedUpdate () {
        CheckStatus ();
    }

    void CheckStatus () {
        if (index.Equals (CanvasUI.instance.currentPiecesTheme)) {
            selection.SetActive (true);
            onGO.SetActive (true);
            offGO.SetActive (false);
        } else {
            selection.SetActive (false);
            // A substring check: with index 2 and a collected string of "0123", the tile shows as
            // owned.
            if (CanvasUI.instance.statusPiecesThemeCollected.Contains (indexText)) {
                onGO.SetActive (true);
                offGO.SetActive (false);
            } else {
                onGO.SetActive (false);
                offGO.SetActive (true);
            }
        }
    }
    public void Clicked () {
        // Clicks are ignored while the store dialog or the shop's message popup is open.
        if (StoreHandler.instance.dialog.activeSelf || CanvasMessagesBGColors.instance.objects[0].activeSelf)
            return;

        // if is off
        if (offGO.activeSelf) {
            // check for diamonds
            if (CanvasUI.instance.TotalDiamonds >= CanvasUI.instance.PricePiecesTheme) {
                // remove diamonds
                RemoveDiamonds ();
                // update firebase
                FirebaseInit.instance.Event_PieceTheme ();
                // set this one on
                selection.SetActive (true);
                // Ownership itself is recorded by ChangePiecesTheme, which appends this index to
                // CanvasUI's collected string.
                offGO.SetActive (false);
                // set new pieces theme
                CanvasUI.instance.ChangePiecesTheme (index);
            } else {
                CanvasMessagesBGColors.instance.ShowMessage (false);
            }
        } else {
            // this one is already on...
            selection.SetActive (true);
            CanvasUI.instance.ChangePiecesTheme (index);
        }
    }

    void RemoveDiamonds () {
        // Uses the same queued add path with a negative amount, so the deduction lands on
        // CanvasUI's next FixedUpdate rather than immediately.
        CanvasUI.instance.AddDiamonds ("HAF!666&", CanvasUI.instance.PricePiecesTheme * -1);
    }
}
