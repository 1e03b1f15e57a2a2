/*
 * On start, labels this object's UI Text with the localized version prefix and a GameAnalytics
 * build entry, and lowers a button container on wider screens.
 */
using UnityEngine;
using DG.Tweening;

public class GameVersion : MonoBehaviour {

	public GameObject containerButton;

	/// <summary>
	/// Selects the second Build entry, so that list needs at least two items.
	/// </summary>
	private int index = 1;

	void Start(){
		this.GetComponent<UnityEngine.UI.Text>().text = "" + Singleton<CustomLocalizationText>.Instance.infoVersion + " " + GameAnalyticsSDK.GameAnalytics.SettingsGA.Build[index];
		// Aspect is width over height, so a 3:4 screen (0.75) or anything wider qualifies.
		if (Camera.main.aspect >= 0.75f) {
			Vector3 pos = containerButton.GetComponent<RectTransform> ().anchoredPosition;
			pos.y = 10f;
			containerButton.GetComponent<RectTransform> ().anchoredPosition = pos;
		}
	}
}
