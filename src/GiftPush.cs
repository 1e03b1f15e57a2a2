/*
 * Shows the localized gift text. The continue button plays a sound and fires the "gift_exit"
 * animation trigger. DeactiveObject tells titleContainer to run Active_Play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GiftPush : MonoBehaviour {
  public Text message;
  public GameObject titleContainer;

	void Start () {
      message.text=Singleton<CustomLocalizationText>.Instance.gift_description;
	}
	void Update () {
		
	}
    public void DeactiveObject(){
        ShowPlayButtons();

    }
    void ShowPlayButtons(){
        this.titleContainer.SendMessage("Active_Play");
    }
    public void Click_continue(){

			Singleton<SoundsManager>.Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_button_pressed);

            this.GetComponent<Animator>().SetTrigger("gift_exit");

    }


    
}
