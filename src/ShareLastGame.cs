using UnityEngine;
using UnityEngine.UI;

public class ShareLastGame : MonoBehaviour {

	private Image image;
	// Use this for initialization
	void Start () {
		// Shows the image of the finished game stored by GameManager.
		image = GameObject.Find ("lastGameToShare").GetComponent<Image> ();
		image.sprite = Singleton<GameManager>.Instance.endedGameSprite;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
