/*
 * Shows the current multiplier as "x" plus its value, tinted with the first color of the gradient
 * tied to that multiplier's sprite. OnEnable applies this at once, while FixedUpdate in the Game
 * scene spots a new value by comparing the text and animates the change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using DG.Tweening;


public class MultiplierUI : MonoBehaviour {

	public Image im;

	public Text _t;

	void OnEnable () {
		transform.DOKill(true);
		im.DOKill();


		Sprite sp = GameController.instance.GetSprite(GameController.instance.multiplier);

		im.color = GameController.instance.colorExplosion(sp).Evaluate(0f);

		_t.text = "x" + GameController.instance.multiplier.ToString();
	
	}

	void Start(){

	}

	

	// Update is called once per frame
	void Update () {
		
	}

	void FixedUpdate(){
		if(SceneManager.GetActiveScene().name == "Game"){
			if(_t.text != "x" + GameController.instance.multiplier.ToString()){
				ChangeMultiplier();
			}
		}
	}

	void ChangeMultiplier(){
		_t.text = "x" + GameController.instance.multiplier.ToString();

		transform.DOKill(true);

		
		im.DOKill();


		Sprite sp = GameController.instance.GetSprite(GameController.instance.multiplier);

		Color cl = GameController.instance.colorExplosion(sp).Evaluate(0f);

		

		im.DOColor(cl,1f);

		 // Four yoyo loops of 0.2s give two grow-and-shrink pulses over 0.8s, ending back at the
		 // starting scale.
		 transform.DOScale(1.3f,0.2f).SetLoops(4, LoopType.Yoyo);

	}
}
