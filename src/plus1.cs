using UnityEngine;
using UnityEngine.UI;

public class plus1 : MonoBehaviour {

	private GameObject textsPoints;

	// Use this for initialization
	void Start () {
		textsPoints = GameObject.Find ("Texts_game");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		this.gameObject.GetComponent<Text>().text = "+" + Singleton<GameManager>.Instance.Plus.ToString();
	}

	/// <summary>
	/// Plus is always reset to 0 before hiding.
	/// </summary>
	void DisablePlus(){
		if(Singleton<GameManager>.Instance.Plus > 0){
			textsPoints.SendMessage ("AddPoint", Singleton<GameManager>.Instance.Plus);
		}
		Singleton<GameManager>.Instance.SendMessage ("SetPlus", 0);
		this.gameObject.SetActive (false);
	}
}
