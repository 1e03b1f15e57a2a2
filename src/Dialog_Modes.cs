/*
 * Shows at most one of three dialogs (warning, unlock congratulations, locked) over a shared
 * panel, chosen by an integer code. Start calls it with 5, which falls to the default branch and
 * hides the panel and all three dialogs.
 */
using UnityEngine;

public class Dialog_Modes : MonoBehaviour {

    public GameObject panel;
    public GameObject dialog_warning;
    public GameObject dialog_unlock_congrats;
    public GameObject dialog_locked;

	// Use this for initialization
	void Start () {
        ShowDialog(5);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 0 shows the warning, 1 the unlock congratulations and 2 the locked dialog. Each case sets
    /// all four objects, so no earlier dialog stays visible.
    /// </summary>
    private void ShowDialog( int Zero_warning_One_unlock_congrats_Two_loked) {
        switch (Zero_warning_One_unlock_congrats_Two_loked) {
            case 0:
                panel.SetActive(true);
                dialog_warning.SetActive(true);
                dialog_locked.SetActive(false);
                dialog_unlock_congrats.SetActive(false);
                break;
            case 1:
                panel.SetActive(true);
                dialog_warning.SetActive(false);
                dialog_locked.SetActive(false);
                dialog_unlock_congrats.SetActive(true);
                break;
            case 2:
                panel.SetActive(true);
                dialog_warning.SetActive(false);
                dialog_locked.SetActive(true);
                dialog_unlock_congrats.SetActive(false);
                break;
            // Any other value, including negatives, hides everything.
            default:
                panel.SetActive(false);
                dialog_warning.SetActive(false);
                dialog_locked.SetActive(false);
                dialog_unlock_congrats.SetActive(false);
                break;
        }
    }
}
