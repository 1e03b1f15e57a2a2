/*
 * Shrinks this UI element to 0.7 scale on start when camera aspect reaches 3:4.
 */
using UnityEngine;

public class ConainerButtonsInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if(Camera.main.aspect >= 3.0f/4.0f)
            GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 0.7f);

    }
}
