/*
 * Chooses between the tutorial header and the game header every time this object is enabled. In
 * the tutorial, pause and reload are hidden, back appears only once the gift was received, and the
 * mode label is blank. In a game, it shows pause and back and labels the mode as expert or normal
 * from localized text.
 */
using UnityEngine;
using UnityEngine.UI;
public class Header : MonoBehaviour {

	public GameObject go_header_game;
	public GameObject go_header_tutorial;
	public GameObject BT_pause;
	public GameObject BT_reload;
	public GameObject BT_back;
	public Text gameMode;

	void Start () {
		
	}
	
	 void OnEnable () {
		ActiveAHeader();
	 }
	 void ActiveAHeader(){

	 	if(Singleton<GameManager>.Instance.isTutorial){

	 		
			go_header_game.SetActive(false);
			go_header_tutorial.SetActive(true);

			//activar segun si ha ido
			BT_pause.SetActive(false);
			BT_reload.SetActive(false);
			if(Singleton<GameManager>.Instance.AlreadyRecivedGift()){
				BT_back.SetActive(true);
			}else{
				BT_back.SetActive(false);
			}
	 		
	 		
	 		//SETTEXT
	 		gameMode.text=string.Empty;

	 	}else{

	 		go_header_tutorial.SetActive(false);
			go_header_game.SetActive(true);
			BT_pause.SetActive(true);
			BT_back.SetActive(true);
			// When the count is negative, BT_reload keeps whatever active state it already had,
			// since this branch never turns it off.
			if(Singleton<GameManager>.Instance.Total_games_finished>=0){
			BT_reload.SetActive(true);
			}
			//SETTEXT
			 if(Singleton<GameManager>.Instance.IsExpertMode()){
	 			gameMode.text=Singleton<CustomLocalizationText>.Instance.mode_expert;
			}else{
				gameMode.text=Singleton<CustomLocalizationText>.Instance.mode_normal;
	 		}

	 	}
 
	
	 }

	 public void DeActiveHeader(){
	 	this.gameObject.SetActive(false);
	 }
}
