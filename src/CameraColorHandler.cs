/*
 * Keeps the main camera's background equal to CanvasUI's current background color. It sets it at
 * Start and rechecks every physics step, so a change of the selected index shows up without
 * reloading the scene.
 */
using UnityEngine;

public class CameraColorHandler : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
        Camera.main.backgroundColor = CanvasUI.instance.GetCurrentColorBG ();
	}
	
	void FixedUpdate () {
		if (!Camera.main.backgroundColor.Equals (CanvasUI.instance.GetCurrentColorBG ()))
			Camera.main.backgroundColor = CanvasUI.instance.GetCurrentColorBG ();
	}
}
