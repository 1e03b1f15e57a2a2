/*
 * Drives the animator of a like button. The animator is enabled only when GameManager reports
 * Facebook installed, and StartAppearDiamonds picks an appearance trigger and then enables the
 * Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookLikeAnimation_Handler : MonoBehaviour {

    public GameObject diamondIC;

    // Use this for initialization
    void Start () {
        if (Singleton<GameManager>.Instance.IsFacebookInstalled()) {
            GetComponent<Animator>().enabled = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartAppearDiamonds() {
        // Only a flag value of exactly 1 picks the no-diamonds trigger, and any other value plays
        // the diamonds one.
        if (Singleton<GameManager>.Instance.IsFBpagePressed == 1) {
            GetComponent<Animator>().SetTrigger("trigger_appear_no_diamonds");
        } else {
            GetComponent<Animator>().SetTrigger("trigger_appear_diamonds");
        }
        GetComponent<Button>().enabled = true;


    }

    private void DeactiveDiamondIC() {
        GetComponent<Animator>().SetTrigger("trigger_hide_diamond");
    }
}
