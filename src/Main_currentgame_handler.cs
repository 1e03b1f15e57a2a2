using UnityEngine;

/// <summary>
/// Main-scene setup: the expert lock icon and the continue button for an unfinished game.
/// </summary>
public class Main_currentgame_handler : MonoBehaviour {

	// only called in main scene - to set the current game that player started but not finished in normal or expert mode

	public GameObject[] continueGameArray;
	public GameObject FB_button;
	public GameObject IC_lock;
	//Normal,Expert mode dialog
	public GameObject dialgs_mode_handler;

	void Start () {

		// Wide screens scale this panel to 70%. For example, 768/1024 = 0.75 qualifies.
		if(Camera.main.aspect >= 0.75f){
			GetComponent<RectTransform>().localScale = new Vector3 (0.7f, 0.7f, 0.7f);
		}


		if(GameManager.Instance.Get_bestScore_NORMAL()>=1000){ // not to show lock icon

			IC_lock.SetActive(false);

		}else{ 	// show lock icon

			IC_lock.SetActive(true);

		}



		// The continue buttons are touched only when points exist. Index 0 is normal and index 1
		// is expert.
		if(GameManager.Instance.CurrentPoints >0){ // to show the continue game button

			if(GameManager.Instance.IsExpertMode()){
				continueGameArray[0].SetActive(false);
				continueGameArray[1].SetActive(true);
			}else{
				continueGameArray[0].SetActive(true);
				continueGameArray[1].SetActive(false);
			}
		}

		FB_button.SetActive(true);

	}

	// Update is called once per frame
	void Update () {
		
	}
}
