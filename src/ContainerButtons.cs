/*
 * Scales this button container for wide screens, swaps the login button's sprite, and reveals the
 * store button once a localized text is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContainerButtons : MonoBehaviour {

    public GameObject storeBT;
    public GameObject loginBT;
    public GameObject Dialogs;
    public GameObject googleAChBT;

    public Sprite achievemetsSP;
    public Sprite iosLogin;
    public Sprite leaderBoardSP;

    // Use this for initialization
    private void Start () {
        // Aspect is width over height, so 4:3 (1.33) shrinks to 70% while 9:16 (0.56) stays full
        // size.
        if (Camera.main.aspect >= 0.75) {
            gameObject.GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
            
        loginBT.GetComponent<Image>().sprite = leaderBoardSP;
        
    }

    private void Update()
    {
        // Polled each frame until the text is non-empty; nothing here hides the button again.
        if (Singleton<CustomLocalizationText>.Instance.cost_1500_diamonds != string.Empty && !storeBT.activeSelf){
            storeBT.SetActive(true);
        }
    }

    public void ShowBuy(){
        Dialogs.GetComponent<Dialgos_Activation_Handler>().showBUY();
    }
}
