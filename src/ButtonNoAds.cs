using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// No-ads purchase button; hidden during the tutorial and deactivated once ads are removed.
/// </summary>
public class ButtonNoAds : MonoBehaviour {
    // Start is called before the first frame update
    void Start () {
        CheckToHide ();
    }

    void FixedUpdate () {
        // After deactivation FixedUpdate stops, so this check runs at most once per purchase.
        if (OBMENOAdsManager.instance.IsNoAds () && gameObject.activeSelf)
            gameObject.SetActive (false);
        CheckToHide ();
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

    public void Clicked () {
        // check if is playing tutorial
        if (CanvasUI.instance.isTutorial)
            return;

        // A zero scale means hidden, so a click on it is ignored.
        if (transform.localScale == Vector3.zero)
            return;

        // call store
        CompleteProject.OBMENO_Purchaser.instance.BuyNonConsumable ();
    }
}
