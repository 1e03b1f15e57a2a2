/*
 * Shows the stone cost of a reload. A cost of zero shows the localized free text with the diamond
 * hidden, and a nonzero cost shows the number with the diamond. Update watches for nonzero
 * changes.
 */
using UnityEngine;

public class ReloadText : MonoBehaviour {

	public GameObject diamondIcon;
	private UnityEngine.UI.Text cost;
	private string currentString;

	void Start () {

		cost = GetComponent<UnityEngine.UI.Text>();

		if( Singleton<GameManager>.Instance.GetValueStone() == 0 ) {
			diamondIcon.SetActive(false);
			cost.text = Singleton<CustomLocalizationText>.Instance.dialog_gratis;
		}else {
			diamondIcon.SetActive(true);
			cost.text = Singleton<GameManager>.Instance.GetValueStone().ToString();
		}

		currentString = cost.text.ToString();

	}
	
	void Update () {

		// currentString is set only in Start. Going from free to a cost shows the diamond one
		// frame later.
		if( currentString != Singleton<GameManager>.Instance.GetValueStone().ToString() && Singleton<GameManager>.Instance.GetValueStone() != 0 ) {
			if( cost.text != Singleton<CustomLocalizationText>.Instance.dialog_gratis && !diamondIcon.activeSelf ) {
				diamondIcon.SetActive(true);
			}
			cost.text = Singleton<GameManager>.Instance.GetValueStone().ToString();
		}


	}
}
